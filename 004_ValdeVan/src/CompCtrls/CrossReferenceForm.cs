/*
 * Edits one cross-reference element of a circuit drawing: a group whose members are a "Reference"
 * text and a "Target" text, or a single text box that acts as the target. The constructor stores
 * the circuit, the project, the host callbacks and the component id. SetupDialog copies the model
 * into the controls, and ButtonApply_Click writes them back between PrepareUndo and
 * PushActionState, then reloads the dialog. The identifier box works in one of two modes, picked
 * by checkBoxIsLink: it is matched against other elements' cross_reference_uri, or it is resolved
 * as a link target through GetComponentLinks. OpenLinkButtonEnabled turns either mode into the
 * preview label and the Locate button state. Most handlers look the component up again by id and
 * close the form when it is gone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using GalriVia;

namespace CompCtrls
{
    public partial class CrossReferenceForm : Form
    {
        /// <summary>
        /// en-US number format with user overrides turned off (the false argument), so it does not
        /// follow the machine's regional settings.
        /// </summary>
        public static NumberFormatInfo number_format = new CultureInfo("en-US", false).NumberFormat;

        private bool error;
        /// <summary>
        /// Set to the reference text last loaded by SetupDialog.
        /// </summary>
        private string _oldTextStr = "";
        private string _oldRefStr = "";
        /// <summary>
        /// Id of the previously chosen link target, with -1 meaning none. SetupDialog loads it from
        /// a single how_many_chars entry, and the browse dialog replaces it with its idReference.
        /// Apply writes it back only when it is greater than zero.
        /// </summary>
        private long _iOldTextComponID = -1;
        /// <summary>
        /// True while SetupDialog fills the controls or a modal picker is open. It stops
        /// ReferenceTextBox_TextChanged from unticking the link box, and it stops FormActivated
        /// from reloading the dialog when the picker closes, which would otherwise overwrite
        /// unapplied edits.
        /// </summary>
        private bool internal_sync_active = false;
        /// <summary>
        /// Font picker for the target text component (txt_cp); areaFontDialog below serves the
        /// reference component (ref_cp). The designer's fontDialog1 and fontDialog2 are not used
        /// for this.
        /// </summary>
        private FTFontDialog.FontDialog textFontDialog = new FTFontDialog.FontDialog();
        private FTFontDialog.FontDialog areaFontDialog = new FTFontDialog.FontDialog();
        /// <summary>
        /// Id of the edited component. Handlers resolve it through circ.FindComponent each time
        /// because the component can be deleted while the dialog stays open.
        /// </summary>
        private long parent_id;
        private Form parent_wnd;

        private GalriVia.FTCircuit circ;
        private GalriVia.FTProject prj;
        /// <summary>
        /// Host callback called with this form on FormClosed.
        /// </summary>
        private RemoveObjectPropsFormsDelegate remove_parent;
        private InvalidateAllViewsDelegate InvalidateAllViews;
        /// <summary>
        /// Host callbacks: one returns the circuit's cross-reference elements, the other navigates
        /// to a given component.
        /// </summary>
        private GetCrossReferenceCompsDelegate get_cross_reference_comps;
        private GotoCrossReferenceCompDelegate goto_cross_reference_comp;

        /// <summary>
        /// Alignment flags recorded by SetupDialog; "Area" flags mirror the reference component and
        /// "Text" flags mirror the target component.
        /// </summary>
        private bool radioAreaTextHorzLeft;
        private bool radioAreaTextHorzCenter;
        private bool radioAreaTextHorzRight;
        private bool radioAreaTextVertTop;
        private bool radioAreaTextVertCenter;
        private bool radioAreaTextVertBottom;
        private bool radioTextHorzLeft;
        private bool radioTextHorzCenter;
        private bool radioTextHorzRight;
        private bool radioTextVertTop;
        private bool radioTextVertCenter;
        private bool radioTextVertBottom;
        /// <summary>
        /// Combo index of the layer shown after setup, which is the layer number minus one.
        /// </summary>
        private int origLayer = -1;
        private bool myCheckBoxDisplayRefText;

        public long idComponent
        {
            get
            {
                return parent_id;
            }
        }

        private bool isLinkToCircuit
        {
            get
            {
                // True when the link box is unticked. The identifier text is then matched against
                // other cross-reference elements' cross_reference_uri. When the box is ticked, the text
                // names a link target instead.
                return !checkBoxIsLink.Checked;
            }
        }

        /// <summary>
        /// Controls must exist before they are translated and before the help button is replaced,
        /// so InitializeComponent runs first. The host's delegates are stored so the form can
        /// redraw views, list cross-reference elements, navigate and unregister itself.
        /// </summary>
        public CrossReferenceForm(GalriVia.FTCircuit ref_circ, GalriVia.FTProject project, long id, Form parent_wnd, InvalidateAllViewsDelegate iav, GetCrossReferenceCompsDelegate gecr, GotoCrossReferenceCompDelegate gocr, RemoveObjectPropsFormsDelegate rop)
        {
            InitializeComponent();
            GalriVia.SharedResources.TranslateControls(this);
            GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(OnTranslateHelpRequest));

            this.parent_wnd = parent_wnd;
            circ = ref_circ;
            prj = project;
            InvalidateAllViews = iav;
            get_cross_reference_comps = gecr;
            goto_cross_reference_comp = gocr;
            remove_parent = rop;

            parent_id = id;
            GalriVia.FTComponent cp = circ.FindComponent(parent_id);
            // The id no longer resolves, so the form closes and the layout work below is skipped.
            if (cp == null)
            {
                Close();
                return;
            }

            // With the designer values the link box sits at Y 75 with height 17, so newH is 92.
            // groupBox1 shrinks from 199 to 92 (dH 107), and the form loses the same 107 pixels.
            if (cp.type == GalriVia.FTObject.ObjectType.Text)
            {
                // Text components have no separate text line; move the controls up and shrink the dialog ...
                System.Drawing.Point pt = this.checkBoxIsLink.Location;
                int newH = pt.Y + this.checkBoxIsLink.Height;

                // labelReferenceLabel's old position is read here before it is moved two lines
                // below. Each control takes the slot of the one above it, so the ordering matters.
                checkBoxIsLink.Location = labelReferenceLabel.Location;
                ButtonBrowse.Location = new System.Drawing.Point(ButtonBrowse.Location.X, _textBoxIdentifierText.Location.Y);
                labelReferenceLabel.Location = labelText.Location;
                _textBoxIdentifierText.Location = _textBoxText.Location;

                int dH = groupBox1.Height - newH;
                groupBox1.Height = newH;

                Height = Height - dH;
            }
        }

        /// <summary>
        /// Fills the layer list with entries 1 to 255, so list index = layer - 1. It creates any
        /// missing DrawingLayer in the circuit while doing so, which means this modifies the model.
        /// </summary>
        private void PopulateLayerList(GalriVia.FTComponent c)
        {
            comboBox.SuspendLayout();
            comboBox.Items.Clear();

            // Layers must have at least 256 slots, because index 255 is read.
            for (int i = 1; i < 256; i++)
            {
                if (circ.DrawingLayers.Layers[i] == null)
                {
                    circ.DrawingLayers.Layers[i] = new GalriVia.FTCircuit.DrawingLayer();
                }

                // A layer without a description shows as only its number, e.g. "7 ".
                string layer_desc = (circ.DrawingLayers.Layers[i].description != null) ? circ.DrawingLayers.Layers[i].description : "";
                comboBox.Items.Add(i.ToString() + " " + layer_desc);
            }

            int cur_layer = c.GraphProps.layer;
            // Out-of-range layers fall back to layer 1. Layer 0 passes this check and gives index
            // -1, which leaves the list with no selection; Apply then writes SelectedIndex + 1 = 0
            // back.
            if (cur_layer < 0 || cur_layer > 255)
            {
                cur_layer = 1;
            }
            comboBox.SelectedIndex = cur_layer - 1;
            comboBox.ResumeLayout();
        }

        /// <summary>
        /// Populate the dialog from the selected component.
        /// </summary>
        public void SetupDialog()
        {
            // The component may have been deleted since the form opened.
            GalriVia.FTComponent c = circ.FindComponent(parent_id);
            if (c == null)
            {
                Close();
                return;
            }
            circ.ClearAllComponentsSelected(false);
            this.SuspendLayout ();
            PopulateLayerList(c);
            // Taken right after PopulateLayerList, so it holds layer - 1.
            origLayer = comboBox.SelectedIndex;

            // Programmatic writes to the identifier box below must not untick the link box in
            // ReferenceTextBox_TextChanged. Any exception is swallowed by the outer catch, so the
            // flag is still reset at the end.
            internal_sync_active = true;
            try
            {
                GalriVia.FTComponent ref_cp = null, txt_cp = null;
                // A group with two or more members yields a reference and a target text component.
                // A lone text box is itself the target: its reference controls are hidden, and
                // cross_reference_linked is forced to true on the model. If neither case applies,
                // txt_cp stays null and no controls are filled.
                if (c.group_members != null && c.group_members.Count >= 2)
                {
                    ref_cp = c.GetTextComponent();
                    txt_cp = c.GetCrossReferenceTextComponent();
                }
                else if (c.GraphProps.text_box != null)
                {
                    txt_cp = c;
                    c.cross_reference_linked = true;

                    labelText.Visible = _textBoxText.Visible = false;
                    groupBox2.Visible = groupBoxAlignment.Visible = false;
                    checkBoxDisplayReferencedText.Enabled = false;
                }

                if (txt_cp != null)
                {
                    //-----------------------------------------------
                    // This is the 'Reference' component ...
                    if (ref_cp != null)
                    {
                        // A dynamic reference text shows its "Reference" attribute. Otherwise it
                        // shows text[0], which alreadyDynamicText[0] overrides when present.
                        string txt = ref_cp.GetAttributeValue("Reference");
                        if (!ref_cp.GraphProps.text_box.textDynLink)
                        {
                            txt =   ref_cp.GraphProps.text_box != null && ref_cp.GraphProps.text_box.text != null && ref_cp.GraphProps.text_box.text.Length > 0 ? ref_cp.GraphProps.text_box.text[0] : "" ;
                            txt =  ref_cp.GraphProps.text_box != null && ref_cp.GraphProps.text_box.alreadyDynamicText != null &&  ref_cp.GraphProps.text_box.alreadyDynamicText.Length > 0 ? ref_cp.GraphProps.text_box.alreadyDynamicText[0] : txt;
                        }
                        _textBoxText.Text = _oldRefStr = txt;
                    }

                    //-----------------------------------------------
                    // This is the 'Identifier' component ...
                    string atr_text = (c.cross_reference_uri != null) ? c.cross_reference_uri : "";
                    // The preview label is cleared here and refilled by OpenLinkButtonEnabled at
                    // the end of this block.
                    _textBoxIdentifierText.Text = _oldTextStr = atr_text;
                    _textBoxReferenceLabel.Text = "";

                    myCheckBoxDisplayRefText = checkBoxDisplayReferencedText.Checked = c.cross_reference_linked;

                    // Reference component font and alignment
                    if (ref_cp != null)
                    {
                        colorDialog1.Color = ref_cp.GraphProps.text_box.color;
                        areaFontDialog.Font = GalriVia.SharedResources.GetFont(null, ref_cp.GraphProps.text_box.font_name,
                            ref_cp.GraphProps.text_box.height, ref_cp.GraphProps.text_box.style);

                        // At most one radio per group ends up checked. If the stored alignment
                        // matches none of the three values, all three stay unchecked and Apply
                        // leaves that alignment unchanged.
                        radioAreaTextHorzLeft = radioLeftAlignment.Checked = ref_cp.GraphProps.text_box.alignmentHorz == GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Left;
                        radioAreaTextHorzCenter = radioCenterAlignmentHorz.Checked = ref_cp.GraphProps.text_box.alignmentHorz == GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Center;
                        radioAreaTextHorzRight = radioRightAlignment.Checked = ref_cp.GraphProps.text_box.alignmentHorz == GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Right;

                        radioAreaTextVertTop = radioTopAlignment.Checked = ref_cp.GraphProps.text_box.alignmentVert == GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Top;
                        radioAreaTextVertCenter = radioCenterAlignmentVert.Checked = ref_cp.GraphProps.text_box.alignmentVert == GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Center;
                        radioAreaTextVertBottom = radioBottomAlignment.Checked = ref_cp.GraphProps.text_box.alignmentVert == GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                    }

                    //-----------------------------------------------
                    // Text component font and alignment
                    colorDialog2.Color = txt_cp.GraphProps.text_box.color;
                    textFontDialog.Font = GalriVia.SharedResources.GetFont(null, txt_cp.GraphProps.text_box.font_name,
                        txt_cp.GraphProps.text_box.height, txt_cp.GraphProps.text_box.style);

                    radioTextHorzLeft = radioLeftAlignment1.Checked = txt_cp.GraphProps.text_box.alignmentHorz == GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Left;
                    radioTextHorzCenter = radioCenterAlignmentHorz1.Checked = txt_cp.GraphProps.text_box.alignmentHorz == GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Center;
                    radioTextHorzRight = radioRightAlignment1.Checked = txt_cp.GraphProps.text_box.alignmentHorz == GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Right;

                    radioTextVertTop = radioTopAlignment1.Checked = txt_cp.GraphProps.text_box.alignmentVert == GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Top;
                    radioTextVertCenter = radioCenterAlignmentVert1.Checked = txt_cp.GraphProps.text_box.alignmentVert == GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Center;
                    radioTextVertBottom = radioBottomAlignment1.Checked = txt_cp.GraphProps.text_box.alignmentVert == GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Bottom;

                    //-----------------------------------------------
                    if (!String.IsNullOrEmpty(c.cross_reference_uri))
                    {
                        checkBoxIsLink.Checked = false;
                    }
                    else
                    {
                        // A link target is stored as identifier + suffix in dynLinkText[0]. For
                        // "K1" + FTConst.DotRefLocation, the box shows "K1", the location radio is
                        // chosen and the link box is ticked. A string with neither suffix changes
                        // none of these.
                        try
                        {
                            if (txt_cp != null && txt_cp.GraphProps.text_box != null &&
                                txt_cp.GraphProps.text_box.dynLinkText != null &&
                                txt_cp.GraphProps.text_box.dynLinkText.Length > 0 &&
                                !String.IsNullOrEmpty(txt_cp.GraphProps.text_box.dynLinkText[0]))
                            {
                                string s = txt_cp.GraphProps.text_box.dynLinkText[0];
                                if (s.EndsWith(FTConst.DotRefDescription))
                                {
                                    radioButtonDisplayTargetDescription.Checked = true;
                                    _textBoxIdentifierText.Text = s.Substring(0, s.Length - FTConst.DotRefDescription.Length);
                                    checkBoxIsLink.Checked = true;
                                }
                                else if (s.EndsWith(FTConst.DotRefLocation))
                                {
                                    radioButtonDisplayTargetLocation.Checked = true;
                                    _textBoxIdentifierText.Text = s.Substring(0, s.Length - FTConst.DotRefLocation.Length);
                                    checkBoxIsLink.Checked = true;
                                }

                                // The previous target id is taken only when how_many_chars holds
                                // exactly one value.
                                if (txt_cp.GraphProps.text_box.how_many_chars != null && txt_cp.GraphProps.text_box.how_many_chars.Length == 1)
                                {
                                    _iOldTextComponID = txt_cp.GraphProps.text_box.how_many_chars[0];
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Circuit links keep their display mode in cross_reference_by_designation, and
                    // the location radio mirrors it.
                    if (isLinkToCircuit)
                    {
                        radioButtonDisplayTargetLocation.Checked = c.cross_reference_by_designation;
                    }

                    // When neither mode is selected, the description mode is the default.
                    if (!radioButtonDisplayTargetLocation.Checked && !radioButtonDisplayTargetDescription.Checked)
                    {
                        radioButtonDisplayTargetDescription.Checked = true;
                    }

                    buttonLocate.Enabled = OpenLinkButtonEnabled();
                }
            }
            catch
            {
            }

            this.ResumeLayout (false);
            this.PerformLayout();

            internal_sync_active = false;
        }

        /// <summary>
        /// Lets the host drop this form from its list of open property forms.
        /// </summary>
        private void CrossReferenceForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            remove_parent(this);
        }

        /// <summary>
        /// Discards edits made since the last Apply; values already applied stay in the model.
        /// </summary>
        private void OnCancel(object sender, EventArgs e)
        {
            parent_wnd.Activate();
            Close();
        }

        /// <summary>
        /// Writes every control back to the component group. PrepareUndo runs before the first
        /// change and PushActionState after the last, so the edit forms a single undo step. An
        /// exception anywhere aborts the remaining writes without that push, and SetupDialog then
        /// reloads whatever the model now holds.
        /// </summary>
        private void ButtonApply_Click(object sender, EventArgs e)
        {
            try
            {
                GalriVia.FTComponent cp = circ.FindComponent(parent_id);
                if (cp == null)
                {
                    Close();
                    return;
                }

                circ.ClearAllComponentsSelected(false);
                // Busy cursor; the snapshot this model's undo step (PushActionState) records is taken before the change.
                Cursor.Current = Cursors.WaitCursor;
                circ.PrepareUndo();

                cp.changed = true;

                // List index 6 gives layer 7.
                int layer = comboBox.SelectedIndex + 1;
                cp.GraphProps.layer = layer;

                // The element showing "Reference" (none for a plain text) and the one showing "Target" (the text itself).
                GalriVia.FTComponent ref_cp = cp.GetTextComponent();
                GalriVia.FTComponent txt_cp = cp.GetCrossReferenceTextComponent();

                //--
                if (ref_cp != null)
                {
                    // A non-dynamic reference gets its literal text replaced and
                    // alreadyDynamicText cleared. SetupDialog prefers alreadyDynamicText, so
                    // leaving it in place would hide the new text.
                    if (ref_cp.GraphProps.text_box.textDynLink)
                    {
                        ref_cp.SetAttribute("Reference", _textBoxText.Text, "");
                        ref_cp.SetAttribute("Label", _textBoxIdentifierText.Text, "");
                    }
                    else
                    {
                        ref_cp.GraphProps.text_box.text = new string[] { _textBoxText.Text };
                        ref_cp.GraphProps.text_box.alreadyDynamicText = null;
                    }
                }

                //---
                if (txt_cp.GraphProps.text_box.textDynLink)
                {
                    txt_cp.SetAttribute("Label", _textBoxIdentifierText.Text, "");

                    if (isLinkToCircuit)
                    {
                        txt_cp.GraphProps.text_box.dynLinkText = new string[] { "Target" };
                    }
                }

                //--
                cp.cross_reference_uri = isLinkToCircuit ? _textBoxIdentifierText.Text : null;
                cp.cross_reference_linked = checkBoxDisplayReferencedText.Checked;
                // When the referenced text is not displayed, the target is emptied.
                if (!cp.cross_reference_linked)
                {
                    txt_cp.GraphProps.text_box.text = new string[] { "" };
                    txt_cp.GraphProps.text_box.alreadyDynamicText = null;
                }

                //-------- Reference Component
                if (ref_cp != null)
                {
                    ref_cp.GraphProps.text_box.color = colorDialog1.Color;
                    // The font size is stored as the text height, in the font's own unit.
                    Font f = areaFontDialog.Font;
                    ref_cp.GraphProps.text_box.style = f.Style;
                    ref_cp.GraphProps.text_box.font_name = f.Name;
                    ref_cp.GraphProps.text_box.height = f.Size;

                    if (radioLeftAlignment.Checked)
                    {
                        ref_cp.GraphProps.text_box.alignmentHorz = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Left;
                    }
                    else if (radioCenterAlignmentHorz.Checked)
                    {
                        ref_cp.GraphProps.text_box.alignmentHorz = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Center;
                    }
                    else if (radioRightAlignment.Checked)
                    {
                        ref_cp.GraphProps.text_box.alignmentHorz = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Right;
                    }

                    if (radioTopAlignment.Checked)
                    {
                        ref_cp.GraphProps.text_box.alignmentVert = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Top;
                    }
                    else if (radioCenterAlignmentVert.Checked)
                    {
                        ref_cp.GraphProps.text_box.alignmentVert = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Center;
                    }
                    else if (radioBottomAlignment.Checked)
                    {
                        ref_cp.GraphProps.text_box.alignmentVert = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                    }

                    //--
                    try
                    {
                        // Lays the reference text out against the first group member's real
                        // extent. For a group width of 100, a reference width of 99.5 or more is
                        // capped at 80 in the wide case and at 75 in the narrow case. Missing
                        // members or connectors throw, and the catch then leaves the position
                        // unchanged.
                        GalriVia.RectangleD ee = cp.group_members[0].GraphProps.GetRealExtent();
                        if (ee.Width > 60)
                        {
                            ref_cp.GraphProps.origin.X = cp.GraphProps.origin.X;
                            if ((ref_cp.GraphProps.extent.Width >= cp.GraphProps.extent.Width - 1))
                            {
                                ref_cp.GraphProps.extent.Width = cp.GraphProps.extent.Width - cp.GraphProps.extent.Width / 5;
                            }

                            // Only a left-aligned group whose first connector lies left of the
                            // group center gets its text shifted right by width / 5 (20 for width
                            // 100).
                            bool left_of_center = false;
                            if (cp.GraphProps.text_box != null && cp.GraphProps.text_box.alignmentHorz == GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Left)
                            {
                                GalriVia.PointD pt = cp.group_members[0].GetAllConnectors()[0].Center;
                                left_of_center = pt.X < cp.GraphProps.center.X;
                            }

                            if (left_of_center)
                            {
                                ref_cp.GraphProps.origin.X = cp.GraphProps.origin.X + cp.GraphProps.extent.Width / 5;
                            }
                            else
                            {
                                ref_cp.GraphProps.origin.X = cp.group_members[0].GraphProps.center.X + ee.X;
                            }
                        }
                        else
                        {
                            if ((ref_cp.GraphProps.extent.Width >= cp.GraphProps.extent.Width - 1))
                            {
                                ref_cp.GraphProps.extent.Width = cp.GraphProps.extent.Width - cp.GraphProps.extent.Width / 4;
                            }

                            // A negative extent X puts the text at the right edge of that extent;
                            // otherwise it is aligned with the group origin.
                            if (ee.X < 0)
                            {
                                ref_cp.GraphProps.origin.X = cp.group_members[0].GraphProps.center.X + ee.X + ee.Width;
                            }
                            else
                            {
                                ref_cp.GraphProps.origin.X = cp.GraphProps.origin.X;
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                //-------- Text Component
                txt_cp.GraphProps.text_box.color = colorDialog2.Color;
                Font ff = textFontDialog.Font;
                txt_cp.GraphProps.text_box.style = ff.Style;
                txt_cp.GraphProps.text_box.font_name = ff.Name;
                txt_cp.GraphProps.text_box.height = ff.Size;

                if (radioLeftAlignment1.Checked)
                {
                    txt_cp.GraphProps.text_box.alignmentHorz = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Left;
                }
                else if (radioCenterAlignmentHorz1.Checked)
                {
                    txt_cp.GraphProps.text_box.alignmentHorz = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Center;
                }
                else if (radioRightAlignment1.Checked)
                {
                    txt_cp.GraphProps.text_box.alignmentHorz = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Right;
                }

                if (radioTopAlignment1.Checked)
                {
                    txt_cp.GraphProps.text_box.alignmentVert = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Top;
                }
                else if (radioCenterAlignmentVert1.Checked)
                {
                    txt_cp.GraphProps.text_box.alignmentVert = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Center;
                }
                else if (radioBottomAlignment1.Checked)
                {
                    txt_cp.GraphProps.text_box.alignmentVert = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                }

                //--
                try
                {
                    // The target text gets only the wide-extent layout; a narrow first member
                    // leaves its position unchanged.
                    GalriVia.RectangleD ee = cp.group_members[0].GraphProps.GetRealExtent();
                    if (ee.Width > 60)
                    {
                        txt_cp.GraphProps.origin.X = cp.GraphProps.origin.X;
                        if ((txt_cp.GraphProps.extent.Width >= cp.GraphProps.extent.Width - 1))
                        {
                            txt_cp.GraphProps.extent.Width = cp.GraphProps.extent.Width - cp.GraphProps.extent.Width / 5;
                        }

                        bool left_of_center = false;
                        if (cp.GraphProps.text_box != null && cp.GraphProps.text_box.alignmentHorz == GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Left)
                        {
                            GalriVia.PointD pt = cp.group_members[0].GetAllConnectors()[0].Center;
                            left_of_center = pt.X < cp.GraphProps.center.X;
                        }

                        if (left_of_center)
                        {
                            txt_cp.GraphProps.origin.X = cp.GraphProps.origin.X + cp.GraphProps.extent.Width / 5;
                        }
                        else
                        {
                            txt_cp.GraphProps.origin.X = cp.group_members[0].GraphProps.center.X + ee.X;
                        }
                    }
                }
                catch
                {
                }

                //---- text comp
                if (!isLinkToCircuit)
                {
                    // Link targets store identifier + suffix for the chosen radio, for example
                    // "K1" + FTConst.DotRefDescription. The text is set dynamic with an empty
                    // literal. how_many_chars becomes { id } only when a previous target id (> 0)
                    // is known; otherwise its old value stays.
                    if ((_textBoxIdentifierText.Text != null) && (txt_cp != null) && (txt_cp.GraphProps.text_box != null))
                    {
                        if (radioButtonDisplayTargetDescription.Checked)
                        {
                            txt_cp.GraphProps.text_box.dynLinkText = new string[] { _textBoxIdentifierText.Text + FTConst.DotRefDescription };
                        }
                        else
                        {
                            txt_cp.GraphProps.text_box.dynLinkText = new string[] { _textBoxIdentifierText.Text + FTConst.DotRefLocation };
                        }
                        txt_cp.GraphProps.text_box.textDynLink = true;
                        txt_cp.GraphProps.text_box.text = new string[0];
                        if (_iOldTextComponID > 0)
                        {
                            txt_cp.GraphProps.text_box.how_many_chars = new long[] { _iOldTextComponID };
                        }
                    }
                }
                else
                {
                    // Circuit links keep the display mode on the component instead of in a suffix.
                    cp.cross_reference_by_designation = radioButtonDisplayTargetLocation.Checked;
                }

                if (prj != null)
                {
                    prj.SetChangedFlag(circ);
                }

                cp.InvalidateDrawCache();
                // A group without members iterates an empty array, so only the group's own cache
                // is invalidated.
                foreach (GalriVia.FTComponent c in (IEnumerable<GalriVia.FTComponent>)cp.group_members ?? new GalriVia.FTComponent[0])
                {
                    c.InvalidateDrawCache();
                }
                // Records the undo step prepared before the changes.
                circ.PushActionState("~ActionEditProperties", true, false, -1, false, false);
                circ.SetChangedFlag();
            }
            catch
            {
            }

            // Reload the values altered above ...
            SetupDialog();
        }

        /// <summary>
        /// The OK button also carries DialogResult.OK. Apply runs first, and its SetupDialog reload
        /// happens just before the form closes.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            ButtonApply_Click(sender, e);
            parent_wnd.Activate();
            Close();
        }

        private void FormLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each activation closes the form if the component has vanished or is hidden. Otherwise it
        /// reloads the controls from the model, which replaces unapplied edits unless a modal
        /// picker set internal_sync_active. It then selects only this component and redraws all
        /// views.
        /// </summary>
        private void FormActivated(object sender, EventArgs e)
        {
            try
            {
                GalriVia.FTComponent cp = circ.FindComponent(parent_id);
                if (cp == null || !cp.GraphProps.visible)
                {
                    Close();
                    return;
                }

                if (!internal_sync_active)
                {
                    SetupDialog();
                }

                circ.DeselectComps();
                cp.SetState(GalriVia.FTComponent.ComponentGraphics.DrawState.Selected, GalriVia.FTCircuit.SelectionFilterTypes.All, false, 0, false);
                InvalidateAllViews(circ, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the dialog first so the lookup uses the saved link. Link targets resolve through
        /// the stored ids when the component has them, otherwise through the typed text. Circuit
        /// links visit every other element whose URI equals the text. Each match other than this
        /// component is highlighted when visible and passed to the navigation callback.
        /// </summary>
        private void ButtonLocate_Click(object sender, EventArgs e)
        {
            GalriVia.FTComponent cp = circ.FindComponent(parent_id);
            if (cp == null || !cp.GraphProps.visible)
            {
                Close();
                return;
            }

            try
            {
                ButtonApply_Click(sender, e);

                string text = _textBoxIdentifierText.Text;
                GalriVia.FTComponent[] text_components = null;
                if (!isLinkToCircuit)
                {
                    if (cp.GraphProps.text_box != null && cp.GraphProps.text_box.how_many_chars != null)
                    {
                        text_components = GalriVia.FTCircuit.GetComponentLinks(cp.GraphProps.text_box.how_many_chars,
                            circ, prj);
                    }
                    else
                    {
                        text_components = GalriVia.FTCircuit.GetComponentLinks(text, circ, prj);
                    }

                    if (text_components != null)
                    {
                        foreach (GalriVia.FTComponent ss in text_components)
                        {
                            if (ss != null && cp != ss)
                            {
                                FTCircuit.UpdateTextLinks(circ, prj, circ._f132f_);
                                if (ss.GraphProps.visible)
                                {
                                    ss.GraphProps._f352f_(GalriVia.FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                }
                                goto_cross_reference_comp(ss);
                            }
                        }
                    }
                }
                else
                {
                    // Get link list to identifiers
                    GalriVia.FTComponent[] identifiers = get_cross_reference_comps(circ);

                    // The list must hold more than one element, because one of them is normally
                    // this component.
                    if (identifiers != null && identifiers.Length > 1)
                    {
                        string my_desc = _textBoxIdentifierText.Text;
                        foreach (GalriVia.FTComponent id in identifiers)
                        {
                            if (cp != id && id.cross_reference_uri == my_desc)
                            {
                                FTCircuit.UpdateTextLinks(circ, prj, circ._f132f_);
                                if (id.GraphProps.visible)
                                {
                                    id.GraphProps._f352f_(GalriVia.FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                }
                                goto_cross_reference_comp(id);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The chosen colour stays in colorDialog1 until Apply copies it to the reference
        /// component. The sync flag keeps FormActivated from reloading the dialog when the picker
        /// closes.
        /// </summary>
        private void ButtonAreaColor_Click(object sender, EventArgs e)
        {
            GalriVia.FTComponent c = circ.FindComponent(parent_id);
            if (c == null)
            {
                Close();
                return;
            }

            internal_sync_active = true;
            try
            {
                colorDialog1.ShowDialog(this);
            }
            catch
            {
            }
            internal_sync_active = false;
        }

        /// <summary>
        /// Same pattern for the reference font; areaFontDialog holds the value until Apply.
        /// </summary>
        private void ButtonAreaFont_Click(object sender, EventArgs e)
        {
            GalriVia.FTComponent c = circ.FindComponent(parent_id);
            if (c == null)
            {
                Close();
                return;
            }

            internal_sync_active = true;
            try
            {
                areaFontDialog.ShowDialog(this);
            }
            catch
            {
            }
            internal_sync_active = false;
        }

        /// <summary>
        /// Same pattern for the target font held in textFontDialog.
        /// </summary>
        private void ButtonTextFont_Click(object sender, EventArgs e)
        {
            GalriVia.FTComponent c = circ.FindComponent(parent_id);
            if (c == null)
            {
                Close();
                return;
            }

            internal_sync_active = true;
            try
            {
                textFontDialog.ShowDialog(this);
            }
            catch
            {
            }
            internal_sync_active = false;
        }

        /// <summary>
        /// Same pattern for the target colour held in colorDialog2.
        /// </summary>
        private void ButtonTextColor_Click(object sender, EventArgs e)
        {
            GalriVia.FTComponent c = circ.FindComponent(parent_id);
            if (c == null)
            {
                Close();
                return;
            }

            internal_sync_active = true;
            try
            {
                colorDialog2.ShowDialog(this);
            }
            catch
            {
            }
            internal_sync_active = false;
        }

        /// <summary>
        /// Lets the user pick a link target in a browse dialog. The current text and the previous
        /// target id are passed in, and the result is written back as a link target.
        /// </summary>
        private void BrowseTargetButton_Click(object sender, EventArgs e)
        {
            GalriVia.FTComponent c = circ.FindComponent(parent_id);
            if (c == null)
            {
                Close();
                return;
            }

            internal_sync_active = true;
            try
            {
                string cur_descr = _textBoxIdentifierText.Text;
                GalriVia.FTProject browse_prj = null;
                // Browses the whole project only when this circuit belongs to it; otherwise an
                // empty project is passed.
                if (prj != null && prj.m_node != null && prj.IsCircuitPartOfProject(circ))
                {
                    browse_prj = prj;
                }
                else
                {
                    browse_prj = new FTProject("");
                }

                BrowseObjectsCtrl.BrowseAttribs BrowseAttributesDialog = new BrowseObjectsCtrl.BrowseAttribs(browse_prj,
                    circ, null, true, false, false, false, false, cur_descr, _iOldTextComponID, null, null, false);
                if (BrowseAttributesDialog.ShowDialog(this) == DialogResult.OK && BrowseAttributesDialog.description != null)
                {
                    _iOldTextComponID = BrowseAttributesDialog.idReference;
                    // Text up to and including the first period is dropped only when that period
                    // is not the first character. For example, "A.B.C" becomes "B.C", while ".B"
                    // is left for the next step, which strips the leading period.
                    int period_in_desc = BrowseAttributesDialog.description.IndexOf('.');
                    if (period_in_desc > 0)
                    {
                        BrowseAttributesDialog.description = BrowseAttributesDialog.description.Remove(0, period_in_desc + 1);
                    }
                    if (BrowseAttributesDialog.description.StartsWith("."))
                    {
                        BrowseAttributesDialog.description = BrowseAttributesDialog.description.Substring(1);
                    }
                    // An object-id description is replaced by the target's designation. A target
                    // in another circuit of the project gets a prefix built from that circuit. If
                    // the id resolves nowhere, the suffix is simply removed.
                    if (BrowseAttributesDialog.description.EndsWith(FTConst.DotObjectID))
                    {
                        GalriVia.FTComponent target_comp = circ.FindComponent(BrowseAttributesDialog.idReference);
                        if (target_comp != null)
                        {
                            BrowseAttributesDialog.description = target_comp.designation;
                        }
                        else
                        {
                            FTCircuit tCircuit;
                            target_comp = browse_prj.FindComponent(BrowseAttributesDialog.idReference, out tCircuit);
                            if (target_comp != null)
                            {
                                string org_dir = prj.m_node._f4358_(tCircuit);

                                BrowseAttributesDialog.description = org_dir + "." + target_comp.designation;
                            }
                            else
                            {
                                BrowseAttributesDialog.description = BrowseAttributesDialog.description.Substring(0,
                                    BrowseAttributesDialog.description.Length - FTConst.DotObjectID.Length);
                            }
                        }
                    }
                    // TextChanged fires here but does not untick the box, because the sync flag is
                    // still set.
                    _textBoxIdentifierText.Text = BrowseAttributesDialog.description;
                    checkBoxIsLink.Checked = true;
                }
            }
            catch
            {
            }
            internal_sync_active = false;
        }

        /// <summary>
        /// Typing by the user switches the identifier back to circuit-link mode; programmatic
        /// changes during sync leave the mode alone.
        /// </summary>
        private void ReferenceTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!internal_sync_active)
            {
                checkBoxIsLink.Checked = false;
            }
            buttonLocate.Enabled = OpenLinkButtonEnabled();
        }

        /// <summary>
        /// A link target always displays its referenced text, so the display box is ticked with it.
        /// </summary>
        private void IsLinkCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxIsLink.Checked)
            {
                checkBoxDisplayReferencedText.Checked = true;
            }
            buttonLocate.Enabled = OpenLinkButtonEnabled();
        }

        /// <summary>
        /// Recomputes the preview label for the new state.
        /// </summary>
        private void ReferencedTextCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            OpenLinkButtonEnabled();
        }

        /// <summary>
        /// Wired to the description radio's CheckedChanged and to the location radio's Click, so a
        /// mode change refreshes the preview label.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            OpenLinkButtonEnabled();
        }

        /// <summary>
        /// Returns whether the identifier resolves, and fills _textBoxReferenceLabel with the
        /// target's description or formatted location as a side effect. It closes the form when the
        /// component is gone or hidden. Any failure or missing match clears the label and returns
        /// false.
        /// </summary>
        private bool OpenLinkButtonEnabled()
        {
            GalriVia.FTComponent cp = circ.FindComponent(parent_id);
            if (cp == null || !cp.GraphProps.visible)
            {
                Close();
                return false;
            }

            try
            {
                // The circuit map is passed to FormatReferenceText only when this circuit belongs
                // to the project.
                Dictionary<long, GalriVia.FTCircuit> all_circuits = (prj != null && prj.m_node != null && prj.IsCircuitPartOfProject(circ)) ? prj.GetComponentCircuits() : null;

                string text = _textBoxIdentifierText.Text;
                if (!isLinkToCircuit)
                {
                    FTComponent[] text_components = null;
                    if (cp.GraphProps.text_box != null && cp.GraphProps.text_box.how_many_chars != null)
                    {
                        text_components = GalriVia.FTCircuit.GetComponentLinks(cp.GraphProps.text_box.how_many_chars, circ, prj);
                    }
                    else
                    {
                        text_components = GalriVia.FTCircuit.GetComponentLinks(text, circ, prj);
                    }

                    // Only the first resolved component feeds the preview.
                    if (text_components != null && text_components.Length > 0)
                    {
                        FTComponent ss = text_components[0];
                        if (radioButtonDisplayTargetDescription.Checked)
                        {
                            _textBoxReferenceLabel.Text = ss.DKI.description;
                        }
                        else
                        {
                            _textBoxReferenceLabel.Text = FTCircuit.FormatReferenceText(prj, circ, ss, false, all_circuits);
                        }
                        return true;
                    }
                }
                else
                {
                    // Get link list to identifiers
                    foreach (GalriVia.FTComponent id in get_cross_reference_comps(circ))
                    {
                        if (cp != id && id.is_cross_reference_object)
                        {
                            GalriVia.FTComponent r = id.GetTextComponent();
                            if (r == null && id.GraphProps.text_box != null)
                            {
                                r = id;
                            }

                            if (r != null && r.GraphProps.text_box != null)
                            {
                                string ref_str = r.GraphProps.text_box.text[0];
                                string link_str = id.cross_reference_uri;

                                if (link_str != null && link_str.Length > 0)
                                {
                                    if (text == link_str)
                                    {
                                        if (radioButtonDisplayTargetDescription.Checked)
                                        {
                                            _textBoxReferenceLabel.Text = ref_str;
                                        }
                                        else
                                        {
                                            _textBoxReferenceLabel.Text = FTCircuit.FormatReferenceText(prj, circ, id, false, all_circuits);
                                        }
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            _textBoxReferenceLabel.Text = "";
            return false;
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            SharedResources.OpenHelp(this, "dialog-cross-reference");
        }

        /// <summary>
        /// Hooked by ReplaceHelpButton. It cancels the default help request and opens the same help
        /// page as the Help button.
        /// </summary>
        private void OnTranslateHelpRequest(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }
    }
}
