/*
 * Implements a modal dialog that gathers settings for drawing a connector, a conduction line or an
 * electrical potential. The constructor takes the caller's current values and stores them in
 * public fields. It also shows or hides controls according to the line and potential flags. The
 * Load handler copies those fields into the controls, and the OK click copies the controls back
 * into the fields before the dialog closes with DialogResult.OK. The caller reads the results
 * through the fields or the read-only properties at the end. On Cancel, the fields keep the values
 * passed to the constructor.
 */
namespace FluidTools
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.Globalization;

  public class DefineConnectionDialog : Form
  {
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Always overwritten by the constructor; Load selects the pneumatic option for any type it
    /// does not map.
    /// </summary>
    public GalriVia.FTObject.SymbolType connectionType = GalriVia.FTObject.SymbolType.Pneumatic;
    public bool multiple = false;
    public Button buttonHelp;
    public Button ButtonCancel;
    public Button ButtonOK;
    /// <summary>
    /// Forced to false in the constructor when the dialog is not in potential mode, because the
    /// matching checkbox is hidden there.
    /// </summary>
    public bool showObjectId = true;
    /// <summary>
    /// Load assigns this to a NumericUpDown limited to 1..500. A value outside that range throws
    /// inside Load's try block, and the empty catch then skips every later control assignment in
    /// that block.
    /// </summary>
    public int lineCount = 1;
    public GalriVia.FTComponent.ComponentGraphics.TriConStyle startStyle = GalriVia.FTComponent.ComponentGraphics.TriConStyle.Undefined;
    public GalriVia.FTComponent.ComponentGraphics.TriConStyle endStyle = GalriVia.FTComponent.ComponentGraphics.TriConStyle.Undefined;

    public GalriVia.FTUnitLength unit;
    /// <summary>
    /// Load shows this rounded to two decimals, so 3.14159 appears as "3.14".
    /// </summary>
    public double distance;

    public bool startShowId = false;
    public bool startCrossReference;
    public bool endShowId;
    public bool endCrossReference = false;

    private RadioButton radioPneumatic;
    private GroupBox groupBox1;
    private RadioButton radioElectric;
    private CheckBox checkMultiple;
    private RadioButton radioElectricLabel;

    /// <summary>
    /// Set once by the constructor. isLine takes precedence over isPotential when choosing the
    /// title, the help topic and whether the line settings are used.
    /// </summary>
    private bool isLine;
    private bool isPotential;
    private Label labelDistance;
    private ComboBox comboUnit;
    private TextBox textDistance;
    private Label labelCount;
    private NumericUpDown numericCount;
    private GroupBox groupLines;
    private Label labelFinishHint;
    private GroupBox groupStart;
    private GroupBox groupEnd;
    private ConBox conBoxEnd;
    private CheckBox checkEndCrossReference;
    private CheckBox checkEndShowId;
    private CheckBox checkStartCrossReference;
    private CheckBox checkStartShowId;
    private ConBox conBoxStart;
    private RadioButton radioHydraulic;
    private RadioButton radioGrafcet;
    private RadioButton radioDigital;
    private CheckBox checkShowObjectId;
    private RadioButton radioElectricSinglePole;


    public DefineConnectionDialog(GalriVia.FTObject.SymbolType type,
                                  bool set_multi,
                                  bool line,
                                  bool potential,
                                  int count,
                                  GalriVia.FTUnitLength u,
                                  double dist,
                                  GalriVia.FTComponent.ComponentGraphics.TriConStyle start,
                                  GalriVia.FTComponent.ComponentGraphics.TriConStyle end,
                                  bool startId,
                                  bool endId,
                                  bool startCrossRef,
                                  bool endCrossRef )
    {
      // Must run first, because every following statement reads or changes controls created there.
      this.InitializeComponent();

      isLine = line;
      isPotential = potential;

      // Outside potential mode the object-ID option is hidden and its value forced off. Load and
      // OK then keep it false through the unchecked, hidden checkbox.
      if (!isPotential)
      {
        showObjectId = false; // display line label: true/false
        checkShowObjectId.Visible = false;
      }
      else
        checkShowObjectId.Visible = true;


      // Window title, Line type
      if (isLine)
      {
        // These keys are assigned before TranslateControls processes the form at the end of the
        // constructor.
        this.Text = "~MenuItemDrawConductionLine";
        this.groupBox1.Text = "~LabelConnectionLineType";
        this.radioElectric.Text = "~OptionElectricLine";
        this.radioPneumatic.Text = "~OptionPneumaticLine";
        this.radioHydraulic.Text = "~OptionHydraulicLine";
        this.radioDigital.Text = "~OptionDigitalLine";
        this.radioGrafcet.Text = "~OptionGRAFCETLine";

        // Digital and GRAFCET options are hidden in both modes. The electric-label option stays
        // visible only for a plain connector that is not a potential.
        this.radioHydraulic.Visible = true;
        this.radioDigital.Visible = false;
        this.radioGrafcet.Visible = false;

        this.radioElectricLabel.Visible = false;

        this.checkMultiple.Text = "~OptionDefineMultipleLines";
      }
      else
      {
        // Connectors and potentials have no count, distance or unit settings, so that group is
        // hidden.
        this.groupLines.Visible = false;

        this.radioHydraulic.Visible = true;
        this.radioDigital.Visible = false;
        this.radioGrafcet.Visible = false;

        if (potential)
        {
          this.Text = "~MenuItemDefineElectricalPotential";
          this.radioElectricLabel.Visible = false;
        }
      }

      GalriVia.SharedResources.TranslateControls( this );
      GalriVia.SharedResources.ReplaceHelpButton(this, this.buttonHelp, new CancelEventHandler(this.buttonHelp_HelpRequested));
      // Strips trailing periods from the title, e.g. "Draw..." becomes "Draw".
      Text = Text.TrimEnd(".".ToCharArray());

      // The values are only stored here; Load transfers them to the controls.
      connectionType = type;
      multiple = set_multi;
      lineCount = count;
      unit = u;
      distance = dist;
      startStyle = start;
      endStyle = end;

      startShowId = startId;
      startCrossReference = startCrossRef;
      endShowId = endId;
      endCrossReference = endCrossRef;
    }


    private void DefineConnectionDialog_Load(object sender, EventArgs e)
    {
      // The electric-label option is selected only while it is visible, so a hidden option is
      // never checked.
      if (connectionType == GalriVia.FTObject.SymbolType.Electric)
        radioElectric.Checked = true;
      else if (connectionType == GalriVia.FTObject.SymbolType.ElectricSinglePole)
        radioElectricSinglePole.Checked = true;
      else if ((radioElectricLabel.Visible) && (connectionType == GalriVia.FTObject.SymbolType.ElectricLabel))
        radioElectricLabel.Checked = true;
      else if (connectionType == GalriVia.FTObject.SymbolType.Hydraulic)
        radioHydraulic.Checked = true;
      else if (connectionType == GalriVia.FTObject.SymbolType.Digital)
        radioDigital.Checked = true;
      else if (connectionType == GalriVia.FTObject.SymbolType.Grafcet)
        radioGrafcet.Checked = true;
      else
        radioPneumatic.Checked = true;

      checkMultiple.Checked = multiple;
      checkShowObjectId.Checked = showObjectId;

      // Kept in step with the checkbox later by checkMultiple_CheckedChanged.
      labelFinishHint.Visible = checkMultiple.Checked;

      if (isLine)
      {
        try
        {
          numericCount.Value = lineCount;
          textDistance.Text = string.Format("{0:G}", Math.Round(distance, 2));

          // A unit not listed here leaves the combo with no selection, and the OK handler then
          // keeps the previous unit.
          if (unit == GalriVia.FTUnitLength.Unit_mm)
            comboUnit.SelectedIndex = 0;
          else if (unit == GalriVia.FTUnitLength.Unit_cm)
            comboUnit.SelectedIndex = 1;
          else if (unit == GalriVia.FTUnitLength.Unit_in)
            comboUnit.SelectedIndex = 2;
          else if (unit == GalriVia.FTUnitLength.Unit_Modul)
            comboUnit.SelectedIndex = 3;

          conBoxStart.style = startStyle;
          conBoxEnd.style = endStyle;

          checkStartShowId.Checked = startShowId;
          checkStartCrossReference.Checked = startCrossReference;
          checkEndShowId.Checked = endShowId;
          checkEndCrossReference.Checked = endCrossReference;
        }
        catch
        { }
      }
      else
      {
        // Shrinks the form so the client width is groupBox1 plus equal margins on both sides: 453
        // + 2 × 12 = 477, plus the border width. The height drops by groupLines (74) and
        // groupStart (112), so it loses 186 pixels.
        this.Width = groupBox1.Width + 2 * groupBox1.Left + this.Width - this.ClientRectangle.Width;
        this.Height -= groupLines.Height;
        this.Height -= groupStart.Height;

        // The cross-reference checkboxes need no change here because the designer already makes
        // them invisible.
        groupStart.Visible = false;
        groupEnd.Visible = false;
      }
    }

    /// <summary>
    /// Runs before the form closes with OK. If no option is checked, connectionType keeps its
    /// earlier value.
    /// </summary>
    private void ButtonOK_Click(object sender, EventArgs e)
    {
      if (radioPneumatic.Checked)
        connectionType = GalriVia.FTObject.SymbolType.Pneumatic;
      else if (radioHydraulic.Checked)
        connectionType = GalriVia.FTObject.SymbolType.Hydraulic;
      else if (radioElectric.Checked)
        connectionType = GalriVia.FTObject.SymbolType.Electric;
      else if (radioElectricSinglePole.Checked)
        connectionType = GalriVia.FTObject.SymbolType.ElectricSinglePole;
      else if (radioElectricLabel.Checked)
        connectionType = GalriVia.FTObject.SymbolType.ElectricLabel;
      else if (radioDigital.Checked)
        connectionType = GalriVia.FTObject.SymbolType.Digital;
      else if (radioGrafcet.Checked)
        connectionType = GalriVia.FTObject.SymbolType.Grafcet;

      multiple = checkMultiple.Checked;
      showObjectId = checkShowObjectId.Checked;

      if (isLine)
      {
        // The decimal-to-int cast cannot overflow, because the control limits the value to 1..500.
        lineCount = (int)numericCount.Value;

        try
        {
          // Commas become periods so that both "2,5" and "2.5" parse as 2.5 with the en-US format.
          // If parsing fails, distance keeps its previous value.
          distance = double.Parse(textDistance.Text.Replace(',', '.'), DefineConnectionDialog.numberFormat);
        }
        catch
        { }

        if (comboUnit.SelectedIndex == 0)
          unit = GalriVia.FTUnitLength.Unit_mm;
        else if (comboUnit.SelectedIndex == 1)
          unit = GalriVia.FTUnitLength.Unit_cm;
        else if (comboUnit.SelectedIndex == 2)
          unit = GalriVia.FTUnitLength.Unit_in;
        else if (comboUnit.SelectedIndex == 3)
          unit = GalriVia.FTUnitLength.Unit_Modul;

        startStyle = conBoxStart.style;
        endStyle = conBoxEnd.style;

        startShowId = checkStartShowId.Checked;
        startCrossReference = checkStartCrossReference.Checked;
        endShowId = checkEndShowId.Checked;
        endCrossReference = checkEndCrossReference.Checked;
      }
    }

    private void checkMultiple_CheckedChanged(object sender, EventArgs e)
    {
      labelFinishHint.Visible = checkMultiple.Checked;
    }

    /// <summary>
    /// The line check comes first, so a line dialog always opens the line topic even when
    /// isPotential is set.
    /// </summary>
    private void buttonHelp_Click(object sender, EventArgs e)
    {
      if (isLine)
        GalriVia.SharedResources.OpenHelp(this, "dlg-draw-conduction-line");
      else if (isPotential)
        GalriVia.SharedResources.OpenHelp(this, "dlg-define-potential");
      else
        GalriVia.SharedResources.OpenHelp(this, "dlg-define-connector");
    }

    /// <summary>
    /// Cancelling the event and calling the click handler makes the help request open the same
    /// topic as pressing the button.
    /// </summary>
    private void buttonHelp_HelpRequested(object sender, System.ComponentModel.CancelEventArgs e)
    {
      e.Cancel = true;
      buttonHelp_Click(sender, new EventArgs());
    }

    private void radioElectric_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Uses en-US without user overrides, so '.' is the decimal separator on every system.
    /// </summary>
    public static NumberFormatInfo numberFormat = new CultureInfo( "en-US", false ).NumberFormat;

    private void InitializeComponent()
    {
      this.buttonHelp = new System.Windows.Forms.Button();
      this.ButtonCancel = new System.Windows.Forms.Button();
      this.ButtonOK = new System.Windows.Forms.Button();
      this.radioPneumatic = new System.Windows.Forms.RadioButton();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.radioGrafcet = new System.Windows.Forms.RadioButton();
      this.radioDigital = new System.Windows.Forms.RadioButton();
      this.radioHydraulic = new System.Windows.Forms.RadioButton();
      this.radioElectricLabel = new System.Windows.Forms.RadioButton();
      this.radioElectric = new System.Windows.Forms.RadioButton();
      this.checkMultiple = new System.Windows.Forms.CheckBox();
      this.labelDistance = new System.Windows.Forms.Label();
      this.comboUnit = new System.Windows.Forms.ComboBox();
      this.textDistance = new System.Windows.Forms.TextBox();
      this.labelCount = new System.Windows.Forms.Label();
      this.numericCount = new System.Windows.Forms.NumericUpDown();
      this.groupLines = new System.Windows.Forms.GroupBox();
      this.labelFinishHint = new System.Windows.Forms.Label();
      this.groupStart = new System.Windows.Forms.GroupBox();
      this.checkStartShowId = new System.Windows.Forms.CheckBox();
      this.conBoxStart = new FluidTools.ConBox();
      this.checkStartCrossReference = new System.Windows.Forms.CheckBox();
      this.checkEndCrossReference = new System.Windows.Forms.CheckBox();
      this.checkEndShowId = new System.Windows.Forms.CheckBox();
      this.groupEnd = new System.Windows.Forms.GroupBox();
      this.conBoxEnd = new FluidTools.ConBox();
      this.checkShowObjectId = new System.Windows.Forms.CheckBox();
      this.radioElectricSinglePole = new System.Windows.Forms.RadioButton();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericCount)).BeginInit();
      this.groupLines.SuspendLayout();
      this.groupStart.SuspendLayout();
      this.groupEnd.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonHelp
      // 
      this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonHelp.Location = new System.Drawing.Point(390, 427);
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.Size = new System.Drawing.Size(75, 23);
      this.buttonHelp.TabIndex = 4;
      this.buttonHelp.Text = "~ButtonHelp";
      this.buttonHelp.UseVisualStyleBackColor = true;
      this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
      // 
      // ButtonCancel
      // 
      this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.ButtonCancel.Location = new System.Drawing.Point(309, 427);
      this.ButtonCancel.Name = "ButtonCancel";
      this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
      this.ButtonCancel.TabIndex = 3;
      this.ButtonCancel.Text = "~ButtonCancel";
      this.ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // ButtonOK
      // 
      this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.ButtonOK.Location = new System.Drawing.Point(228, 427);
      this.ButtonOK.Name = "ButtonOK";
      this.ButtonOK.Size = new System.Drawing.Size(75, 23);
      this.ButtonOK.TabIndex = 2;
      this.ButtonOK.Text = "~ButtonOK";
      this.ButtonOK.UseVisualStyleBackColor = true;
      this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
      // 
      // radioPneumatic
      // 
      this.radioPneumatic.AutoSize = true;
      this.radioPneumatic.Location = new System.Drawing.Point(6, 19);
      this.radioPneumatic.Name = "radioPneumatic";
      this.radioPneumatic.Size = new System.Drawing.Size(162, 17);
      this.radioPneumatic.TabIndex = 0;
      this.radioPneumatic.TabStop = true;
      this.radioPneumatic.Text = "~OptionPneumaticConnector";
      this.radioPneumatic.UseVisualStyleBackColor = true;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.radioElectricSinglePole);
      this.groupBox1.Controls.Add(this.radioGrafcet);
      this.groupBox1.Controls.Add(this.radioDigital);
      this.groupBox1.Controls.Add(this.radioHydraulic);
      this.groupBox1.Controls.Add(this.radioElectricLabel);
      this.groupBox1.Controls.Add(this.radioElectric);
      this.groupBox1.Controls.Add(this.radioPneumatic);
      this.groupBox1.Location = new System.Drawing.Point(12, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(453, 113);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "~LabelConnectorType";
      // 
      // radioGrafcet
      // 
      this.radioGrafcet.AutoSize = true;
      this.radioGrafcet.Location = new System.Drawing.Point(247, 65);
      this.radioGrafcet.Name = "radioGrafcet";
      this.radioGrafcet.Size = new System.Drawing.Size(147, 17);
      this.radioGrafcet.TabIndex = 6;
      this.radioGrafcet.TabStop = true;
      this.radioGrafcet.Text = "~OptionGrafcetConnector";
      this.radioGrafcet.UseVisualStyleBackColor = true;
      // 
      // radioDigital
      // 
      this.radioDigital.AutoSize = true;
      this.radioDigital.Location = new System.Drawing.Point(247, 42);
      this.radioDigital.Name = "radioDigital";
      this.radioDigital.Size = new System.Drawing.Size(141, 17);
      this.radioDigital.TabIndex = 5;
      this.radioDigital.TabStop = true;
      this.radioDigital.Text = "~OptionDigitalConnector";
      this.radioDigital.UseVisualStyleBackColor = true;
      // 
      // radioHydraulic
      // 
      this.radioHydraulic.AutoSize = true;
      this.radioHydraulic.Location = new System.Drawing.Point(6, 42);
      this.radioHydraulic.Name = "radioHydraulic";
      this.radioHydraulic.Size = new System.Drawing.Size(156, 17);
      this.radioHydraulic.TabIndex = 1;
      this.radioHydraulic.TabStop = true;
      this.radioHydraulic.Text = "~OptionHydraulicConnector";
      this.radioHydraulic.UseVisualStyleBackColor = true;
      // 
      // radioElectricLabel
      // 
      this.radioElectricLabel.AutoSize = true;
      this.radioElectricLabel.Location = new System.Drawing.Point(247, 19);
      this.radioElectricLabel.Name = "radioElectricLabel";
      this.radioElectricLabel.Size = new System.Drawing.Size(124, 17);
      this.radioElectricLabel.TabIndex = 4;
      this.radioElectricLabel.TabStop = true;
      this.radioElectricLabel.Text = "~OptionElectricLabel";
      this.radioElectricLabel.UseVisualStyleBackColor = true;
      // 
      // radioElectric
      // 
      this.radioElectric.AutoSize = true;
      this.radioElectric.Location = new System.Drawing.Point(6, 65);
      this.radioElectric.Name = "radioElectric";
      this.radioElectric.Size = new System.Drawing.Size(147, 17);
      this.radioElectric.TabIndex = 2;
      this.radioElectric.TabStop = true;
      this.radioElectric.Text = "~OptionElectricConnector";
      this.radioElectric.UseVisualStyleBackColor = true;
      this.radioElectric.CheckedChanged += new System.EventHandler(this.radioElectric_CheckedChanged);
      // 
      // checkMultiple
      // 
      this.checkMultiple.AutoSize = true;
      this.checkMultiple.Location = new System.Drawing.Point(18, 131);
      this.checkMultiple.Name = "checkMultiple";
      this.checkMultiple.Size = new System.Drawing.Size(185, 17);
      this.checkMultiple.TabIndex = 0;
      this.checkMultiple.Text = "~OptionDefineMultipleConnectors";
      this.checkMultiple.UseVisualStyleBackColor = true;
      this.checkMultiple.CheckedChanged += new System.EventHandler(this.checkMultiple_CheckedChanged);
      // 
      // labelDistance
      // 
      this.labelDistance.AutoSize = true;
      this.labelDistance.Location = new System.Drawing.Point(6, 47);
      this.labelDistance.Name = "labelDistance";
      this.labelDistance.Size = new System.Drawing.Size(102, 13);
      this.labelDistance.TabIndex = 3;
      this.labelDistance.Text = "~LabelLineDistance";
      // 
      // comboUnit
      // 
      this.comboUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboUnit.FormattingEnabled = true;
      this.comboUnit.Items.AddRange(new object[] {
            "mm",
            "cm",
            "in",
            "M"});
      this.comboUnit.Location = new System.Drawing.Point(183, 44);
      this.comboUnit.Name = "comboUnit";
      this.comboUnit.Size = new System.Drawing.Size(108, 21);
      this.comboUnit.TabIndex = 5;
      // 
      // textDistance
      // 
      this.textDistance.Location = new System.Drawing.Point(119, 44);
      this.textDistance.Name = "textDistance";
      this.textDistance.Size = new System.Drawing.Size(58, 20);
      this.textDistance.TabIndex = 4;
      // 
      // labelCount
      // 
      this.labelCount.AutoSize = true;
      this.labelCount.Location = new System.Drawing.Point(6, 20);
      this.labelCount.Name = "labelCount";
      this.labelCount.Size = new System.Drawing.Size(113, 13);
      this.labelCount.TabIndex = 1;
      this.labelCount.Text = "~LabelNumberOfLines";
      // 
      // numericCount
      // 
      this.numericCount.Location = new System.Drawing.Point(183, 18);
      this.numericCount.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
      this.numericCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericCount.Name = "numericCount";
      this.numericCount.Size = new System.Drawing.Size(51, 20);
      this.numericCount.TabIndex = 2;
      this.numericCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // groupLines
      // 
      this.groupLines.Controls.Add(this.numericCount);
      this.groupLines.Controls.Add(this.labelCount);
      this.groupLines.Controls.Add(this.comboUnit);
      this.groupLines.Controls.Add(this.textDistance);
      this.groupLines.Controls.Add(this.labelDistance);
      this.groupLines.Location = new System.Drawing.Point(12, 179);
      this.groupLines.Name = "groupLines";
      this.groupLines.Size = new System.Drawing.Size(297, 74);
      this.groupLines.TabIndex = 1;
      this.groupLines.TabStop = false;
      // 
      // labelFinishHint
      // 
      this.labelFinishHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelFinishHint.Location = new System.Drawing.Point(15, 151);
      this.labelFinishHint.Name = "labelFinishHint";
      this.labelFinishHint.Size = new System.Drawing.Size(450, 25);
      this.labelFinishHint.TabIndex = 5;
      this.labelFinishHint.Text = "~FinishOperationWithESCKey";
      this.labelFinishHint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupStart
      // 
      this.groupStart.Controls.Add(this.checkStartShowId);
      this.groupStart.Controls.Add(this.conBoxStart);
      this.groupStart.Location = new System.Drawing.Point(12, 259);
      this.groupStart.Name = "groupStart";
      this.groupStart.Size = new System.Drawing.Size(224, 112);
      this.groupStart.TabIndex = 7;
      this.groupStart.TabStop = false;
      this.groupStart.Text = "~StartPointAppearance";
      // 
      // checkStartShowId
      // 
      this.checkStartShowId.AutoSize = true;
      this.checkStartShowId.Location = new System.Drawing.Point(6, 84);
      this.checkStartShowId.Name = "checkStartShowId";
      this.checkStartShowId.Size = new System.Drawing.Size(140, 17);
      this.checkStartShowId.TabIndex = 1;
      this.checkStartShowId.Text = "~OptionDisplayObjectID";
      this.checkStartShowId.UseVisualStyleBackColor = true;
      // 
      // conBoxStart
      // 
      this.conBoxStart.Location = new System.Drawing.Point(6, 23);
      this.conBoxStart.Name = "conBoxStart";
      this.conBoxStart.Size = new System.Drawing.Size(72, 55);
      this.conBoxStart.style = GalriVia.FTComponent.ComponentGraphics.TriConStyle.None;
      this.conBoxStart.TabIndex = 0;
      this.conBoxStart.selected = false;
      // 
      // checkStartCrossReference
      // 
      this.checkStartCrossReference.AutoSize = true;
      this.checkStartCrossReference.Location = new System.Drawing.Point(18, 377);
      this.checkStartCrossReference.Name = "checkStartCrossReference";
      this.checkStartCrossReference.Size = new System.Drawing.Size(171, 17);
      this.checkStartCrossReference.TabIndex = 2;
      this.checkStartCrossReference.Text = "~OptionCreateCrossReference";
      this.checkStartCrossReference.UseVisualStyleBackColor = true;
      this.checkStartCrossReference.Visible = false;
      // 
      // checkEndCrossReference
      // 
      this.checkEndCrossReference.AutoSize = true;
      this.checkEndCrossReference.Location = new System.Drawing.Point(259, 377);
      this.checkEndCrossReference.Name = "checkEndCrossReference";
      this.checkEndCrossReference.Size = new System.Drawing.Size(171, 17);
      this.checkEndCrossReference.TabIndex = 5;
      this.checkEndCrossReference.Text = "~OptionCreateCrossReference";
      this.checkEndCrossReference.UseVisualStyleBackColor = true;
      this.checkEndCrossReference.Visible = false;
      // 
      // checkEndShowId
      // 
      this.checkEndShowId.AutoSize = true;
      this.checkEndShowId.Location = new System.Drawing.Point(17, 84);
      this.checkEndShowId.Name = "checkEndShowId";
      this.checkEndShowId.Size = new System.Drawing.Size(140, 17);
      this.checkEndShowId.TabIndex = 4;
      this.checkEndShowId.Text = "~OptionDisplayObjectID";
      this.checkEndShowId.UseVisualStyleBackColor = true;
      // 
      // groupEnd
      // 
      this.groupEnd.Controls.Add(this.conBoxEnd);
      this.groupEnd.Controls.Add(this.checkEndShowId);
      this.groupEnd.Location = new System.Drawing.Point(242, 259);
      this.groupEnd.Name = "groupEnd";
      this.groupEnd.Size = new System.Drawing.Size(224, 112);
      this.groupEnd.TabIndex = 8;
      this.groupEnd.TabStop = false;
      this.groupEnd.Text = "~EndPointAppearance";
      // 
      // conBoxEnd
      // 
      this.conBoxEnd.Location = new System.Drawing.Point(17, 23);
      this.conBoxEnd.Name = "conBoxEnd";
      this.conBoxEnd.Size = new System.Drawing.Size(72, 55);
      this.conBoxEnd.style = GalriVia.FTComponent.ComponentGraphics.TriConStyle.None;
      this.conBoxEnd.TabIndex = 3;
      this.conBoxEnd.selected = false;
      // 
      // checkShowObjectId
      // 
      this.checkShowObjectId.AutoSize = true;
      this.checkShowObjectId.Location = new System.Drawing.Point(259, 131);
      this.checkShowObjectId.Name = "checkShowObjectId";
      this.checkShowObjectId.Size = new System.Drawing.Size(140, 17);
      this.checkShowObjectId.TabIndex = 9;
      this.checkShowObjectId.Text = "~OptionDisplayObjectID";
      this.checkShowObjectId.UseVisualStyleBackColor = true;
      // 
      // radioElectricSinglePole
      // 
      this.radioElectricSinglePole.AutoSize = true;
      this.radioElectricSinglePole.Location = new System.Drawing.Point(6, 88);
      this.radioElectricSinglePole.Name = "radioElectricSinglePole";
      this.radioElectricSinglePole.Size = new System.Drawing.Size(197, 17);
      this.radioElectricSinglePole.TabIndex = 3;
      this.radioElectricSinglePole.TabStop = true;
      this.radioElectricSinglePole.Text = "~OptionElectricSinglePoleConnector";
      this.radioElectricSinglePole.UseVisualStyleBackColor = true;
      // 
      // DefineConnectionDialog
      // 
      this.AcceptButton = this.ButtonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.ButtonCancel;
      this.ClientSize = new System.Drawing.Size(477, 462);
      this.Controls.Add(this.checkShowObjectId);
      this.Controls.Add(this.checkStartCrossReference);
      this.Controls.Add(this.checkEndCrossReference);
      this.Controls.Add(this.groupEnd);
      this.Controls.Add(this.groupStart);
      this.Controls.Add(this.labelFinishHint);
      this.Controls.Add(this.checkMultiple);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.buttonHelp);
      this.Controls.Add(this.ButtonCancel);
      this.Controls.Add(this.ButtonOK);
      this.Controls.Add(this.groupLines);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DefineConnectionDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "~MenuItemDrawDefineConnector";
      this.Load += new System.EventHandler(this.DefineConnectionDialog_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericCount)).EndInit();
      this.groupLines.ResumeLayout(false);
      this.groupLines.PerformLayout();
      this.groupStart.ResumeLayout(false);
      this.groupStart.PerformLayout();
      this.groupEnd.ResumeLayout(false);
      this.groupEnd.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    // the names the main window reads these settings by
    public GalriVia.FTObject.SymbolType ConnectionType { get { return connectionType; } }
    public bool Multiple { get { return multiple; } }
    /// <summary>
    /// _f28dd_ returns the showObjectId setting.
    /// </summary>
    public bool _f28dd_ { get { return showObjectId; } }
    public int LineCount { get { return lineCount; } }
    public GalriVia.FTComponent.ComponentGraphics.TriConStyle StartStyle { get { return startStyle; } }
    public GalriVia.FTComponent.ComponentGraphics.TriConStyle EndStyle { get { return endStyle; } }
    public bool StartShowId { get { return startShowId; } }
    public bool StartCrossReference { get { return startCrossReference; } }
    public bool EndShowId { get { return endShowId; } }
    public bool EndCrossReference { get { return endCrossReference; } }
  }
}
