/*
 * Lets the user edit one or two overlaid hatchings (colour, line style, thickness, angle, spacing
 * and its unit for each) and shows the result in a preview box. The caller assigns
 * HatchingSettings, whose setter copies the values into the controls and draws the preview. From
 * then on the controls' change events copy values back into that same settings object, check the
 * angle and spacing boxes through UpdateOkButton and redraw. The second set of controls is enabled
 * only while the second-hatching check box is ticked, and OK copies every control once more before
 * the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace FTHatchingControl
{
    // Form für die Einstellungen einer Schraffur
    public class HatchingDialog : System.Windows.Forms.Form
    {
        /// new hatching
        private List<GalriVia.FTHatchingShape> m_Hatching;
        /// Schraffur der 2. Schraffur Linie
        private List<GalriVia.FTHatchingShape> m_Hatching2;

        /// <summary>
        /// eine Klasse um alle Schraffureinstellungen zu kapseln
        /// </summary>
        private GalriVia.HatchingParameters m_HatchingSettings;

        /// container für die Designervariablen
        private System.ComponentModel.IContainer components;

        /// Button OK
        private System.Windows.Forms.Button buttonOK;
        /// Button Cancel
        private System.Windows.Forms.Button buttonCancel;
        /// Label für die Auswahl der Linienfarbe
        private System.Windows.Forms.Label labelLineColor;
        /// Label für den Linientyp
        private System.Windows.Forms.Label labelLineStyle;
        /// Label für die Linienstärke
        private System.Windows.Forms.Label labelLineWidth;
        /// Label für den Schraffurwinkel
        private System.Windows.Forms.Label labelHatchingAngle;
        /// Label für den Linienabstand
        private System.Windows.Forms.Label labelHatchingSpacing;
        /// TextBox für den Schraffurwinkel
        private System.Windows.Forms.TextBox textBoxHatchingAngle;
        /// TextBox für den Linienabstand
        private System.Windows.Forms.TextBox textBoxHatchingSpacing;
        /// ComboBox für die Masseinheit des Linienabstands
        private System.Windows.Forms.ComboBox comboBoxSpacingUnit;
        /// ColorControl für die Linienfarbe
        private LineCtrls.ColorControl colorControl;
        /// LineStyleControl für den Linientyp
        private LineCtrls.LineStyleControl lineStyleControl;
        /// ThicknessControl für die Linienstärke
        private LineCtrls.ThicknessControl thicknessControl;
        /// PictureBox für die Vorschau der Schraffur
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        /// ThicknessControl für die Linienstärke der 2. Schraffur Linie
        private LineCtrls.ThicknessControl thicknessControl2;
        /// ColorControl für die Linienfarbe der 2. Schraffur Linie
        private LineCtrls.ColorControl colorControl2;
        /// ComboBox für die Masseinheit des 2. Schraffurlinee Linienabstands
        private System.Windows.Forms.ComboBox comboBoxSpacingUnit2;
        /// TextBox für den Linienabstand der 2. Schraffur Linie
        private System.Windows.Forms.TextBox textBoxHatchingSpacing2;
        /// TextBox für den Schraffurwinkel der 2. Schraffurlinie
        private System.Windows.Forms.TextBox textBoxHatchingAngle2;
        /// Label für den Linienabstand der 2. Schraffur Linie
        private System.Windows.Forms.Label label1;
        /// Label für den Schraffurwinkel der 2. Schraffurlinie
        private System.Windows.Forms.Label label2;
        /// Label für  die Linienstärke der 2. Schraffur Linie
        private System.Windows.Forms.Label label3;
        /// Label für den Linientyp der 2. Schraffur Linie
        private System.Windows.Forms.Label labelLineStyle2;
        /// Label für die Linienfarbe der 2. Schraffur Linie
        private System.Windows.Forms.Label labelLineColor2;
        /// CheckBox für 2. Schraffur verwenden
        private System.Windows.Forms.CheckBox checkBoxSecondHatching;
        /// GroupBox der 1. Schraffur Linie
        private System.Windows.Forms.GroupBox groupBoxFirstHatching;
        /// GroupBox der 2. Schraffur Linie
        private System.Windows.Forms.GroupBox groupBoxSecondHatching;
        /// LineStyleControl für den Linientyp der 2. Schraffur Linie
        private LineCtrls.LineStyleControl lineStyleControl2;
        /// Button Hilfe
        public System.Windows.Forms.Button buttonHelp;

        /// <summary>
        /// die Einstellungen der Schraffur
        /// </summary>
        public GalriVia.HatchingParameters HatchingSettings
        {
            // Affects only code analysis of the getter and has no effect at run time.
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
            get
            {
                // Returns the object the caller assigned, not a copy; the change handlers write
                // into it while the user edits, so it already holds the edits whichever button
                // closes the dialog.
                return this.m_HatchingSettings;
            }
            set
            {
                // Until this is set, the copy methods below dereference null, and their empty
                // catch blocks swallow the resulting exception.
                this.m_HatchingSettings = value;

                // öffentliche Kontrollelemente mit den Daten aus FTHatchingSettings updaten
                UpdateControlContents();
                // Filling the text boxes can already redraw through their TextChanged handlers;
                // this call draws once more after all values are in place, even when no control
                // value changed.
                DrawPreview();
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public HatchingDialog()
        {
            // Creates the controls, so translation, the help button and the lists below can only
            // be set up after it.
            InitializeComponent();

            // Any exception here is swallowed, and the steps after the failing one are skipped;
            // for example, the unit boxes stay empty if an earlier call throws.
            try
            {
                GalriVia.SharedResources.TranslateControls(this);

                // HelpButtonClicked is handed over as the handler, so this route opens the same
                // help page as the Help button.
                GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(HelpButtonClicked));
                // Each thickness control gets its list here, before UpdateControlContents can
                // assign a thickness to it.
                thicknessControl.ThicknessList = GalriVia.SharedResources.thickness_list();
                thicknessControl2.ThicknessList = GalriVia.SharedResources.thickness_list();
                // Both unit boxes receive the same names in the same order. They are drop-down
                // lists, so these names are the only units a user can pick.
                foreach (string unit in GalriVia.FTConvert.GetUnitLengthList())
                {
                    comboBoxSpacingUnit.Items.Add(unit);
                    comboBoxSpacingUnit2.Items.Add(unit);
                }
            }
            catch (Exception exc)
            {}
        }

        /// <summary>
        /// die Inhalte der Kontrollelemente updaten.
        /// (von FTHatchingSettings in die öffentlichen Kontrollelemente übertragen)
        /// </summary>
        private void UpdateControlContents()
        {
            // The empty catch means a failing assignment stops the copy silently, and the controls
            // after it keep their previous contents.
            try
            {
                // With no settings assigned, the controls keep their designer defaults.
                if (m_HatchingSettings != null)
                {
                    this.colorControl.color = this.m_HatchingSettings.LineColor;
                    this.lineStyleControl.style = this.m_HatchingSettings.LineStyle;
                    this.thicknessControl.thickness = this.m_HatchingSettings.LineThickness;
                    // ToString uses the current culture, so 1.5 may appear as "1,5"; the parsers
                    // accept either because they replace ',' with '.'. Setting Text raises
                    // TextChanged when the text differs, which stores the parsed value back and
                    // redraws.
                    this.textBoxHatchingAngle.Text = this.m_HatchingSettings.Angle.ToString();
                    this.textBoxHatchingSpacing.Text = this.m_HatchingSettings.Spacing.ToString();
                    // The box is a DropDownList, so the stored unit is matched against the names
                    // the constructor added.
                    this.comboBoxSpacingUnit.Text = this.m_HatchingSettings.Unit;

                    this.colorControl2.color = this.m_HatchingSettings.LineColor2;
                    this.lineStyleControl2.style = this.m_HatchingSettings.LineStyle2;
                    this.thicknessControl2.thickness = this.m_HatchingSettings.LineThickness2;
                    this.textBoxHatchingAngle2.Text = this.m_HatchingSettings.Angle2.ToString();
                    this.textBoxHatchingSpacing2.Text = this.m_HatchingSettings.Spacing2.ToString();
                    this.comboBoxSpacingUnit2.Text = this.m_HatchingSettings.Unit2;
                    // Changing Checked raises CheckedChanged, which stores UseSecondHatching back
                    // and redraws.
                    this.checkBoxSecondHatching.Checked = this.m_HatchingSettings.UseSecondHatching;
                    // Called directly as well, because CheckedChanged does not fire when the box
                    // already has the stored state, and the enabled states would otherwise stay
                    // unset.
                    UpdateSecondHatchingControls();
                }
            }
            catch (Exception exc)
            {}
        }

        /// <summary>
        /// Prüft die Eingabe im TextBox für Winkel und Abstände
        /// </summary>
        /// <param name="sender">das Objekt, das den Event ausgelöst hat</param>
        /// <returns>true wenn das TextBox Objekt gültige Zahlen enthält</returns>
        private bool CheckInput(System.Object sender)
        {
            // Precondition: sender must be a TextBox. The cast is outside the try, so any other
            // object throws to the caller.
            System.Windows.Forms.TextBox textbox = (TextBox)sender;
            try
            {
                bool checkBad = false;

                double num;
                // Commas become dots and parsing uses the invariant culture. "1,5" and "1.5" both
                // give 1.5, while "1.234,5" becomes "1.234.5" and fails.
                if (!double.TryParse(textbox.Text.Replace(",", "."), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out num))
                {
                    checkBad = true;
                }
                else
                {
                    //Schraffurabstände
                    if (sender == textBoxHatchingSpacing && HatchingSettings.SpacingInPixels < 4.0)
                    {
                        // The size test reads the pixel spacing from the settings, not num. It is
                        // therefore current only after UpdateHatchingSpacing or a unit change has
                        // stored the value; anything below 4 pixels is invalid.
                        checkBad = true;
                    }
                    // Same rule for the second spacing against Spacing2InPixels.
                    if (sender == textBoxHatchingSpacing2 && HatchingSettings.Spacing2InPixels < 4.0)
                    {
                        checkBad = true;
                    }

                    //Winkelbereich Winkel 1 & Winkel 2
                    if (sender == textBoxHatchingAngle || sender == textBoxHatchingAngle2)
                    {
                        // Inclusive bounds: 3600 and -3600 pass, 3600.5 fails. The angle is not
                        // reduced into one turn here.
                        if (num > 3600 || num < -3600)
                        {
                            checkBad = true;
                        }
                    }
                }

                if (checkBad == true)
                {
                    // Red text is the only mark on the box itself; the false result keeps OK
                    // disabled through UpdateOkButton.
                    textbox.ForeColor = System.Drawing.Color.Red;
                    return false;
                }
                else
                {
                    // Restores the normal colour, so a box corrected after an error no longer
                    // shows red.
                    textbox.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
                    return true;
                }
            }
            catch
            {
                // Reached, for example, when HatchingSettings is still null during the spacing
                // test; the box then counts as invalid.
                textbox.ForeColor = System.Drawing.Color.Red;
                return false;
            }
        }

        /// <summary>
        /// Aktiviert den OK Button, sobald die Linienabstände und die Winkel beider Schraffuren gültige Inhalte haben.
        /// </summary>
        private void UpdateOkButton()
        {
            // && short-circuits, so if the first angle is invalid the second box is not checked
            // and keeps the colour from its last check.
            bool c = CheckInput(textBoxHatchingAngle) && CheckInput(textBoxHatchingAngle2);//Winkel: Winkel 1 & Winkel 2
            // Same short-circuit for the spacings: an invalid first spacing leaves the second
            // box's colour unchanged.
            bool b = CheckInput(textBoxHatchingSpacing) && CheckInput(textBoxHatchingSpacing2);//Schraffurabstände: Abstand 1 & Abstand 2
            // The second hatching's boxes count even while its check box is off and they are
            // disabled, so invalid second values keep OK disabled.
            if (c && b)
            {
                buttonOK.Enabled = true;
            }
            else
            {
                buttonOK.Enabled = false;
            }
        }

        /// <summary>
        /// die private Variable HatchingSettings.LineColor updaten
        /// </summary>
        /// <param name="sender">das Objekt, das den Event ausgelöst hat</param>
        /// <param name="e">enthält die Parameter des Event</param>
        private void LineColor_ValueChanged(object sender, System.EventArgs e)
        {
            // Both colour controls share this handler, and both colours are copied whichever
            // control raised it.
            UpdateLineColor();
            DrawPreview();
        }

        /// <summary>
        /// die private Variable HatchingSettings.LineStyle updaten
        /// </summary>
        /// <param name="sender">das Objekt, das den Event ausgelöst hat</param>
        /// <param name="e">enthält die Parameter des Event</param>
        private void LineStyle_ValueChanged(object sender, System.EventArgs e)
        {
            // Also wired to lineStyleControl2's Load event, so both styles are copied and the
            // preview drawn once when that control loads.
            UpdateLineStyle();
            DrawPreview();
        }

        /// <summary>
        /// Updatet die private Variable HatchingSettings.LineThickness
        /// </summary>
        /// <param name="sender">das Objekt, das den Event ausgelöst hat</param>
        /// <param name="e">enthält die Parameter des Event</param>
        private void LineThickness_ValueChanged(object sender, System.EventArgs e)
        {
            // Shared by both thickness controls; both thicknesses are copied each time.
            UpdateLineThickness();
            DrawPreview();
        }

        /// <summary>
        /// Updatet die private Variable HatchingSettings.Angle
        /// </summary>
        /// <param name="sender">das Objekt, das den Event ausgelöst hat</param>
        /// <param name="e">enthält die Parameter des Event</param>
        private void HatchingAngle_TextChanged(object sender, System.EventArgs e)
        {
            // Both angle boxes share this handler; UpdateHatchingAngle tells them apart by
            // reference.
            if (sender is TextBox)
            {
                UpdateHatchingAngle((TextBox)sender);
            }
            // Redraws even when the text did not parse, then using the fallback angle stored by
            // UpdateHatchingAngle.
            DrawPreview();
        }

        /// <summary>
        /// Updatet die private Variable HatchingSettings.Spacing
        /// </summary>
        /// <param name="sender">das Objekt, das den Event ausgelöst hat</param>
        /// <param name="e">enthält die Parameter des Event</param>
        private void HatchingSpacing_TextChanged(object sender, System.EventArgs e)
        {
            if (sender is TextBox)
            {
                // Both spacing boxes share this handler; UpdateHatchingSpacing tells them apart by
                // reference.
                UpdateHatchingSpacing((System.Windows.Forms.TextBox)sender);
            }
            // With unparsable text the preview uses the fallback spacing 5.
            DrawPreview();
        }

        /// <summary>
        /// Updatet die private Variable HatchingSettings.Unit
        /// </summary>
        /// <param name="sender">das Objekt, das den Event ausgelöst hat</param>
        /// <param name="e">enthält die Parameter des Event</param>
        private void SpacingUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The unit update also reruns the input checks, since CheckInput reads SpacingInPixels
            // from the settings.
            UpdateHatchingSpacingUnit();
            DrawPreview();
        }

        /// <summary>
        /// Updatet die private Variable HatchingSettings.Unit2
        /// </summary>
        /// <param name="sender">das Objekt, das den Event ausgelöst hat</param>
        /// <param name="e">enthält die Parameter des Event</param>
        private void SpacingUnit2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same as above for the second hatching's unit.
            UpdateHatchingSpacingUnit2();
            DrawPreview();
        }

        /// <summary>
        /// die Parameter der Schraffur aus den Kontrollelementen updaten
        /// </summary>
        /// <param name="sender">das Objekt, das den Event ausgelöst hat</param>
        /// <param name="e">enthält die Parameter des Event</param>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult is OK, so the dialog closes after this. Copying every
            // control once more makes the settings match the controls even where no change event
            // fired; any exception ends the copy silently.
            try
            {
                UpdateLineColor();
                UpdateLineStyle();
                UpdateLineThickness();
                // Each angle and spacing update also calls UpdateOkButton, so the check runs
                // several times here.
                UpdateHatchingAngle(textBoxHatchingAngle);//Update angle 1
                UpdateHatchingAngle(textBoxHatchingAngle2);//Update angle 2
                UpdateHatchingSpacing(textBoxHatchingSpacing);//Update spacing 1
                UpdateHatchingSpacing(textBoxHatchingSpacing2);//Update spacing 2
                UpdateHatchingSpacingUnit();
                UpdateHatchingSpacingUnit2();
            }
            catch (Exception exc)
            {}
        }

        /// <summary>
        /// die Linienfarbe der Schraffur updaten (öffentliche Kontrollelemente in FTHatchingSettings übertragen)
        /// </summary>
        private void UpdateLineColor()
        {
            // With null settings the NullReferenceException is swallowed and nothing is stored.
            try
            {
                this.HatchingSettings.LineColor = this.colorControl.color;
                this.HatchingSettings.LineColor2 = this.colorControl2.color;
            }
            catch (Exception exc)
            {}
        }

        /// <summary>
        /// Den LineStyle der Schraffur updaten (öffentliche Kontrollelemente in FTHatchingSettings übertragen)
        /// </summary>
        private void UpdateLineStyle()
        {
            try
            {
                // Both styles are copied together, as with the colours.
                this.HatchingSettings.LineStyle = this.lineStyleControl.style;
                this.HatchingSettings.LineStyle2 = this.lineStyleControl2.style;
            }
            catch (Exception exc)
            {}
        }

        /// <summary>
        /// die Linienstärke der Schraffur updaten (öffentliche Kontrollelemente in FTHatchingSettings übertragen)
        /// </summary>
        private void UpdateLineThickness()
        {
            try
            {
                // Both thicknesses are copied together, as with the colours.
                this.HatchingSettings.LineThickness = this.thicknessControl.thickness;
                this.HatchingSettings.LineThickness2 = this.thicknessControl2.thickness;
            }
            catch (Exception exc)
            {}
        }

        /// <summary>
        /// den Schraffurwinkel updaten
        /// </summary>
        private void UpdateHatchingAngle(TextBox angle)
        {
            try
            {
                // Same parsing as CheckInput, so text accepted there stores the same number here.
                if (double.TryParse(angle.Text.Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double hatchingAngle))
                {
                    // Any box other than textBoxHatchingAngle is stored as the second angle.
                    if (angle == textBoxHatchingAngle)
                    {
                        this.HatchingSettings.Angle = hatchingAngle;
                    }
                    else
                    {
                        this.HatchingSettings.Angle2 = hatchingAngle;
                    }
                }
                else
                {
                    if (angle == textBoxHatchingAngle)
                    {
                        // Fallback for unparsable text such as an empty box: the stored angle
                        // becomes 45, while the text stays as typed and CheckInput marks it red.
                        this.HatchingSettings.Angle = 45;
                    }
                    else
                    {
                        this.HatchingSettings.Angle2 = 45;
                    }
                }
            }
            catch (Exception exc)
            {}
            // Outside the try, so the OK state is refreshed even when storing failed.
            UpdateOkButton();
        }

        /// <summary>
        /// den Schraffur Linienabstand updaten
        /// </summary>
        private void UpdateHatchingSpacing(TextBox spacing)
        {
            try
            {
                // Parsed the same way as in CheckInput.
                if (double.TryParse(spacing.Text.Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double hatchingSpacing))
                {
                    // Any box other than textBoxHatchingSpacing is stored as the second spacing.
                    if (spacing == textBoxHatchingSpacing)
                    {
                        this.HatchingSettings.Spacing = hatchingSpacing;
                    }
                    else
                    {
                        this.HatchingSettings.Spacing2 = hatchingSpacing;
                    }
                }
                else
                {
                    if (spacing == textBoxHatchingSpacing)
                    {
                        // Fallback for unparsable text: the stored spacing becomes 5, while the
                        // text stays as typed and is marked red.
                        this.HatchingSettings.Spacing = 5;
                    }
                    else
                    {
                        this.HatchingSettings.Spacing2 = 5;
                    }
                }
            }
            catch (Exception exc)
            {}
            // Runs after storing, so CheckInput's pixel test sees the new spacing rather than the
            // previous one.
            UpdateOkButton();
        }

        /// <summary>
        /// die Masseinheit für den Schraffurabstand updaten
        /// </summary>
        private void UpdateHatchingSpacingUnit()
        {
            try
            {
                // Stores the selected unit name; the spacing number itself is left unchanged.
                this.HatchingSettings.Unit = this.comboBoxSpacingUnit.Text;
            }
            catch (Exception exc)
            {}
            // Reruns the checks, which read SpacingInPixels after the new unit has been stored.
            UpdateOkButton();
        }

        /// <summary>
        /// die Masseinheit für den Schraffurabstand der 2. Schraffurlinie updaten
        /// </summary>
        private void UpdateHatchingSpacingUnit2()
        {
            try
            {
                // Stores the second hatching's unit independently of the first.
                this.HatchingSettings.Unit2 = this.comboBoxSpacingUnit2.Text;
            }
            catch (Exception exc)
            {}
            UpdateOkButton();
        }

        /// <summary>
        /// Die Schraffur mit den aktuellen Einstellungen in der PictureBox zeichnen.
        /// </summary>
        void DrawPreview()
        {
            //die Schraffur neu erstellen
            m_Hatching = HatchingControl.CalculatePreviewHatching(this.HatchingSettings, this.pictureBoxPreview.Size, false);
            // Both calls get the same settings and size; only the last argument differs, and its
            // result is kept in m_Hatching2, the field for the second hatching line.
            m_Hatching2 = HatchingControl.CalculatePreviewHatching(this.HatchingSettings, this.pictureBoxPreview.Size, true);

            // die Linien in der PictureBox zeichnen
            if (m_Hatching != null)
            {
                // Draws only when the first result exists, passing the second as it is. Otherwise
                // the picture box is not touched and keeps its last drawing.
                HatchingControl.DrawHatching(this.pictureBoxPreview, this.HatchingSettings, m_Hatching, m_Hatching2);
            }
        }

        /// <summary>
        /// die Sichtbarkeit für die 2. Schraffur Kontrollelemente setzen und die Verwendung der 2. Schraffur updaten
        /// </summary>
        /// <param name="sender">das Objekt, das den Event ausgelöst hat</param>
        /// <param name="e">enthält die Parameter des Event</param>
        private void SecondHatching_CheckedChanged(object sender, System.EventArgs e)
        {
            // Sets the enabled states first, then stores the flag and redraws so the preview
            // follows the check box at once.
            UpdateSecondHatchingControls();
            this.HatchingSettings.UseSecondHatching = this.checkBoxSecondHatching.Checked;

            //änderungen gleich anzeigen
            DrawPreview();
        }

        /// <summary>
        /// die Sichtbarkeit der Kontrollelemente für die 2. Schraffurlinie updaten.
        /// </summary>
        void UpdateSecondHatchingControls()
        {
            // The group box contains only lineStyleControl2; the other second-hatching controls
            // sit directly on the form, so each one is switched below.
            this.groupBoxSecondHatching.Enabled = checkBoxSecondHatching.Checked;
            // The chained assignment gives all five labels of the second hatching the check box
            // state.
            this.label1.Enabled = this.label2.Enabled = this.label3.Enabled = this.labelLineStyle2.Enabled = this.labelLineColor2.Enabled = checkBoxSecondHatching.Checked;
            this.colorControl2.Enabled = this.thicknessControl2.Enabled = this.lineStyleControl2.Enabled = checkBoxSecondHatching.Checked;
            this.textBoxHatchingAngle2.Enabled = this.textBoxHatchingSpacing2.Enabled = this.comboBoxSpacingUnit2.Enabled = checkBoxSecondHatching.Checked;
        }

        /// <summary>
        /// Die Hilfe aufrufen
        /// </summary>
        /// <param name="sender">das Objekt, das den Event ausgelöst hat</param>
        /// <param name="e">enthält die Parameter des Event</param>
        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            // Opens the help topic "dlg-hatching" through the shared resources.
            GalriVia.SharedResources.OpenHelp(this, "dlg-hatching");
        }

        /// <summary>
        /// Abgefangen von der Hilfe im HelpProvider
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HelpButtonClicked(object sender, CancelEventArgs e)
        {
            //äußern, dass der Event behandelt wurde
            e.Cancel = true;

            // Forwards to the Help button handler with empty event data, so both routes behave the
            // same.
            buttonHelp_Click(sender, new System.EventArgs());
        }

        /// <summary>
        /// die verwendeten Ressourcen freigeben
        /// </summary>
        /// <param name="disposing">true wenn managed Resources dispose werden sollen; ansonsten false</param>
        protected override void Dispose(bool disposing)
        {
            // Only a call through Dispose(), not a finalizer, releases the managed components.
            if (disposing)
            {
                // The null check covers a form that never created a component container.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class then releases the form and its child controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// die Gestaltung des Formulars
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelLineColor = new System.Windows.Forms.Label();
            this.labelLineStyle = new System.Windows.Forms.Label();
            this.labelLineWidth = new System.Windows.Forms.Label();
            this.labelHatchingAngle = new System.Windows.Forms.Label();
            this.labelHatchingSpacing = new System.Windows.Forms.Label();
            this.textBoxHatchingAngle = new System.Windows.Forms.TextBox();
            this.textBoxHatchingSpacing = new System.Windows.Forms.TextBox();
            this.comboBoxSpacingUnit = new System.Windows.Forms.ComboBox();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.comboBoxSpacingUnit2 = new System.Windows.Forms.ComboBox();
            this.textBoxHatchingSpacing2 = new System.Windows.Forms.TextBox();
            this.textBoxHatchingAngle2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelLineStyle2 = new System.Windows.Forms.Label();
            this.labelLineColor2 = new System.Windows.Forms.Label();
            this.checkBoxSecondHatching = new System.Windows.Forms.CheckBox();
            this.groupBoxFirstHatching = new System.Windows.Forms.GroupBox();
            this.lineStyleControl = new LineCtrls.LineStyleControl();
            this.groupBoxSecondHatching = new System.Windows.Forms.GroupBox();
            this.lineStyleControl2 = new LineCtrls.LineStyleControl();
            this.thicknessControl2 = new LineCtrls.ThicknessControl();
            this.colorControl2 = new LineCtrls.ColorControl();
            this.thicknessControl = new LineCtrls.ThicknessControl();
            this.colorControl = new LineCtrls.ColorControl();
            this.buttonHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.groupBoxFirstHatching.SuspendLayout();
            this.groupBoxSecondHatching.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(362, 310);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(2);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(441, 310);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelLineColor
            // 
            this.labelLineColor.AutoSize = true;
            this.labelLineColor.Location = new System.Drawing.Point(18, 45);
            this.labelLineColor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLineColor.Name = "labelLineColor";
            this.labelLineColor.Size = new System.Drawing.Size(84, 13);
            this.labelLineColor.TabIndex = 0;
            this.labelLineColor.Text = "~LabelLineColor";
            // 
            // labelLineStyle
            // 
            this.labelLineStyle.AutoSize = true;
            this.labelLineStyle.Location = new System.Drawing.Point(18, 76);
            this.labelLineStyle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLineStyle.Name = "labelLineStyle";
            this.labelLineStyle.Size = new System.Drawing.Size(83, 13);
            this.labelLineStyle.TabIndex = 2;
            this.labelLineStyle.Text = "~LabelLineStyle";
            // 
            // labelLineWidth
            // 
            this.labelLineWidth.AutoSize = true;
            this.labelLineWidth.Location = new System.Drawing.Point(18, 105);
            this.labelLineWidth.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLineWidth.Name = "labelLineWidth";
            this.labelLineWidth.Size = new System.Drawing.Size(88, 13);
            this.labelLineWidth.TabIndex = 3;
            this.labelLineWidth.Text = "~LabelLineWidth";
            // 
            // labelHatchingAngle
            // 
            this.labelHatchingAngle.AutoSize = true;
            this.labelHatchingAngle.Location = new System.Drawing.Point(18, 134);
            this.labelHatchingAngle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelHatchingAngle.Name = "labelHatchingAngle";
            this.labelHatchingAngle.Size = new System.Drawing.Size(110, 13);
            this.labelHatchingAngle.TabIndex = 5;
            this.labelHatchingAngle.Text = "~LabelHatchingAngle";
            // 
            // labelHatchingSpacing
            // 
            this.labelHatchingSpacing.AutoSize = true;
            this.labelHatchingSpacing.Location = new System.Drawing.Point(18, 165);
            this.labelHatchingSpacing.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelHatchingSpacing.Name = "labelHatchingSpacing";
            this.labelHatchingSpacing.Size = new System.Drawing.Size(122, 13);
            this.labelHatchingSpacing.TabIndex = 7;
            this.labelHatchingSpacing.Text = "~LabelHatchingSpacing";
            // 
            // textBoxHatchingAngle
            // 
            this.textBoxHatchingAngle.Location = new System.Drawing.Point(145, 132);
            this.textBoxHatchingAngle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxHatchingAngle.Name = "textBoxHatchingAngle";
            this.textBoxHatchingAngle.Size = new System.Drawing.Size(52, 20);
            this.textBoxHatchingAngle.TabIndex = 6;
            this.textBoxHatchingAngle.TextChanged += new System.EventHandler(this.HatchingAngle_TextChanged);
            // 
            // textBoxHatchingSpacing
            // 
            this.textBoxHatchingSpacing.Location = new System.Drawing.Point(145, 163);
            this.textBoxHatchingSpacing.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxHatchingSpacing.Name = "textBoxHatchingSpacing";
            this.textBoxHatchingSpacing.Size = new System.Drawing.Size(76, 20);
            this.textBoxHatchingSpacing.TabIndex = 8;
            this.textBoxHatchingSpacing.TextChanged += new System.EventHandler(this.HatchingSpacing_TextChanged);
            // 
            // comboBoxSpacingUnit
            // 
            this.comboBoxSpacingUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpacingUnit.FormattingEnabled = true;
            this.comboBoxSpacingUnit.Location = new System.Drawing.Point(225, 163);
            this.comboBoxSpacingUnit.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxSpacingUnit.Name = "comboBoxSpacingUnit";
            this.comboBoxSpacingUnit.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSpacingUnit.TabIndex = 9;
            this.comboBoxSpacingUnit.SelectedIndexChanged += new System.EventHandler(this.SpacingUnit_SelectedIndexChanged);
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxPreview.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxPreview.Location = new System.Drawing.Point(12, 196);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(584, 109);
            this.pictureBoxPreview.TabIndex = 18;
            this.pictureBoxPreview.TabStop = false;
            // 
            // comboBoxSpacingUnit2
            // 
            this.comboBoxSpacingUnit2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpacingUnit2.FormattingEnabled = true;
            this.comboBoxSpacingUnit2.Location = new System.Drawing.Point(527, 163);
            this.comboBoxSpacingUnit2.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxSpacingUnit2.Name = "comboBoxSpacingUnit2";
            this.comboBoxSpacingUnit2.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSpacingUnit2.TabIndex = 19;
            this.comboBoxSpacingUnit2.SelectedIndexChanged += new System.EventHandler(this.SpacingUnit2_SelectedIndexChanged);
            // 
            // textBoxHatchingSpacing2
            // 
            this.textBoxHatchingSpacing2.Location = new System.Drawing.Point(447, 163);
            this.textBoxHatchingSpacing2.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxHatchingSpacing2.Name = "textBoxHatchingSpacing2";
            this.textBoxHatchingSpacing2.Size = new System.Drawing.Size(76, 20);
            this.textBoxHatchingSpacing2.TabIndex = 18;
            this.textBoxHatchingSpacing2.TextChanged += new System.EventHandler(this.HatchingSpacing_TextChanged);
            // 
            // textBoxHatchingAngle2
            // 
            this.textBoxHatchingAngle2.Location = new System.Drawing.Point(447, 132);
            this.textBoxHatchingAngle2.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxHatchingAngle2.Name = "textBoxHatchingAngle2";
            this.textBoxHatchingAngle2.Size = new System.Drawing.Size(52, 20);
            this.textBoxHatchingAngle2.TabIndex = 16;
            this.textBoxHatchingAngle2.TextChanged += new System.EventHandler(this.HatchingAngle_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(320, 165);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "~LabelHatchingSpacing";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(320, 134);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "~LabelHatchingAngle";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(320, 105);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "~LabelLineWidth";
            // 
            // labelLineStyle2
            // 
            this.labelLineStyle2.AutoSize = true;
            this.labelLineStyle2.Location = new System.Drawing.Point(320, 76);
            this.labelLineStyle2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLineStyle2.Name = "labelLineStyle2";
            this.labelLineStyle2.Size = new System.Drawing.Size(83, 13);
            this.labelLineStyle2.TabIndex = 12;
            this.labelLineStyle2.Text = "~LabelLineStyle";
            // 
            // labelLineColor2
            // 
            this.labelLineColor2.AutoSize = true;
            this.labelLineColor2.Location = new System.Drawing.Point(320, 45);
            this.labelLineColor2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLineColor2.Name = "labelLineColor2";
            this.labelLineColor2.Size = new System.Drawing.Size(84, 13);
            this.labelLineColor2.TabIndex = 10;
            this.labelLineColor2.Text = "~LabelLineColor";
            // 
            // checkBoxSecondHatching
            // 
            this.checkBoxSecondHatching.AutoSize = true;
            this.checkBoxSecondHatching.Location = new System.Drawing.Point(323, 12);
            this.checkBoxSecondHatching.Name = "checkBoxSecondHatching";
            this.checkBoxSecondHatching.Size = new System.Drawing.Size(178, 17);
            this.checkBoxSecondHatching.TabIndex = 5;
            this.checkBoxSecondHatching.Text = "~OptionSecondHatchingPattern";
            this.checkBoxSecondHatching.UseVisualStyleBackColor = true;
            this.checkBoxSecondHatching.CheckedChanged += new System.EventHandler(this.SecondHatching_CheckedChanged);
            // 
            // groupBoxFirstHatching
            // 
            this.groupBoxFirstHatching.Controls.Add(this.lineStyleControl);
            this.groupBoxFirstHatching.Location = new System.Drawing.Point(12, 12);
            this.groupBoxFirstHatching.Name = "groupBoxFirstHatching";
            this.groupBoxFirstHatching.Size = new System.Drawing.Size(284, 178);
            this.groupBoxFirstHatching.TabIndex = 3;
            this.groupBoxFirstHatching.TabStop = false;
            this.groupBoxFirstHatching.Text = "~OptionFirstHatchingPattern";
            // 
            // lineStyleControl
            // 
            this.lineStyleControl.Location = new System.Drawing.Point(133, 60);
            this.lineStyleControl.Name = "lineStyleControl";
            this.lineStyleControl.Size = new System.Drawing.Size(128, 21);
            this.lineStyleControl.style = GalriVia.LineStyle.STY_STDLINE;
            this.lineStyleControl.TabIndex = 0;
            this.lineStyleControl.ValueChanged += new System.EventHandler(this.LineStyle_ValueChanged);
            // 
            // groupBoxSecondHatching
            // 
            this.groupBoxSecondHatching.Controls.Add(this.lineStyleControl2);
            this.groupBoxSecondHatching.Location = new System.Drawing.Point(311, 12);
            this.groupBoxSecondHatching.Name = "groupBoxSecondHatching";
            this.groupBoxSecondHatching.Size = new System.Drawing.Size(284, 178);
            this.groupBoxSecondHatching.TabIndex = 4;
            this.groupBoxSecondHatching.TabStop = false;
            // 
            // lineStyleControl2
            // 
            this.lineStyleControl2.Location = new System.Drawing.Point(136, 60);
            this.lineStyleControl2.Name = "lineStyleControl2";
            this.lineStyleControl2.Size = new System.Drawing.Size(128, 21);
            this.lineStyleControl2.style = GalriVia.LineStyle.STY_STDLINE;
            this.lineStyleControl2.TabIndex = 0;
            this.lineStyleControl2.ValueChanged += new System.EventHandler(this.LineStyle_ValueChanged);
            this.lineStyleControl2.Load += new System.EventHandler(this.LineStyle_ValueChanged);
            // 
            // thicknessControl2
            // 
            this.thicknessControl2.Location = new System.Drawing.Point(447, 101);
            this.thicknessControl2.Name = "thicknessControl2";
            this.thicknessControl2.Size = new System.Drawing.Size(128, 21);
            this.thicknessControl2.TabIndex = 14;
            this.thicknessControl2.thickness = 0D;
            this.thicknessControl2.ValueChanged += new System.EventHandler(this.LineThickness_ValueChanged);
            // 
            // colorControl2
            // 
            this.colorControl2.color = System.Drawing.Color.Black;
            this.colorControl2.Location = new System.Drawing.Point(447, 41);
            this.colorControl2.Name = "colorControl2";
            this.colorControl2.Size = new System.Drawing.Size(128, 21);
            this.colorControl2.TabIndex = 11;
            this.colorControl2.ValueChanged += new System.EventHandler(this.LineColor_ValueChanged);
            // 
            // thicknessControl
            // 
            this.thicknessControl.Location = new System.Drawing.Point(145, 101);
            this.thicknessControl.Name = "thicknessControl";
            this.thicknessControl.Size = new System.Drawing.Size(128, 21);
            this.thicknessControl.TabIndex = 4;
            this.thicknessControl.thickness = 0D;
            this.thicknessControl.ValueChanged += new System.EventHandler(this.LineThickness_ValueChanged);
            // 
            // colorControl
            // 
            this.colorControl.color = System.Drawing.Color.Black;
            this.colorControl.Location = new System.Drawing.Point(145, 41);
            this.colorControl.Name = "colorControl";
            this.colorControl.Size = new System.Drawing.Size(128, 21);
            this.colorControl.TabIndex = 1;
            this.colorControl.ValueChanged += new System.EventHandler(this.LineColor_ValueChanged);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(521, 310);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // HatchingDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(608, 344);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.checkBoxSecondHatching);
            this.Controls.Add(this.thicknessControl2);
            this.Controls.Add(this.colorControl2);
            this.Controls.Add(this.comboBoxSpacingUnit2);
            this.Controls.Add(this.textBoxHatchingSpacing2);
            this.Controls.Add(this.textBoxHatchingAngle2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelLineStyle2);
            this.Controls.Add(this.labelLineColor2);
            this.Controls.Add(this.pictureBoxPreview);
            this.Controls.Add(this.thicknessControl);
            this.Controls.Add(this.colorControl);
            this.Controls.Add(this.comboBoxSpacingUnit);
            this.Controls.Add(this.textBoxHatchingSpacing);
            this.Controls.Add(this.textBoxHatchingAngle);
            this.Controls.Add(this.labelHatchingSpacing);
            this.Controls.Add(this.labelHatchingAngle);
            this.Controls.Add(this.labelLineWidth);
            this.Controls.Add(this.labelLineStyle);
            this.Controls.Add(this.labelLineColor);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxFirstHatching);
            this.Controls.Add(this.groupBoxSecondHatching);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HatchingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "~TitleHatching";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.groupBoxFirstHatching.ResumeLayout(false);
            this.groupBoxSecondHatching.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
