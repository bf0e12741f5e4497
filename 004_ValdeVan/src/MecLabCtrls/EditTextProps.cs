/*
 * Edits how one circuit component's text box looks: its lines, color, font, horizontal and
 * vertical alignment, and frame shape. On load the form finds the component by id, copies its
 * text-box settings into the controls, and closes if the component no longer exists. The font,
 * color and apply handlers repeat that lookup. Apply writes the control state back inside one edit
 * action and asks the circuit to redraw. OK runs Apply, activates the parent form and closes.
 */
using GalriVia;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static GalriVia.FTComponent.ComponentGraphics;
using static GalriVia.SharedResources;
using TextAlignHor = GalriVia.FTComponent.ComponentGraphics.TextAlignHor;
using TextAlignVer = GalriVia.FTComponent.ComponentGraphics.TextAlignVer;

namespace MecLabCtrls
{
    public partial class EditTextProps : Form
    {
        /// <summary>
        /// Holds the font Apply stores, at the size the user chose; the rich text box only mirrors
        /// its name and style.
        /// </summary>
        private FTFontDialog.FontDialog selectedFont = new FTFontDialog.FontDialog();
        private Form dialogParent;
        /// <summary>
        /// No component reference is kept; it is found again through circ and objID on each load
        /// and click, so a removed component makes the form close.
        /// </summary>
        private FTCircuit circ;
        private long objID;
        /// <summary>
        /// Set to true only while the font or color dialog is open.
        /// </summary>
        private bool inMethod = false;

        /// <summary>
        /// f is the form that is activated again when OK closes this one.
        /// </summary>
        public EditTextProps(FTCircuit ref_circ, long id, Form f)
        {
            InitializeComponent();
            GalriVia.SharedResources.TranslateControls(this);
            SharedResources.ReplaceHelpButton(this, buttonHelp, buttonHelp_Click);
            dialogParent = f;
            circ = ref_circ;
            objID = id;
        }

        private void EditTextProps_Load(object sender, EventArgs e)
        {
            // The item order must match the index mapping in Load and Apply: 0 rectangle, 1
            // rounded, 2 stadium, 3 ellipse.
            comboBoxTextFrameType.Items.Clear();
            comboBoxTextFrameType.Items.Add(TransProg("~MenuItemDrawRectangle"));
            comboBoxTextFrameType.Items.Add(TransProg("~RoundedRectangle"));
            comboBoxTextFrameType.Items.Add(TransProg("~StadiumShape"));
            comboBoxTextFrameType.Items.Add(TransProg("~MenuItemDrawEllipse"));

            FTComponent c = circ.FindComponent(objID);
            if (c == null) { Close(); return; }
            colorDialog.Color = c.GraphProps.text_box.color;
            selectedFont.Font = GetFont(null, c.GraphProps.text_box.font_name, c.GraphProps.text_box.height, c.GraphProps.text_box.font_style);
            // The preview always uses size 12, whatever the stored height; the real height lives
            // in selectedFont.
            richTextBoxText.Font = GetFont(null, c.GraphProps.text_box.font_name, 12, c.GraphProps.text_box.font_style);
            TextAlignHor hAlign = c.GraphProps.text_box.align_hor;
            TextAlignVer vAlign = c.GraphProps.text_box.align_ver;
            radioButtonAlignLeft.Checked = hAlign == TextAlignHor.Left;
            radioButtonAlignCenterH.Checked = hAlign == TextAlignHor.Center;
            radioButtonAlignRight.Checked = hAlign == TextAlignHor.Right;
            radioButtonAlignTop.Checked = vAlign == TextAlignVer.Top;
            radioButtonAlignCenterV.Checked = vAlign == TextAlignVer.Center;
            radioButtonAlignBottom.Checked = vAlign == TextAlignVer.Bottom;
            checkBoxFrameText.Checked = c.GraphProps.text_box.frame_style != FTTextBox.TextFrameStyle.None;

            // With frame style None, no index is set and the combo stays at -1, disabled.
            if (c.GraphProps.text_box.frame_style == FTTextBox.TextFrameStyle.Rect) comboBoxTextFrameType.SelectedIndex = 0;
            if (c.GraphProps.text_box.frame_style == FTTextBox.TextFrameStyle.RoundCorners) comboBoxTextFrameType.SelectedIndex = 1;
            if (c.GraphProps.text_box.frame_style == FTTextBox.TextFrameStyle.StadiumShape) comboBoxTextFrameType.SelectedIndex = 2;
            if (c.GraphProps.text_box.frame_style == FTTextBox.TextFrameStyle.Ellipse) comboBoxTextFrameType.SelectedIndex = 3;

            comboBoxTextFrameType.Enabled = checkBoxFrameText.Checked;

            // Text is filled only while the box is empty, and text_out_original is used in
            // preference to text when it is set.
            if ((richTextBoxText.Lines == null) || (richTextBoxText.Lines.Length < 1))
            {
                if(c.GraphProps.text_box.text_out_original != null)
                    richTextBoxText.Lines = c.GraphProps.text_box.text_out_original;
                else
                    richTextBoxText.Lines = c.GraphProps.text_box.text;
            }

            richTextBoxText.Focus();
        }

