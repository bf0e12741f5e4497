/*
 * Shows a modal dialog for editing the settings of a diagram column: state count and base state,
 * numbering (count, start column, start number, step width, loop), display toggles, and line color
 * and dash style. The caller passes the current values to the constructor, which builds the
 * controls, links each option label to its check box and writes the values into the controls
 * through the public properties. The caller reads the same properties back once the dialog closes.
 * Apart from the line color, the values live only in the controls, and every read parses them
 * again. OK closes the dialog only after every range check in OkButton_Click passes.
 */
namespace FT_FunctionDiagram
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Windows.Forms;
    
    public class DiagramColumnDialog : Form
    {
        /// <summary>
        /// Upper limit for the state count. InitializeComponent also uses it as the height of
        /// several text boxes, so changing it resizes them too.
        /// </summary>
        private const int MaxStateCount = 20;
        private const int MaxNumber = 10000;
        private const int MaxStartColumn = 10000;
        private const int MaxStartNumber = 10000;
        
        /// <summary>
        /// Scratch target for TryParse, shared by all integer getters. Every read overwrites it, so
        /// its value between reads means nothing.
        /// </summary>
        private int temp;
        /// <summary>
        /// Scratch target for the StepWidth getter's parse. It is overwritten on each read.
        /// </summary>
        private double stepWidthValue;
        /// <summary>
        /// The only setting held in a field rather than a control. lineColorPanel shows it as a
        /// preview.
        /// </summary>
        private System.Drawing.Color lineColor;
        /// <summary>
        /// Callback that HelpButton_Click invokes with a topic key. If it is null, the Help button
        /// does nothing.
        /// </summary>
        private FunctionDiagramGUI.OpenHelp openHelp;
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox statesGroupBox;
        private System.Windows.Forms.Label baseStateLabel;
        private System.Windows.Forms.Label stateCountLabel;
        private System.Windows.Forms.TextBox baseStateTextBox;
        private System.Windows.Forms.TextBox stateCountTextBox;
        private System.Windows.Forms.GroupBox representationGroupBox;
        private System.Windows.Forms.CheckBox displayText2CheckBox;
        private System.Windows.Forms.CheckBox displayText1CheckBox;
        private System.Windows.Forms.CheckBox displayGridVerticalCheckBox;
        private System.Windows.Forms.CheckBox displayArrowsCheckBox;
        private System.Windows.Forms.Label lineColorLabel;
        private System.Windows.Forms.Label lineStyleLabel;
        private System.Windows.Forms.GroupBox numberingGroupBox;
        private System.Windows.Forms.CheckBox loopCheckBox;
        private System.Windows.Forms.Label stepWidthLabel;
        private System.Windows.Forms.Label numberLabel;
        private System.Windows.Forms.Label startNumberLabel;
        private System.Windows.Forms.Label startColumnLabel;
        private System.Windows.Forms.TextBox stepWidthTextBox;
        private System.Windows.Forms.TextBox startColumnTextBox;
        private System.Windows.Forms.TextBox startNumberTextBox;
        private System.Windows.Forms.TextBox numberTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Panel lineColorPanel;
        private System.Windows.Forms.Button lineColorButton;
        private System.Windows.Forms.TableLayoutPanel numberingTableLayoutPanel;
        private System.Windows.Forms.Label loopLabel;
        private System.Windows.Forms.TableLayoutPanel representationTableLayoutPanel;
        private System.Windows.Forms.Label displayArrowsLabel;
        private System.Windows.Forms.Label displayGridVerticalLabel;
        private System.Windows.Forms.Label displayText1Label;
        private System.Windows.Forms.Label displayText2Label;
        private System.Windows.Forms.TableLayoutPanel statesTableLayoutPanel;
        private LineCtrls.LineStyleControl lineStyleControl;
        private System.Windows.Forms.TableLayoutPanel buttonsTableLayoutPanel;
        private System.Windows.Forms.Label displayGridHorizontalLabel;
        private System.Windows.Forms.CheckBox displayGridHorizontalCheckBox;

        /// <summary>
        /// Returns the parsed text, or -1 when the text is not an integer, so OkButton_Click
        /// rejects it. The setter does nothing if the text box has not been created yet.
        /// </summary>
        public int StateCount
        {
            get
            {
                if (int.TryParse(stateCountTextBox.Text, out temp))
                {
                    return temp;
                }
                return -1;
            }
            set
            {
                if (stateCountTextBox != null)
                {
                    stateCountTextBox.Text = value.ToString();
                }
            }
        }

        /// <summary>
        /// The text box shows a one-based number and the property is zero-based. For example, text
        /// "3" reads as 2, and setting 0 shows "1". Unparsable text gives -2, which is below the
        /// lowest accepted value of -1 (text "0"), so OK rejects it.
        /// </summary>
        public int BaseState
        {
            get
            {
                if (int.TryParse(baseStateTextBox.Text, out temp))
                {
                    return temp - 1;
                }
                return -2;
            }
            set
            {
                if (baseStateTextBox != null)
                {
                    baseStateTextBox.Text = (value + 1).ToString();
                }
            }
        }

        /// <summary>
        /// Besides parse failures, this getter turns any value below 1 into -1. Text "0" and text
        /// "abc" therefore read the same.
        /// </summary>
        public int StartColumn
        {
            get
            {
                if (int.TryParse(startColumnTextBox.Text, out temp) && temp >= 1)
                {
                    return temp;
                }
                return -1;
            }
            set
            {
                if (startColumnTextBox != null)
                {
                    startColumnTextBox.Text = value.ToString();
                }
            }
        }

        /// <summary>
        /// Returns -1 on unparsable text. OkButton_Click treats that the same as any negative
        /// number.
        /// </summary>
        public int StartNumber
        {
            get
            {
                if (int.TryParse(startNumberTextBox.Text, out temp))
                {
                    return temp;
                }
                return -1;
            }
            set
            {
                if (startNumberTextBox != null)
                {
                    startNumberTextBox.Text = value.ToString();
                }
            }
        }

        /// <summary>
        /// Same parse-or--1 rule as StateCount. The result is checked against MaxNumber on OK.
        /// </summary>
        public int Number
        {
            get
            {
                if (int.TryParse(numberTextBox.Text, out temp))
                {
                    return temp;
                }
                return -1;
            }
            set
            {
                if (numberTextBox != null)
                {
                    numberTextBox.Text = value.ToString();
                }
            }
        }

        /// <summary>
        /// Commas become dots before parsing with the invariant culture, so "2,5" and "2.5" both
        /// read as 2.5. A missing text box yields a null string, parsing fails and -1 is returned.
        /// The setter writes at most one decimal, for example 3.0 shows "3" and 1.5 shows "1.5".
        /// </summary>
        public double StepWidth
        {
            get
            {
                if (Double.TryParse(stepWidthTextBox?.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out stepWidthValue))
                {
                    return stepWidthValue;
                }
                return -1;
            }
            set
            {
                if (stepWidthTextBox != null)
                {
                    stepWidthTextBox.Text = value.ToString("0.#", CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// This and the other boolean properties read false when their check box does not exist.
        /// Their setters skip the write in that case.
        /// </summary>
        public bool Loop
        {
            get
            {
                return loopCheckBox?.Checked ?? false;
            }
            set
            {
                if (loopCheckBox != null)
                {
                    loopCheckBox.Checked = value;
                }
            }
        }

        public bool DisplayArrows
        {
            get
            {
                return displayArrowsCheckBox?.Checked ?? false;
            }
            set
            {
                if (displayArrowsCheckBox != null)
                {
                    displayArrowsCheckBox.Checked = value;
                }
            }
        }

        public bool DisplayGridHorizontal
        {
            get
            {
                return displayGridHorizontalCheckBox?.Checked ?? false;
            }
            set
            {
                if (displayGridHorizontalCheckBox != null)
                {
                    displayGridHorizontalCheckBox.Checked = value;
                }
            }
        }

        public bool DisplayGridVertical
        {
            get
            {
                return displayGridVerticalCheckBox?.Checked ?? false;
            }
            set
            {
                if (displayGridVerticalCheckBox != null)
                {
                    displayGridVerticalCheckBox.Checked = value;
                }
            }
        }

        public bool DisplayText1
        {
            get
            {
                return displayText1CheckBox?.Checked ?? false;
            }
            set
            {
                if (displayText1CheckBox != null)
                {
                    displayText1CheckBox.Checked = value;
                }
            }
        }

        public bool DisplayText2
        {
            get
            {
                return displayText2CheckBox?.Checked ?? false;
            }
            set
            {
                if (displayText2CheckBox != null)
                {
                    displayText2CheckBox.Checked = value;
                }
            }
        }

        /// <summary>
        /// Stores the color and paints the preview panel in one step, so the panel always matches
        /// the value that is returned.
        /// </summary>
        public System.Drawing.Color LineColor
        {
            get
            {
                return lineColor;
            }
            set
            {
                lineColor = value;
                 if (lineColorPanel != null)
                {
                    lineColorPanel.BackColor = lineColor;
                }
            }
        }

        /// <summary>
        /// Maps between the line style control's own enum and DashStyle. Only Dash, DashDot and Dot
        /// have their own mapping. Any other DashStyle is stored as STY_STDLINE and reads back as
        /// Solid. For example, DashDotDot goes in and Solid comes out.
        /// </summary>
        public System.Drawing.Drawing2D.DashStyle LineStyle
        {
            get
            {
                switch (lineStyleControl.style)
                {
                    case GalriVia.LineStyle.STY_DASH:
                        return System.Drawing.Drawing2D.DashStyle.Dash;
                    case GalriVia.LineStyle.STY_DASHDOT:
                        return System.Drawing.Drawing2D.DashStyle.DashDot;
                    case GalriVia.LineStyle.STY_DOT:
                        return System.Drawing.Drawing2D.DashStyle.Dot;
                    default:
                        return System.Drawing.Drawing2D.DashStyle.Solid;
                }
            }
            set
            {
                switch (value)
                {
                    case System.Drawing.Drawing2D.DashStyle.Dash:
                        lineStyleControl.style = GalriVia.LineStyle.STY_DASH;
                        break;
                    case System.Drawing.Drawing2D.DashStyle.DashDot:
                        lineStyleControl.style = GalriVia.LineStyle.STY_DASHDOT;
                        break;
                    case System.Drawing.Drawing2D.DashStyle.Dot:
                        lineStyleControl.style = GalriVia.LineStyle.STY_DOT;
                        break;
                    default:
                        lineStyleControl.style = GalriVia.LineStyle.STY_STDLINE;
                        break;
                }
            }
        }

        /// <summary>
        /// The order matters. The controls must exist before their Tags are set and before
        /// Initialize writes values into them. The Tags let OptionLabel_Click find the check box
        /// that belongs to each clicked label.
        /// </summary>
        public DiagramColumnDialog(
                        int stateCount, 
                        int baseState, 
                        int startColumn, 
                        int startNumber, 
                        int number, 
                        double stepwidth, 
                        bool loop, 
                        bool displayArrows, 
                        bool displayGridHorizontal, 
                        bool displayGridVertical,
                        bool displayText1, 
                        bool displayText2, 
                        System.Drawing.Color lineColor, 
                        System.Drawing.Drawing2D.DashStyle lineStyle, 
                        FunctionDiagramGUI.OpenHelp openHelp
                    )
        {
            InitializeComponent();

            displayArrowsLabel.Tag = displayArrowsCheckBox;
            displayGridVerticalLabel.Tag = displayGridVerticalCheckBox;
            displayGridHorizontalLabel.Tag = displayGridHorizontalCheckBox;
            displayText1Label.Tag = displayText1CheckBox;
            displayText2Label.Tag = displayText2CheckBox;
            loopLabel.Tag = loopCheckBox;

            // Runs after the controls are created and before the incoming values are loaded.
            FunctionDiagramGUI.ConnectionCheckSet._f5603_(this);

            Initialize(stateCount, baseState, startColumn, startNumber, number, stepwidth, loop, displayArrows, displayGridHorizontal, displayGridVertical, displayText1, displayText2, lineColor, lineStyle, openHelp);
        }

        /// <summary>
        /// Assigns through the properties rather than the controls, so their conversions apply: the
        /// one-based base state text, the step width format, the color preview and the dash style
        /// mapping.
        /// </summary>
        private void Initialize(
                                    int stateCount, 
                                    int baseState, 
                                    int startColumn, 
                                    int startNumber, 
                                    int number, 
                                    double stepwidth, 
                                    bool loop, 
                                    bool displayArrows, 
                                    bool displayGridHorizontal, 
                                    bool displayGridVertical,
                                    bool displayText1, 
                                    bool displayText2, 
                                    System.Drawing.Color lineColor, 
                                    System.Drawing.Drawing2D.DashStyle lineStyle, 
                                    FunctionDiagramGUI.OpenHelp openHelp
                                )
        {
            StateCount = stateCount;
            BaseState = baseState;
            StartColumn = startColumn;
            StartNumber = startNumber;
            Number = number;
            StepWidth = stepwidth;
            Loop = loop;
            DisplayArrows = displayArrows;
            DisplayGridHorizontal = displayGridHorizontal;
            DisplayGridVertical = displayGridVertical;
            DisplayText1 = displayText1;
            DisplayText2 = displayText2;
            LineColor = lineColor;
            LineStyle = lineStyle;
            this.openHelp = openHelp;
        }

        /// <summary>
        /// The checks run in a fixed order. At the first failure it shows the allowed range,
        /// focuses and selects the offending box, and returns without setting DialogResult, so the
        /// dialog stays open. Each property read parses the text again.
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            if ((this.StateCount < 0) || (this.StateCount > MaxStateCount))
            {
                System.Windows.Forms.MessageBox.Show(
                    FunctionDiagramGUI.ConnectionCheckSet.SetSingleLine._f562a_(0, 20, "g"), 
                    this.Text, 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Exclamation
                );
                stateCountTextBox.Focus();
                stateCountTextBox.SelectAll();
                return;
            }
            // The base state is checked only when the state count is not 0. Zero-based values from
            // -1 to StateCount-1 are accepted, which is text "0" to StateCount. For example, with
            // a StateCount of 4, text "4" reads as 3 and passes, while text "5" reads as 4 and is
            // rejected.
            if (this.StateCount != 0)
            {
                if ((this.BaseState < -1) || ((this.BaseState >= this.StateCount)))
                {
                    System.Windows.Forms.MessageBox.Show(
                        FunctionDiagramGUI.ConnectionCheckSet.SetSingleLine._f562a_(0, StateCount, "g"), 
                        this.Text, 
                        System.Windows.Forms.MessageBoxButtons.OK, 
                        System.Windows.Forms.MessageBoxIcon.Exclamation
                    );
                    baseStateTextBox.Focus();
                    baseStateTextBox.SelectAll();
                    return;
                }
            }
            // Accepts 0 to MaxNumber. An unparsable entry reads as -1 and fails here.
            if ((this.Number < 0) || (this.Number > MaxNumber))
            {
                System.Windows.Forms.MessageBox.Show(
                    FunctionDiagramGUI.ConnectionCheckSet.SetSingleLine._f562a_(0, MaxNumber, "g"), 
                    this.Text, 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Exclamation
                );
                numberTextBox.Focus();
                numberTextBox.SelectAll();
                return;
            }
            // Accepts 1 to MaxStartColumn. The getter has already turned values below 1 into -1,
            // and they fail here.
            if ((this.StartColumn < 1) || (this.StartColumn > MaxStartColumn))
            {
                System.Windows.Forms.MessageBox.Show(
                    FunctionDiagramGUI.ConnectionCheckSet.SetSingleLine._f562a_(1, MaxStartColumn, "g"), 
                    this.Text, 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Exclamation
                );
                startColumnTextBox.Focus();
                startColumnTextBox.SelectAll();
                return;
            }
            // Accepts 0 to MaxStartNumber, with the same -1 sentinel for unparsable text.
            if ((this.StartNumber < 0) || (this.StartNumber > MaxStartNumber))
            {
                System.Windows.Forms.MessageBox.Show(
                    FunctionDiagramGUI.ConnectionCheckSet.SetSingleLine._f562a_(0, MaxStartNumber, "g"), 
                    this.Text, 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Exclamation
                );
                startNumberTextBox.Focus();
                startNumberTextBox.SelectAll();
                return;
            }
            // Accepts 0.1 to 1000. The message formats its bounds with "0.#" to match the way the
            // setter writes the value.
            if ((this.StepWidth < 0.1) || (this.StepWidth > 1000))
            {
                System.Windows.Forms.MessageBox.Show(
                    FunctionDiagramGUI.ConnectionCheckSet.SetSingleLine._f562a_(0.1, 1000, "0.#"), 
                    this.Text, 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Exclamation
                );
                stepWidthTextBox.Focus();
                stepWidthTextBox.SelectAll();
                return;
            }
            // Reached only when every check has passed. Setting DialogResult on a modal form
            // closes it, and the caller can then read the properties.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// cancelButton also carries DialogResult.Cancel and is the form's CancelButton, so Escape
        /// closes the dialog the same way.
        /// </summary>
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// The color dialog opens on the current color, and only OK applies the choice. Any
        /// exception is swallowed and the color stays as it was. The using block disposes the
        /// dialog on every path.
        /// </summary>
        private void LineColorButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog())
                {
                    dialog.Color = this.LineColor;
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        this.LineColor = dialog.Color;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shared Click handler for the option labels wired in InitializeComponent. It flips the
        /// check box stored in the label's Tag, so clicking a label acts like clicking its box. A
        /// sender that is not a label, or has no CheckBox tag, is ignored.
        /// </summary>
        private void OptionLabel_Click(object sender, System.EventArgs e)
        {
            Label label = sender as Label;
            if (label != null)
            {
                CheckBox box = label.Tag as CheckBox;
                if (box != null)
                {
                    box.Checked = !box.Checked;
                }
            }
        }

        /// <summary>
        /// The fixed topic key selects this dialog's help entry in whatever the callback opens.
        /// </summary>
        private void HelpButton_Click(object sender, System.EventArgs e)
        {
            openHelp?.Invoke("dsd-diagram-column-dialog");
        }

        /// <summary>
        /// Disposes the designer component container, if there is one, before the base form
        /// releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree with layout suspended until every property is set. It also wires
        /// the Click handlers for the buttons and option labels. Row and column indexes set here
        /// decide where each label and its check box sit in the tables.
        /// </summary>
        private void InitializeComponent()
        {
            this.statesGroupBox = new System.Windows.Forms.GroupBox();
            this.statesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.baseStateTextBox = new System.Windows.Forms.TextBox();
            this.baseStateLabel = new System.Windows.Forms.Label();
            this.stateCountLabel = new System.Windows.Forms.Label();
            this.stateCountTextBox = new System.Windows.Forms.TextBox();
            this.representationGroupBox = new System.Windows.Forms.GroupBox();
            this.representationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lineStyleControl = new LineCtrls.LineStyleControl();
            this.lineStyleLabel = new System.Windows.Forms.Label();
            this.lineColorButton = new System.Windows.Forms.Button();
            this.lineColorPanel = new System.Windows.Forms.Panel();
            this.lineColorLabel = new System.Windows.Forms.Label();
            this.displayArrowsCheckBox = new System.Windows.Forms.CheckBox();
            this.displayGridVerticalCheckBox = new System.Windows.Forms.CheckBox();
            this.displayText2CheckBox = new System.Windows.Forms.CheckBox();
            this.displayText1CheckBox = new System.Windows.Forms.CheckBox();
            this.displayArrowsLabel = new System.Windows.Forms.Label();
            this.displayGridVerticalLabel = new System.Windows.Forms.Label();
            this.displayText1Label = new System.Windows.Forms.Label();
            this.displayText2Label = new System.Windows.Forms.Label();
            this.displayGridHorizontalLabel = new System.Windows.Forms.Label();
            this.displayGridHorizontalCheckBox = new System.Windows.Forms.CheckBox();
            this.numberingGroupBox = new System.Windows.Forms.GroupBox();
            this.numberingTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.stepWidthTextBox = new System.Windows.Forms.TextBox();
            this.loopCheckBox = new System.Windows.Forms.CheckBox();
            this.numberTextBox = new System.Windows.Forms.TextBox();
            this.loopLabel = new System.Windows.Forms.Label();
            this.stepWidthLabel = new System.Windows.Forms.Label();
            this.startColumnTextBox = new System.Windows.Forms.TextBox();
            this.numberLabel = new System.Windows.Forms.Label();
            this.startColumnLabel = new System.Windows.Forms.Label();
            this.startNumberLabel = new System.Windows.Forms.Label();
            this.startNumberTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.buttonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.statesGroupBox.SuspendLayout();
            this.statesTableLayoutPanel.SuspendLayout();
            this.representationGroupBox.SuspendLayout();
            this.representationTableLayoutPanel.SuspendLayout();
            this.numberingGroupBox.SuspendLayout();
            this.numberingTableLayoutPanel.SuspendLayout();
            this.buttonsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            
            // statesGroupBox - States
            this.statesGroupBox.Controls.Add(this.statesTableLayoutPanel);
            this.statesGroupBox.Location = new System.Drawing.Point(12, 12);
            this.statesGroupBox.Name = "statesGroupBox";
            this.statesGroupBox.Size = new System.Drawing.Size(198, 97);
            this.statesGroupBox.TabIndex = 0;
            this.statesGroupBox.TabStop = false;
            this.statesGroupBox.Text = "~LabelStates";
            
            // statesTableLayoutPanel
            this.statesTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.statesTableLayoutPanel.ColumnCount = 2;
            this.statesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.statesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.statesTableLayoutPanel.Controls.Add(this.baseStateTextBox, 1, 1);
            this.statesTableLayoutPanel.Controls.Add(this.baseStateLabel, 0, 1);
            this.statesTableLayoutPanel.Controls.Add(this.stateCountLabel, 0, 0);
            this.statesTableLayoutPanel.Controls.Add(this.stateCountTextBox, 1, 0);
            this.statesTableLayoutPanel.Location = new System.Drawing.Point(6, 19);
            this.statesTableLayoutPanel.Name = "statesTableLayoutPanel";
            this.statesTableLayoutPanel.RowCount = 3;
            this.statesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.statesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.statesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.statesTableLayoutPanel.Size = new System.Drawing.Size(186, 72);
            this.statesTableLayoutPanel.TabIndex = 5;
            
            // baseStateTextBox
            this.baseStateTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.baseStateTextBox.Location = new System.Drawing.Point(98, 38);
            this.baseStateTextBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.baseStateTextBox.Name = "baseStateTextBox";
            this.baseStateTextBox.Size = new System.Drawing.Size(85, MaxStateCount);
            this.baseStateTextBox.TabIndex = 1;
            
            // baseStateLabel
            this.baseStateLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.baseStateLabel.AutoSize = true;
            this.baseStateLabel.Location = new System.Drawing.Point(3, 41);
            this.baseStateLabel.Name = "baseStateLabel";
            this.baseStateLabel.Size = new System.Drawing.Size(89, 13);
            this.baseStateLabel.TabIndex = 2;
            this.baseStateLabel.Text = "~LabelBaseState";

            // stateCountLabel
            this.stateCountLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.stateCountLabel.AutoSize = true;
            this.stateCountLabel.Location = new System.Drawing.Point(15, 9);
            this.stateCountLabel.Name = "stateCountLabel";
            this.stateCountLabel.Size = new System.Drawing.Size(77, 13);
            this.stateCountLabel.TabIndex = 0;
            this.stateCountLabel.Text = "~LabelNumber";

            // stateCountTextBox
            this.stateCountTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.stateCountTextBox.Location = new System.Drawing.Point(98, 6);
            this.stateCountTextBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.stateCountTextBox.Name = "stateCountTextBox";
            this.stateCountTextBox.Size = new System.Drawing.Size(85, MaxStateCount);
            this.stateCountTextBox.TabIndex = 0;
            
            // representationGroupBox - Diagram representation
            this.representationGroupBox.Controls.Add(this.representationTableLayoutPanel);
            this.representationGroupBox.Location = new System.Drawing.Point(12, 115);
            this.representationGroupBox.Name = "representationGroupBox";
            this.representationGroupBox.Size = new System.Drawing.Size(198, 228);
            this.representationGroupBox.TabIndex = 2;
            this.representationGroupBox.TabStop = false;
            this.representationGroupBox.Text = "~LabelRepresentation";
            
            // representationTableLayoutPanel
            this.representationTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.representationTableLayoutPanel.ColumnCount = 3;
            this.representationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.representationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.representationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.representationTableLayoutPanel.Controls.Add(this.lineStyleControl, 1, 6);
            this.representationTableLayoutPanel.Controls.Add(this.lineStyleLabel, 0, 6);
            this.representationTableLayoutPanel.Controls.Add(this.lineColorButton, 2, 5);
            this.representationTableLayoutPanel.Controls.Add(this.lineColorPanel, 1, 5);
            this.representationTableLayoutPanel.Controls.Add(this.lineColorLabel, 0, 5);
            this.representationTableLayoutPanel.Controls.Add(this.displayArrowsCheckBox, 2, 0);
            this.representationTableLayoutPanel.Controls.Add(this.displayGridVerticalCheckBox, 2, 2);
            this.representationTableLayoutPanel.Controls.Add(this.displayText2CheckBox, 2, 4);
            this.representationTableLayoutPanel.Controls.Add(this.displayText1CheckBox, 2, 3);
            this.representationTableLayoutPanel.Controls.Add(this.displayArrowsLabel, 0, 0);
            this.representationTableLayoutPanel.Controls.Add(this.displayGridVerticalLabel, 0, 2);
            this.representationTableLayoutPanel.Controls.Add(this.displayText1Label, 0, 3);
            this.representationTableLayoutPanel.Controls.Add(this.displayText2Label, 0, 4);
            this.representationTableLayoutPanel.Controls.Add(this.displayGridHorizontalLabel, 0, 1);
            this.representationTableLayoutPanel.Controls.Add(this.displayGridHorizontalCheckBox, 2, 1);
            this.representationTableLayoutPanel.Location = new System.Drawing.Point(6, 16);
            this.representationTableLayoutPanel.Name = "representationTableLayoutPanel";
            this.representationTableLayoutPanel.RowCount = 8;
            this.representationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.representationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.representationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.representationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.representationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.representationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.representationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.representationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.representationTableLayoutPanel.Size = new System.Drawing.Size(186, 206);
            this.representationTableLayoutPanel.TabIndex = 5;
            
            // lineStyleControl
            this.lineStyleControl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.representationTableLayoutPanel.SetColumnSpan(this.lineStyleControl, 2);
            this.lineStyleControl.Location = new System.Drawing.Point(102, 171);
            this.lineStyleControl.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.lineStyleControl.Name = "lineStyleControl";
            this.lineStyleControl.Size = new System.Drawing.Size(81, 21);
            this.lineStyleControl.style = GalriVia.LineStyle.STY_STDLINE;
            this.lineStyleControl.TabIndex = 6;
            
            // lineStyleLabel
            this.lineStyleLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lineStyleLabel.AutoSize = true;
            this.lineStyleLabel.Location = new System.Drawing.Point(13, 175);
            this.lineStyleLabel.Name = "lineStyleLabel";
            this.lineStyleLabel.Size = new System.Drawing.Size(83, 13);
            this.lineStyleLabel.TabIndex = 13;
            this.lineStyleLabel.Text = "~LabelLineStyle";
            
            // lineColorButton
            this.lineColorButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lineColorButton.AutoSize = true;
            this.lineColorButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lineColorButton.Location = new System.Drawing.Point(157, 136);
            this.lineColorButton.Name = "lineColorButton";
            this.lineColorButton.Size = new System.Drawing.Size(26, 23);
            this.lineColorButton.TabIndex = 5;
            this.lineColorButton.Text = "...";
            this.lineColorButton.UseVisualStyleBackColor = true;
            this.lineColorButton.Click += new System.EventHandler(this.LineColorButton_Click);
            
            // lineColorPanel
            this.lineColorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lineColorPanel.BackColor = System.Drawing.Color.White;
            this.lineColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lineColorPanel.Location = new System.Drawing.Point(102, 136);
            this.lineColorPanel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.lineColorPanel.Name = "lineColorPanel";
            this.lineColorPanel.Size = new System.Drawing.Size(49, 23);
            this.lineColorPanel.TabIndex = 5;
            
            // lineColorLabel
            this.lineColorLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lineColorLabel.AutoSize = true;
            this.lineColorLabel.Location = new System.Drawing.Point(12, 141);
            this.lineColorLabel.Name = "lineColorLabel";
            this.lineColorLabel.Size = new System.Drawing.Size(84, 13);
            this.lineColorLabel.TabIndex = 10;
            this.lineColorLabel.Text = "~LabelLineColor";
            
            // displayArrowsCheckBox
            this.displayArrowsCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.displayArrowsCheckBox.AutoSize = true;
            this.displayArrowsCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.displayArrowsCheckBox.Location = new System.Drawing.Point(157, 6);
            this.displayArrowsCheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.displayArrowsCheckBox.Name = "displayArrowsCheckBox";
            this.displayArrowsCheckBox.Size = new System.Drawing.Size(15, 14);
            this.displayArrowsCheckBox.TabIndex = 0;
            this.displayArrowsCheckBox.UseVisualStyleBackColor = true;
            
            // displayGridVerticalCheckBox
            this.displayGridVerticalCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.displayGridVerticalCheckBox.AutoSize = true;
            this.displayGridVerticalCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.displayGridVerticalCheckBox.Location = new System.Drawing.Point(157, 58);
            this.displayGridVerticalCheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.displayGridVerticalCheckBox.Name = "displayGridVerticalCheckBox";
            this.displayGridVerticalCheckBox.Size = new System.Drawing.Size(15, 14);
            this.displayGridVerticalCheckBox.TabIndex = 2;
            this.displayGridVerticalCheckBox.UseVisualStyleBackColor = true;
            
            // displayText2CheckBox
            this.displayText2CheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.displayText2CheckBox.AutoSize = true;
            this.displayText2CheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.displayText2CheckBox.Location = new System.Drawing.Point(157, 110);
            this.displayText2CheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.displayText2CheckBox.Name = "displayText2CheckBox";
            this.displayText2CheckBox.Size = new System.Drawing.Size(15, 14);
            this.displayText2CheckBox.TabIndex = 4;
            this.displayText2CheckBox.UseVisualStyleBackColor = true;
            
            // displayText1CheckBox
            this.displayText1CheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.displayText1CheckBox.AutoSize = true;
            this.displayText1CheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.displayText1CheckBox.Location = new System.Drawing.Point(157, 84);
            this.displayText1CheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.displayText1CheckBox.Name = "displayText1CheckBox";
            this.displayText1CheckBox.Size = new System.Drawing.Size(15, 14);
            this.displayText1CheckBox.TabIndex = 3;
            this.displayText1CheckBox.UseVisualStyleBackColor = true;
            
            // displayArrowsLabel
            this.displayArrowsLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.displayArrowsLabel.AutoSize = true;
            this.representationTableLayoutPanel.SetColumnSpan(this.displayArrowsLabel, 2);
            this.displayArrowsLabel.Location = new System.Drawing.Point(40, 6);
            this.displayArrowsLabel.Name = "displayArrowsLabel";
            this.displayArrowsLabel.Size = new System.Drawing.Size(111, 13);
            this.displayArrowsLabel.TabIndex = 0;
            this.displayArrowsLabel.Text = "~OptionDisplayArrows";
            this.displayArrowsLabel.Click += new System.EventHandler(this.OptionLabel_Click);
            
            // displayGridVerticalLabel
            this.displayGridVerticalLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.displayGridVerticalLabel.AutoSize = true;
            this.representationTableLayoutPanel.SetColumnSpan(this.displayGridVerticalLabel, 2);
            this.displayGridVerticalLabel.Location = new System.Drawing.Point(18, 58);
            this.displayGridVerticalLabel.Name = "displayGridVerticalLabel";
            this.displayGridVerticalLabel.Size = new System.Drawing.Size(133, 13);
            this.displayGridVerticalLabel.TabIndex = 4;
            this.displayGridVerticalLabel.Text = "~OptionDisplayGridVertical";
            this.displayGridVerticalLabel.Click += new System.EventHandler(this.OptionLabel_Click);
            
            // displayText1Label
            this.displayText1Label.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.displayText1Label.AutoSize = true;
            this.representationTableLayoutPanel.SetColumnSpan(this.displayText1Label, 2);
            this.displayText1Label.Location = new System.Drawing.Point(45, 84);
            this.displayText1Label.Name = "displayText1Label";
            this.displayText1Label.Size = new System.Drawing.Size(106, 13);
            this.displayText1Label.TabIndex = 6;
            this.displayText1Label.Text = "~OptionDisplayText1";
            this.displayText1Label.Click += new System.EventHandler(this.OptionLabel_Click);
            
            // displayText2Label
            this.displayText2Label.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.displayText2Label.AutoSize = true;
            this.representationTableLayoutPanel.SetColumnSpan(this.displayText2Label, 2);
            this.displayText2Label.Location = new System.Drawing.Point(45, 110);
            this.displayText2Label.Name = "displayText2Label";
            this.displayText2Label.Size = new System.Drawing.Size(106, 13);
            this.displayText2Label.TabIndex = 8;
            this.displayText2Label.Text = "~OptionDisplayText2";
            this.displayText2Label.Click += new System.EventHandler(this.OptionLabel_Click);

            // displayGridHorizontalLabel
            this.displayGridHorizontalLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.displayGridHorizontalLabel.AutoSize = true;
            this.representationTableLayoutPanel.SetColumnSpan(this.displayGridHorizontalLabel, 2);
            this.displayGridHorizontalLabel.Location = new System.Drawing.Point(6, 32);
            this.displayGridHorizontalLabel.Name = "displayGridHorizontalLabel";
            this.displayGridHorizontalLabel.Size = new System.Drawing.Size(145, 13);
            this.displayGridHorizontalLabel.TabIndex = 2;
            this.displayGridHorizontalLabel.Text = "~OptionDisplayGridHorizontal";
            this.displayGridHorizontalLabel.Click += new System.EventHandler(this.OptionLabel_Click);

            // displayGridHorizontalCheckBox
            this.displayGridHorizontalCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.displayGridHorizontalCheckBox.AutoSize = true;
            this.displayGridHorizontalCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.displayGridHorizontalCheckBox.Location = new System.Drawing.Point(157, 32);
            this.displayGridHorizontalCheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.displayGridHorizontalCheckBox.Name = "displayGridHorizontalCheckBox";
            this.displayGridHorizontalCheckBox.Size = new System.Drawing.Size(15, 14);
            this.displayGridHorizontalCheckBox.TabIndex = 1;
            this.displayGridHorizontalCheckBox.UseVisualStyleBackColor = true;

            // numberingGroupBox - Numbering
            this.numberingGroupBox.Controls.Add(this.numberingTableLayoutPanel);
            this.numberingGroupBox.Location = new System.Drawing.Point(227, 12);
            this.numberingGroupBox.Name = "numberingGroupBox";
            this.numberingGroupBox.Size = new System.Drawing.Size(173, 189);
            this.numberingGroupBox.TabIndex = 1;
            this.numberingGroupBox.TabStop = false;
            this.numberingGroupBox.Text = "~LabelNumbering";
            
            // numberingTableLayoutPanel
            this.numberingTableLayoutPanel.AutoSize = true;
            this.numberingTableLayoutPanel.ColumnCount = 2;
            this.numberingTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.numberingTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.numberingTableLayoutPanel.Controls.Add(this.stepWidthTextBox, 1, 3);
            this.numberingTableLayoutPanel.Controls.Add(this.loopCheckBox, 1, 4);
            this.numberingTableLayoutPanel.Controls.Add(this.numberTextBox, 1, 0);
            this.numberingTableLayoutPanel.Controls.Add(this.loopLabel, 0, 4);
            this.numberingTableLayoutPanel.Controls.Add(this.stepWidthLabel, 0, 3);
            this.numberingTableLayoutPanel.Controls.Add(this.startColumnTextBox, 1, 1);
            this.numberingTableLayoutPanel.Controls.Add(this.numberLabel, 0, 0);
            this.numberingTableLayoutPanel.Controls.Add(this.startColumnLabel, 0, 1);
            this.numberingTableLayoutPanel.Controls.Add(this.startNumberLabel, 0, 2);
            this.numberingTableLayoutPanel.Controls.Add(this.startNumberTextBox, 1, 2);
            this.numberingTableLayoutPanel.Location = new System.Drawing.Point(9, 19);
            this.numberingTableLayoutPanel.Name = "numberingTableLayoutPanel";
            this.numberingTableLayoutPanel.RowCount = 6;
            this.numberingTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.numberingTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.numberingTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.numberingTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.numberingTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.numberingTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.numberingTableLayoutPanel.Size = new System.Drawing.Size(158, 160);
            this.numberingTableLayoutPanel.TabIndex = 5;
            
            // stepWidthTextBox
            this.stepWidthTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.stepWidthTextBox.Location = new System.Drawing.Point(108, 102);
            this.stepWidthTextBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.stepWidthTextBox.Name = "stepWidthTextBox";
            this.stepWidthTextBox.Size = new System.Drawing.Size(47, MaxStateCount);
            this.stepWidthTextBox.TabIndex = 3;
            
            // loopCheckBox
            this.loopCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.loopCheckBox.AutoSize = true;
            this.loopCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.loopCheckBox.Location = new System.Drawing.Point(108, 134);
            this.loopCheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.loopCheckBox.Name = "loopCheckBox";
            this.loopCheckBox.Size = new System.Drawing.Size(15, 14);
            this.loopCheckBox.TabIndex = 4;
            this.loopCheckBox.UseVisualStyleBackColor = true;
            
            // numberTextBox
            this.numberTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.numberTextBox.Location = new System.Drawing.Point(108, 6);
            this.numberTextBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.numberTextBox.Name = "numberTextBox";
            this.numberTextBox.Size = new System.Drawing.Size(47, MaxStateCount);
            this.numberTextBox.TabIndex = 0;
            
            // loopLabel
            this.loopLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.loopLabel.AutoSize = true;
            this.loopLabel.Location = new System.Drawing.Point(33, 134);
            this.loopLabel.Name = "loopLabel";
            this.loopLabel.Size = new System.Drawing.Size(69, 13);
            this.loopLabel.TabIndex = 8;
            this.loopLabel.Text = "~OptionLoop";
            this.loopLabel.Click += new System.EventHandler(this.OptionLabel_Click);
            
            // stepWidthLabel
            this.stepWidthLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.stepWidthLabel.AutoSize = true;
            this.stepWidthLabel.Location = new System.Drawing.Point(12, 105);
            this.stepWidthLabel.Name = "stepWidthLabel";
            this.stepWidthLabel.Size = new System.Drawing.Size(90, 13);
            this.stepWidthLabel.TabIndex = 6;
            this.stepWidthLabel.Text = "~LabelStepWidth";
            
            // startColumnTextBox
            this.startColumnTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.startColumnTextBox.Location = new System.Drawing.Point(108, 38);
            this.startColumnTextBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.startColumnTextBox.Name = "startColumnTextBox";
            this.startColumnTextBox.Size = new System.Drawing.Size(47, MaxStateCount);
            this.startColumnTextBox.TabIndex = 1;
            
            // numberLabel
            this.numberLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.numberLabel.AutoSize = true;
            this.numberLabel.Location = new System.Drawing.Point(25, 9);
            this.numberLabel.Name = "numberLabel";
            this.numberLabel.Size = new System.Drawing.Size(77, 13);
            this.numberLabel.TabIndex = 4;
            this.numberLabel.Text = "~LabelNumber";
            
            // startColumnLabel
            this.startColumnLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.startColumnLabel.AutoSize = true;
            this.startColumnLabel.Location = new System.Drawing.Point(5, 41);
            this.startColumnLabel.Name = "startColumnLabel";
            this.startColumnLabel.Size = new System.Drawing.Size(97, 13);
            this.startColumnLabel.TabIndex = 0;
            this.startColumnLabel.Text = "~LabelStartColumn";
            
            // startNumberLabel
            this.startNumberLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.startNumberLabel.AutoSize = true;
            this.startNumberLabel.Location = new System.Drawing.Point(3, 73);
            this.startNumberLabel.Name = "startNumberLabel";
            this.startNumberLabel.Size = new System.Drawing.Size(99, 13);
            this.startNumberLabel.TabIndex = 2;
            this.startNumberLabel.Text = "~LabelStartNumber";
            
            // startNumberTextBox
            this.startNumberTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.startNumberTextBox.Location = new System.Drawing.Point(108, 70);
            this.startNumberTextBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.startNumberTextBox.Name = "startNumberTextBox";
            this.startNumberTextBox.Size = new System.Drawing.Size(47, MaxStateCount);
            this.startNumberTextBox.TabIndex = 2;

            // okButton
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(11, 11);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(89, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "~ButtonOK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            
            // cancelButton
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(106, 11);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(89, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "~ButtonCancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            
            // helpButton
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButton.Location = new System.Drawing.Point(201, 11);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(89, 23);
            this.helpButton.TabIndex = 2;
            this.helpButton.Text = "~ButtonHelp";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            
            // buttonsTableLayoutPanel
            this.buttonsTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonsTableLayoutPanel.ColumnCount = 4;
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.buttonsTableLayoutPanel.Controls.Add(this.okButton, 1, 1);
            this.buttonsTableLayoutPanel.Controls.Add(this.helpButton, 3, 1);
            this.buttonsTableLayoutPanel.Controls.Add(this.cancelButton, 2, 1);
            this.buttonsTableLayoutPanel.Location = new System.Drawing.Point(107, 349);
            this.buttonsTableLayoutPanel.Name = "buttonsTableLayoutPanel";
            this.buttonsTableLayoutPanel.RowCount = 2;
            this.buttonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.buttonsTableLayoutPanel.Size = new System.Drawing.Size(293, 37);
            this.buttonsTableLayoutPanel.TabIndex = 5;
            
            // DiagramColumnDialog
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(412, 398);
            this.Controls.Add(this.buttonsTableLayoutPanel);
            this.Controls.Add(this.representationGroupBox);
            this.Controls.Add(this.numberingGroupBox);
            this.Controls.Add(this.statesGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiagramColumnDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "~LabelDiagram";
            this.statesGroupBox.ResumeLayout(false);
            this.statesTableLayoutPanel.ResumeLayout(false);
            this.statesTableLayoutPanel.PerformLayout();
            this.representationGroupBox.ResumeLayout(false);
            this.representationTableLayoutPanel.ResumeLayout(false);
            this.representationTableLayoutPanel.PerformLayout();
            this.numberingGroupBox.ResumeLayout(false);
            this.numberingGroupBox.PerformLayout();
            this.numberingTableLayoutPanel.ResumeLayout(false);
            this.numberingTableLayoutPanel.PerformLayout();
            this.buttonsTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