        private void buttonFont_Click(object sender, EventArgs e)
        {
            if (circ.FindComponent(objID) == null) { Close(); return; }
            inMethod = true;
            try
            {
                if (selectedFont.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the name and style reach the preview; selectedFont keeps the chosen
                    // size for Apply.
                    richTextBoxText.Font = GetFont(null, selectedFont.Font.Name, 12, selectedFont.Font.Style);
                }
            }
            catch { }
            inMethod = false;
        }
        private void buttonColor_Click(object sender, EventArgs e)
        {
            if (circ.FindComponent(objID) == null) { Close(); return; }
            inMethod = true;
            try
            {
                // The result is ignored; colorDialog.Color changes only when the user confirms,
                // and Apply reads it later.
                colorDialog.ShowDialog(this);
            }
            catch { }
            inMethod = false;
        }
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            SharedResources.OpenHelp(this, "dialog-comp-props-tab-text-ml");
        }
        /// <summary>
        /// Cancels the incoming event and opens the same help page as the click handler.
        /// </summary>
        private void buttonHelp_Click(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Apply stores the values before the parent is activated and this form closes.
            ButtonApply_Click(sender, e);
            dialogParent.Activate();
            Close();
        }

        private void ButtonApply_Click(object sender, EventArgs e)
        {
            FTComponent c = circ.FindComponent(objID);
            if (c == null) { Close(); return; }

            try
            {
                // Checkpoints stay disabled and old names stay in use until the edit action ends.
                // If any line throws, the exception is swallowed and the lines after it do not
                // run.
                circ.CheckPointDisable(false);
                circ.SetChangedFlag();
                circ.PasteUseOldNames(true);

                var f = selectedFont.Font;
                bool was_empty = (c.GraphProps.text_box.text != null) ? (c.GraphProps.text_box.text.Length < 1) : true;

                // Tabs become single spaces while the line structure is kept; for example
                // ["a\tb","c"] becomes "a\tb\nc", then "a b\nc", then ["a b","c"].
                c.GraphProps.text_box.text = String.Join("\n",richTextBoxText.Lines).Replace("\t"," ").Split('\n');
                // Clearing this makes the next Load show the edited text instead of an older copy.
                c.GraphProps.text_box.text_out_original = null;
                c.GraphProps.text_box.color = colorDialog.Color;
                c.GraphProps.text_box.font_style = f.Style;
                c.GraphProps.text_box.font_name = f.Name;
                // Stores the size picked in the font dialog, not the preview's 12.
                c.GraphProps.text_box.height = f.Size;
                c.GraphProps.text_box.font_modified = null;


                // If no radio button in a group is checked, the component keeps its previous
                // alignment.
                if (radioButtonAlignLeft.Checked) c.GraphProps.text_box.align_hor = TextAlignHor.Left;
                if (radioButtonAlignCenterH.Checked) c.GraphProps.text_box.align_hor = TextAlignHor.Center;
                if (radioButtonAlignRight.Checked) c.GraphProps.text_box.align_hor = TextAlignHor.Right;
                if (radioButtonAlignTop.Checked) c.GraphProps.text_box.align_ver = TextAlignVer.Top;
                if (radioButtonAlignCenterV.Checked) c.GraphProps.text_box.align_ver = TextAlignVer.Center;
                if (radioButtonAlignBottom.Checked) c.GraphProps.text_box.align_ver = TextAlignVer.Bottom;

                if (checkBoxFrameText.Checked)
                {
                    // Index -1 (no frame style loaded) and index 0 both fall through to Rect.
                    int i = comboBoxTextFrameType.SelectedIndex;
                    if (i == 1) c.GraphProps.text_box.frame_style = FTTextBox.TextFrameStyle.RoundCorners;
                    else if (i == 2) c.GraphProps.text_box.frame_style = FTTextBox.TextFrameStyle.StadiumShape;
                    else if (i == 3) c.GraphProps.text_box.frame_style = FTTextBox.TextFrameStyle.Ellipse;
                    else c.GraphProps.text_box.frame_style = FTTextBox.TextFrameStyle.Rect;
                }
                else c.GraphProps.text_box.frame_style = FTTextBox.TextFrameStyle.None;

                c.GraphProps.GetTextBoxMultiline();

                circ.EditActionEndPoint("~ActionEditProperties", true, false);
                circ.PasteUseOldNamesRestore();
                circ.CheckPointEnable();
                circ.SetRedraw();
            }
            catch { }
        }

        /// <summary>
        /// Keeps the frame-type list usable only while framing is ticked, the same rule Load
        /// applies.
        /// </summary>
        private void checkBoxFrameText_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxTextFrameType.Enabled = checkBoxFrameText.Checked;
        }
    }
}
