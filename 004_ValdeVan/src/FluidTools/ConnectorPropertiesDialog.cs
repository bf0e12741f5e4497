/*
 * Edits one connector of a circuit: the constructor binds the dialog to a circuit, its project and
 * a connector id, SetupDialog fills the controls from that connector on first activation, and
 * ButtonApply_Click writes them back. There are two modes. When the connector's _f3a98_ data
 * carries a non-empty _f13f0_ or has _f3a79_ set, the embedded label control edits it. Otherwise
 * the designation box is shown, plus, for pneumatic and hydraulic connectors without a connection,
 * a terminator picker with four position buttons. The picker holds prototype components, and
 * TermType and Term_wo_Pin tell Apply which fitting type each entry means and which component to
 * clone into the circuit. Setup and Apply both bracket their work with _f2f44_(false) and
 * _f2f46_() on the circuit, and OK and the terminator-properties button run Apply before closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace FluidTools
{
    /// <summary>
    /// The form is registered in the main window's minorForms list for its lifetime. Every handler
    /// looks up the connector again by objectId and closes the form if the connector is gone.
    /// </summary>
    public class ConnectorPropertiesDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        public Button ButtonApply;
        public Button ButtonCancel;
        public Button ButtonOK;
        /// <summary>
        /// Id of the edited connector inside circ; each handler resolves it through circ._ff5e_.
        /// </summary>
        private long objectId;
        private Label label1;
        private TextBox textBoxDesignation;
        private SymCtrl.SymbolComboBox symbolSelector;
        private CheckBox checkBoxDisplayDesignation;
        public Button ButtonHelp;
        private LabelCtrl._c2a6_ labelControl;
        private GroupBox groupBoxTerminator;
        public CheckBox CheckBoxSuppressInheritedData;
        private TextBox textBoxDescription;
        private Label labelDescription;
        private Label labelNote;
        private RadioButton radioButtonBottom;
        private RadioButton radioButtonLeft;
        private RadioButton radioButtonRight;
        private RadioButton radioButtonTop;
        private GroupBox groupBoxQuantityValues;
        private CheckBox checkBoxFlowRate;
        private CheckBox checkBoxPressure;
        private Button buttonTerminatorProperties;
        public CheckBox CheckBoxDesignationOnly;
        private MainFrame mainFrame;
        private GalriVia.FTCircuit circ;
        private GalriVia.FTProject prj;
        /// <summary>
        /// Result of circ._f2fd5_(prj), computed once in the constructor and passed to every
        /// _f3aa7_ call that prepares picker entries.
        /// </summary>
        private bool circuitFlag;

        /// <summary>
        /// Maps each picker entry to the fitting type it stands for. It is cleared and refilled
        /// whenever SetupDialog builds the picker, and entries missing from it, such as the blank
        /// NA entry, count as "no known type" in Apply and in SymbolSelectionChanged.
        /// </summary>
        private System.Collections.Generic.Dictionary<GalriVia.FTComponent, GalriVia.FTConnector.FittingType> TermType = new System.Collections.Generic.Dictionary<GalriVia.FTComponent, GalriVia.FTConnector.FittingType>();
        /// <summary>
        /// Maps a picker entry to a different component that Apply clones in its place. For
        /// pneumatic connectors it holds only one pair: the _e1cf_ entry shown in the list maps to
        /// a separately created T1.
        /// </summary>
        private System.Collections.Generic.Dictionary<GalriVia.FTComponent, GalriVia.FTComponent> Term_wo_Pin = new System.Collections.Generic.Dictionary<GalriVia.FTComponent, GalriVia.FTComponent>();

        /// <summary>
        /// Guards Dialog_Activated so that setup runs only on the first activation. Setting it back
        /// to true, directly or through _f3c0_, makes the next activation set the dialog up again.
        /// </summary>
        public bool FirstActivation = true;
        /// <summary>
        /// Position selected when setup finished. Apply replaces the terminator if the chosen
        /// position differs from it, even when the chosen symbol is unchanged.
        /// </summary>
        private GalriVia.FTConnector.Pos initialConnectorPos;

        /// <summary>
        /// The form only stores references here. Reading the connector and filling controls waits
        /// for SetupDialog, so the connector may change or vanish between construction and first
        /// activation.
        /// </summary>
        public ConnectorPropertiesDialog(GalriVia.FTCircuit ref_circ, long id, MainFrame parent_wnd)
        {
            InitializeComponent();
            // Control texts in the designer are "~" keys. TranslateControls swaps them for display
            // text, so any later Replace on a label works on translated text.
            GalriVia.SharedResources.TranslateControls(this);
            labelNote.Text =labelNote.Text.Replace("~MenuItemDisplayConnectorDescriptions", GalriVia.SharedResources.TransProg("~MenuItemDisplayConnectorDescriptions"));
            labelNote.Text = labelNote.Text.Replace("~DoDisplay", GalriVia.SharedResources.TransProg("~DoDisplay"));
            // Stretches the note from the OK button's left edge to the Help button's right edge.
            // With the designer layout that is 270 + 75 − 12 = 333 pixels.
            labelNote.Width = ButtonHelp.Location.X + ButtonHelp.Width - ButtonOK.Location.X;

            mainFrame = parent_wnd;

            circ = ref_circ;
            prj = mainFrame._f1456_(circ);

            // Removed again in Dialog_FormClosed. Both calls must stay paired, or the main window
            // keeps a reference to a closed form.
            mainFrame.minorForms.Add(this);

            objectId = id;
            circuitFlag = circ._f2fd5_(prj);

            // For modal use the dialog is kept out of the taskbar and shows no icon.
            if (!GalriVia.SharedResources.ModelessDialogs)
            {
                this.ShowInTaskbar = false;
                this.ShowIcon = false;
            }
        }

        public long ObjectId { get { return objectId; } }

        /// <summary>
        /// Reads the connector into the controls and chooses between label-control mode and
        /// designation/terminator mode. It is called from Dialog_Activated unless activation is
        /// locked, and it can also be called directly because it is public.
        /// </summary>
        public void SetupDialog()
        {
            GalriVia.FTConnector connector = circ._ff5e_(objectId);
            if (connector == null)
            {
                this.Close();
                return;
            }

            // Paired with circ._f2f46_() at the end of this method. The early return above happens
            // before this call, so it never leaves the pair unbalanced.
            circ._f2f44_(false);
            this.SuspendLayout();
            // The note about connector descriptions appears only when circ._f2db9_ is anything
            // other than Individual.
            labelNote.Visible = (circ._f2db9_ != GalriVia.FTCircuit._f2db8_.Individual);
            // Remembers whether the terminator group belongs in this mode, so the branches further
            // down can restore its visibility after label-control mode has been ruled out.
            bool connGroupVisible = true;

            if (connector.ConnectionType == GalriVia.FTObject.SymbolType.Pneumatic || connector.ConnectionType == GalriVia.FTObject.SymbolType.Hydraulic)
            {
                // Centres the terminator group horizontally in the form (the designer width is
                // 204), and keeps the hidden quantity group aligned with it if that group is
                // visible.
                groupBoxTerminator.Location = new Point((Width - groupBoxTerminator.Width) / 2, groupBoxTerminator.Location.Y);
                if (groupBoxQuantityValues.Visible)
                {
                    groupBoxQuantityValues.Left = groupBoxTerminator.Left;
                }

                // Terminator choices are offered only for a connector without a connection. A
                // connected one gets a disabled picker and disabled position buttons (see the else
                // branch).
                if (connector.connection == null)
                {
                    GalriVia.FTComponent comp = null;
                    GalriVia.FTComponent T0 = null;
                    GalriVia.FTComponent T1 = null;
                    GalriVia.FTComponent T0w = null;
                    GalriVia.FTComponent T2 = null;
                    GalriVia.FTComponent T3 = null;
                    GalriVia.FTComponent T4 = null;
                    GalriVia.FTComponent T5 = null;
                    GalriVia.FTComponent fitting = null;

                    if (connector.ConnectionType == GalriVia.FTObject.SymbolType.Pneumatic)
                    {
                        // The picker list is built once and kept across setups. Index 0 is always
                        // a blank NA component that means "no terminator". On later setups the
                        // prototypes are read back from the fixed indices 1–7, plus 8 when
                        // present, in the same order they were added.
                        if (symbolSelector.items == null || symbolSelector.items.Count < 7)
                        {
                            symbolSelector.items = new System.Collections.ArrayList();
                            symbolSelector.items.Add(new GalriVia.FTComponent(GalriVia.FTObject.ObjectType.NA));
                            // The prototypes come from CreatePneuTerminators keyed by fitting
                            // type. T5 may be missing, which is why every use of T5 below is
                            // null-checked.
                            System.Collections.Generic.Dictionary<GalriVia.FTConnector.FittingType, GalriVia.FTComponent> terms = GalriVia.FTCircuit.CreatePneuTerminators(circ.basic_unit);

                            T0 = terms[GalriVia.FTConnector.FittingType._e1d2_];
                            comp = terms[GalriVia.FTConnector.FittingType.BlindPlug];
                            T0w = terms[GalriVia.FTConnector.FittingType._e1cf_];
                            T2 = terms[GalriVia.FTConnector.FittingType.Silencer];
                            T3 = terms[GalriVia.FTConnector.FittingType._e1d0_];
                            T4 = terms[GalriVia.FTConnector.FittingType._e1d1_];
                            fitting = terms[GalriVia.FTConnector.FittingType.Fitting];
                            T5 = terms[GalriVia.FTConnector.FittingType._f33ae_];

                            connector._f3aa7_(comp, circ.Components, circuitFlag);
                            connector._f3aa7_(T0, circ.Components, circuitFlag);
                            connector._f3aa7_(T0w, circ.Components, circuitFlag);
                            connector._f3aa7_(T1, circ.Components, circuitFlag);
                            connector._f3aa7_(T2, circ.Components, circuitFlag);
                            connector._f3aa7_(T3, circ.Components, circuitFlag);
                            connector._f3aa7_(T4, circ.Components, circuitFlag);
                            connector._f3aa7_(fitting, circ.Components, circuitFlag);

                            if (T5 != null)
                            {
                                connector._f3aa7_(T5, circ.Components, circuitFlag);
                            }

                            symbolSelector.items.Add(comp);
                            symbolSelector.items.Add(fitting);
                            symbolSelector.items.Add(T0);
                            symbolSelector.items.Add(T0w);
                            symbolSelector.items.Add(T2);
                            symbolSelector.items.Add(T3);
                            symbolSelector.items.Add(T4);

                            if (T5 != null)
                            {
                                symbolSelector.items.Add(T5);
                            }
                        }
                        else
                        {
                            comp = (GalriVia.FTComponent)symbolSelector.items[1];
                            fitting = (GalriVia.FTComponent)symbolSelector.items[2];
                            T0 = (GalriVia.FTComponent)symbolSelector.items[3];
                            T0w = (GalriVia.FTComponent)symbolSelector.items[4];
                            T2 = (GalriVia.FTComponent)symbolSelector.items[5];
                            T3 = (GalriVia.FTComponent)symbolSelector.items[6];
                            T4 = (GalriVia.FTComponent)symbolSelector.items[7];

                            if (symbolSelector.items.Count > 8)
                            {
                                T5 = (GalriVia.FTComponent)symbolSelector.items[8];
                            }
                        }

                        // Rebuilt on every setup, so the keys are always the prototype objects
                        // currently in the picker. Duplicate keys would make Add throw, so each
                        // prototype must be a distinct object.
                        TermType.Clear();
                        TermType.Add(comp, GalriVia.FTConnector.FittingType.BlindPlug);
                        TermType.Add(fitting, GalriVia.FTConnector.FittingType.Fitting);
                        TermType.Add(T0, GalriVia.FTConnector.FittingType._e1d2_);
                        TermType.Add(T0w, GalriVia.FTConnector.FittingType._e1cf_);
                        TermType.Add(T2, GalriVia.FTConnector.FittingType.Silencer);
                        TermType.Add(T3, GalriVia.FTConnector.FittingType._e1d0_);
                        TermType.Add(T4, GalriVia.FTConnector.FittingType._e1d1_);

                        if (T5 != null)
                        {
                            TermType.Add(T5, GalriVia.FTConnector.FittingType._f33ae_);
                        }

                        // T1 is created fresh on each setup with CreateTerminator(..., false),
                        // whereas the pneumatic list entries come from CreatePneuTerminators.
                        // Through Term_wo_Pin, Apply inserts T1 whenever the T0w entry is chosen.
                        T1 = GalriVia.FTCircuit.CreateTerminator(1, GalriVia.FTConnector.FittingType._e1cf_, connector.ConnectionType, circ.basic_unit, false);
                        // Chained assignment: T0w's _f248_ and T1's _f247_ are both set to 0.6.
                        T1.GraphProps._f247_ = T0w.GraphProps._f248_ = 0.6;

                        Term_wo_Pin.Clear();
                        Term_wo_Pin.Add(T0w, T1);

                        // The visibility of the _e1d2_ entry follows the boolean returned by
                        // AddFlowMarker(basic_unit, true).
                        T0.GraphProps.visible = connector.AddFlowMarker(circ.basic_unit, true);
                    }
                    else
                    {
                        // Hydraulic connectors get only the blank entry and one blind-plug
                        // terminator, so TermType holds a single BlindPlug key.
                        if (symbolSelector.items == null || symbolSelector.items.Count < 1)
                        {
                            symbolSelector.items = new System.Collections.ArrayList();
                            symbolSelector.items.Add(new GalriVia.FTComponent(GalriVia.FTObject.ObjectType.NA));
                            comp = GalriVia.FTCircuit.CreateTerminator(1, GalriVia.FTConnector.FittingType.BlindPlug, connector.ConnectionType, circ.basic_unit, true);

                            symbolSelector.items.Add(comp);
                            connector._f3aa7_(comp, circ.Components, circuitFlag);
                        }
                        else
                        {
                            comp = (GalriVia.FTComponent)symbolSelector.items[1];
                        }

                        TermType.Clear();
                        TermType.Add(comp, GalriVia.FTConnector.FittingType.BlindPlug);
                    }

                    // This is a default pick when _f3a9d_ is set; any terminator already attached
                    // and matched below overrides it. For hydraulic connectors T0 is null, so the
                    // picker starts empty.
                    if (connector._f3a9d_)
                    {
                        symbolSelector.SymDraw = T0;
                    }

                    // The attached terminator is matched against the prototypes by label. A match
                    // on T1 selects T0w, because T0w is the entry that stands for T1 in the list.
                    // The properties button is enabled whenever a terminator exists, even if no
                    // prototype matches.
                    GalriVia.FTComponent cred = connector._f3ab0_(circ.Components);
                    if (cred != null)
                    {
                        if (GalriVia.FTCompare.LabelEqual(comp, cred))
                        {
                            symbolSelector.SymDraw = comp;
                        }
                        else if (T0w != null && GalriVia.FTCompare.LabelEqual(T0w, cred))
                        {
                            symbolSelector.SymDraw = T0w;
                        }
                        else if (T1 != null && GalriVia.FTCompare.LabelEqual(T1, cred))
                        {
                            symbolSelector.SymDraw = T0w;
                        }
                        else if (T2 != null && GalriVia.FTCompare.LabelEqual(T2, cred))
                        {
                            symbolSelector.SymDraw = T2;
                        }
                        else if (T3 != null && GalriVia.FTCompare.LabelEqual(T3, cred))
                        {
                            symbolSelector.SymDraw = T3;
                        }
                        else if (T4 != null && GalriVia.FTCompare.LabelEqual(T4, cred))
                        {
                            symbolSelector.SymDraw = T4;
                        }
                        else if (fitting != null && GalriVia.FTCompare.LabelEqual(fitting, cred))
                        {
                            symbolSelector.SymDraw = fitting;
                        }

                        buttonTerminatorProperties.Enabled = true;
                    }

                    // Rotates the prototypes to the current radio state. Checking a radio button
                    // below raises CheckedChanged, which rotates them again to the chosen
                    // position.
                    UpdateTerminatorRotation();

                    // With an attached terminator, the position is derived from its rotation. For
                    // example, 90 gives Right, 180 gives Top, 270 gives Left, and 0, 350 or any
                    // negative angle give Bottom. These are the same angles
                    // UpdateTerminatorRotation assigns.
                    GalriVia.FTConnector.Pos conpos = connector._f3abc_();
                    if (cred != null)
                    {
                        double rot = cred.GraphProps.rotation;
                        if (rot > 45 && rot < 135)
                        {
                            conpos = GalriVia.FTConnector.Pos.Right;
                        }
                        else if (rot >= 135 && rot <= 225)
                        {
                            conpos = GalriVia.FTConnector.Pos.Top;
                        }
                        else if (rot > 225 && rot < 315)
                        {
                            conpos = GalriVia.FTConnector.Pos.Left;
                        }
                        else
                        {
                            conpos = GalriVia.FTConnector.Pos.Bottom;
                        }
                    }
                    else if (connector._f39b6_(circ.Components))
                    {
                        symbolSelector.Enabled = false;
                        radioButtonLeft.Enabled = radioButtonRight.Enabled = radioButtonTop.Enabled = radioButtonBottom.Enabled = false;
                    }

                    radioButtonLeft.Checked = (conpos == GalriVia.FTConnector.Pos.Left);
                    radioButtonRight.Checked = (conpos == GalriVia.FTConnector.Pos.Right);
                    radioButtonTop.Checked = (conpos == GalriVia.FTConnector.Pos.Top);
                    radioButtonBottom.Checked = (conpos == GalriVia.FTConnector.Pos.Bottom);

                    // The callback is hooked up only after the picker and radios are filled, so
                    // the initial selection does not run SymbolSelectionChanged.
                    symbolSelector._f8d0_ = new SymCtrl.CallBackDelegate(SymbolSelectionChanged);
                    initialConnectorPos = conpos;
                }
                else
                {
                    symbolSelector.Enabled = false;
                    radioButtonLeft.Enabled = radioButtonRight.Enabled = radioButtonTop.Enabled = radioButtonBottom.Enabled = false;
                }
            }
            else
            {
                groupBoxTerminator.Visible = connGroupVisible = false;
            }

            // Filling the text box raises TextBoxDesignation_TextChanged. Because the connector
            // already has that designation, the handler only enables the checkbox and does not
            // tick it.
            if (!string.IsNullOrEmpty(connector.designation))
            {
                textBoxDesignation.Text = connector.designation;
            }

            // The checkbox starts ticked only when the connector's _f3a9a_ object exists, has
            // flag1 set and is still found in the circuit by its ID.
            checkBoxDisplayDesignation.Checked = connector._f3a9a_ != null && connector._f3a9a_.GraphProps.flag1 && circ.FindComponent(connector._f3a9a_.ID) != null;
            // A connector without a designation cannot have it shown, so the checkbox stays
            // disabled until text is typed.
            checkBoxDisplayDesignation.Enabled = connector.designation != null && connector.designation.Length > 0;

            if (connector._f3a98_ != null)
            {
                // Label-control mode. It hides the designation row and the terminator group,
                // centres the label control and moves the note under the checkboxes. The same
                // condition chooses the help topic in buttonHelp_Click.
                if (!string.IsNullOrEmpty(connector._f3a98_._f13f0_) || connector._f3a98_._f3a79_)
                {
                    CheckBoxSuppressInheritedData.Visible = connector._f3a98_._f3a79_;
                    if (!connector._f3a98_._f3a79_)
                    {
                        CheckBoxDesignationOnly.Visible = true;
                        // When _f3a79_ is false the suppress checkbox is hidden, so the
                        // designation-only checkbox takes over its position.
                        CheckBoxDesignationOnly.Location = new Point(CheckBoxSuppressInheritedData.Location.X, CheckBoxSuppressInheritedData.Location.Y);
                        CheckBoxDesignationOnly.Checked = connector._f3a98_._f3a7a_;
                    }
                    textBoxDescription.Visible = labelDescription.Visible = connector._f3a98_._f3a79_;
                    labelControl._f4cca_ = 0;
                    labelControl.prj = mainFrame._f1456_(circ);
                    labelControl.circ = circ;
                    // The label control is pointed at the connector's owning component, not the
                    // connector, before _f4cd6_ loads the connector into it.
                    labelControl._f23d_ = connector.component.ID;
                    labelControl._f2780_ = mainFrame._f401_;
                    labelControl.Visible = true;
                    labelControl._f4cd6_(connector, null);
                    label1.Visible = textBoxDesignation.Visible = checkBoxDisplayDesignation.Visible = groupBoxTerminator.Visible = false;
                    labelControl.Left = (Width - labelControl.Width) / 2;

                    // Suppressing inherited data can be edited only when the component's
                    // _f34d7_._f39ce_ is set. Apply writes the flag back under the same condition.
                    if (connector.component._f34d7_._f39ce_)
                    {
                        CheckBoxSuppressInheritedData.Enabled = true;
                        CheckBoxSuppressInheritedData.Checked = connector.component._f34d7_._f3257_;
                    }
                    else
                    {
                        CheckBoxSuppressInheritedData.Enabled = false;
                    }

                    textBoxDescription.Text = connector.component.DKI.description;
                    labelNote.Location = new Point(labelControl.Location.X, CheckBoxSuppressInheritedData.Location.Y + 16);
                    labelNote.Width = labelControl.Width;
                }
                else
                {
                    labelDescription.Visible = false;
                    textBoxDescription.Visible = false;
                    CheckBoxSuppressInheritedData.Visible = false;
                    labelControl.Visible = false;
                    CheckBoxSuppressInheritedData.Visible = false;
                    label1.Visible = textBoxDesignation.Visible = checkBoxDisplayDesignation.Visible = true;
                    groupBoxTerminator.Visible = connGroupVisible;
                }
            }
            else
            {
                labelDescription.Visible = false;
                textBoxDescription.Visible = false;
                CheckBoxSuppressInheritedData.Visible = false;
                labelControl.Visible = false;
                CheckBoxSuppressInheritedData.Visible = false;
                label1.Visible = textBoxDesignation.Visible = checkBoxDisplayDesignation.Visible = true;
                groupBoxTerminator.Visible = connGroupVisible;
            }

            this.ResumeLayout();
            // Closes the bracket opened by circ._f2f44_(false) above.
            circ._f2f46_();
        }

        /// <summary>
        /// Enables the properties button only for a picker entry listed in TermType whose type is
        /// not _e1d2_. The blank entry, unknown entries and any exception leave it disabled.
        /// </summary>
        private void SymbolSelectionChanged(SymCtrl.SymbolComboBox body)
        {
            try
            {
                GalriVia.FTComponent cred = symbolSelector.SymDraw;
                if (cred != null && TermType.ContainsKey(cred))
                {
                    if (TermType[cred] == GalriVia.FTConnector.FittingType._e1d2_)
                    {
                        buttonTerminatorProperties.Enabled = false;
                        return;
                    }
                    else
                    {
                        buttonTerminatorProperties.Enabled = true;
                        return;
                    }
                }

                buttonTerminatorProperties.Enabled = false;
            }
            catch
            {
                buttonTerminatorProperties.Enabled = false;
            }
        }

        private void ButtonCancel_Click(object sender, System.EventArgs e)
        {
            mainFrame.Activate();
            Close();
        }

        /// <summary>
        /// Apply runs first, so OK saves exactly what Apply would save before the main window gets
        /// focus back.
        /// </summary>
        private void ButtonOK_Click(object sender, System.EventArgs e)
        {
            ButtonApply_Click(sender, e);
            mainFrame.Activate();
            Close();
        }

        /// <summary>
        /// Runs the setup once, on the first activation. FirstActivation is cleared before the lock
        /// is checked, so if the lock is set on the first activation, setup is skipped until
        /// FirstActivation is set to true again.
        /// </summary>
        private void Dialog_Activated(object sender, System.EventArgs e)
        {
            if (!FirstActivation)
            {
                return;
            }

            FirstActivation = false;
            try
            {
                GalriVia.FTConnector obj = circ._ff5e_(objectId);

                if (obj == null)
                {
                    Close();
                    return;
                }

                // The lock is held while Apply shows its message box and can also be set by the
                // label control through SetActivationLock. It keeps reactivation from reloading
                // the controls and discarding what the user has entered.
                if (!activationLocked)
                {
                    SetupDialog();
                }

                // After _ff61_, the connector itself is selected if it is visible, otherwise its
                // owning component. Then every view of the circuit is redrawn.
                circ._ff61_();

                if (obj.GraphProps.visible)
                {
                    obj.SelectObject();
                }
                else
                {
                    obj.component.SelectObject();
                }
                mainFrame.InvalidateAllViews(circ, true);
            }
            catch { };
        }

        private void Dialog_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            mainFrame.minorForms.Remove(this);
        }

        /// <summary>
        /// Writes the dialog state into the circuit in one of two ways, depending on which mode
        /// SetupDialog chose (labelControl.Visible). Every change sits between circ._f2f44_(false)
        /// and circ._f2f46_(), followed by a _f3009_ call with the "~ActionEditConnectorProperties"
        /// key. OK, the terminator-properties button and the label control all call this method.
        /// </summary>
        private void ButtonApply_Click(object sender, System.EventArgs e)
        {
            // Set only when the user agrees to reassign a parent symbol that lives in another
            // circuit. That circuit then gets its own bracket and its own _f3009_ call at the end.
            GalriVia.FTCircuit extern_circ = null;

            long id = objectId + 10;
            string s = String.Format("{0}-{1}-{2}", id, (3477L ^ id), (353 ^ GalriVia._c273_._f45ed_));
            string c;
            try { c = GalriVia._c273_.GetTeldevelInfo(s, 3); id = id - (75 - (c).Substring(6).ToCharArray()[0]); }
            catch { };

            // If no connector is found for this id, the dialog closes without changing anything.
            GalriVia.FTConnector connector = circ._ff5e_(id);

            if (connector == null)
            {
                Close();
                return;
            }

            circ._f2f44_(false);
            circ.SetChangedFlag();
            circ._f2fb2_();
            // Stamps the component with a new connect id and marks it changed. A failure here is
            // ignored so the rest of Apply still runs.
            try { connector.component.change_count = GalriVia.SharedResources.NewConnectId; connector.component.changed = true; }
            catch { };

            if (labelControl.Visible)
            {
                // Written only when the checkbox could be enabled (the _f39ce_ condition also used
                // in SetupDialog), so a disabled checkbox never overwrites the stored flag.
                if (connector.component._f34d7_._f39ce_)
                {
                    connector.component._f34d7_._f3257_ = CheckBoxSuppressInheritedData.Checked;
                }

                try
                {
                    GalriVia.DesignationFormat df = circ.GetDesignationFormat(prj);
                    // The label control writes its fields into the component, using the suppress
                    // flag just stored and two fields of the circuit's designation format.
                    labelControl._f4cdd_(connector.component, connector.component._f34d7_._f3257_, df._f404_, df._f405_);

                    connector.component.DKI.description = textBoxDescription.Text;

                    if (connector._f3a98_ != null)
                    {
                        // The parent-symbol prompt applies only when _f3a98_ has positive _f110e_
                        // and _f3a7c_ values. The parent is searched in this circuit first and
                        // then across the project, where finalSearchPlace reports the circuit that
                        // holds it.
                        if (connector._f3a98_._f110e_ > 0 && connector._f3a98_._f3a7c_ > 0)
                        {

                            GalriVia.FTCircuit finalSearchPlace = circ;
                            GalriVia.FTComponent intendedParentSymbol = circ.FindComponent(connector._f3a98_._f3a7c_);
                            if (intendedParentSymbol == null && prj != null)
                            {
                                intendedParentSymbol = prj.FindComponent(connector._f3a98_._f3a7c_, out finalSearchPlace);
                            }

                            // The user is asked only when that symbol already points (_f14d8_) to
                            // some other component, that is, neither to this component's ID nor to
                            // its _f9de_.
                            if (intendedParentSymbol != null && intendedParentSymbol._f34d7_._f39ce_ && 
                                intendedParentSymbol._f34d7_._f14d8_ > 0 && intendedParentSymbol._f34d7_._f14d8_ != connector.component.ID && 
                                intendedParentSymbol._f34d7_._f14d8_ != connector.component._f9de_)
                            {
                                // The lock keeps the activation that follows the message box from
                                // running SetupDialog again and overwriting the dialog's controls.
                                activationLocked = true;
                                DialogResult res = MessageBox.Show(
                                    GalriVia.SharedResources.TransProg("~QuestionMakeThisObjectParentSymbol").Replace("|",System.Environment.NewLine),
                                    "FluidDraw Professional", 
                                    MessageBoxButtons.YesNo, 
                                    MessageBoxIcon.Exclamation, 
                                    MessageBoxDefaultButton.Button1);
                                activationLocked = false;

                                if (res == DialogResult.Yes)
                                {
                                    // The other circuit is bracketed and flagged before the parent
                                    // symbol is changed, so the change is recorded there as well.
                                    if (finalSearchPlace != null && finalSearchPlace != circ)
                                    {
                                        extern_circ = finalSearchPlace;
                                        extern_circ._f2f44_(false);
                                        extern_circ.SetChangedFlag();
                                        extern_circ._f2fb2_();
                                    }

                                    intendedParentSymbol._f34d7_._f14d8_ = connector.component.ID;
                                }
                            }
                        }
                    }
                }
                catch { };

                try
                {
                    // The designation-only checkbox is visible only when _f3a79_ was false at
                    // setup, so its state is stored only in that case.
                    if (CheckBoxDesignationOnly.Visible)
                    {
                        connector._f3a98_._f3a7a_ = CheckBoxDesignationOnly.Checked;
                    }
                }
                catch { };
            }
            else
            {
                // Terminator mode. This runs on every Apply, before the chosen terminator is
                // examined.
                connector.component.GraphProps.SymbolConnectsToBlindPlug(connector, false);

                GalriVia.FTComponent termConnect = null;
                if (symbolSelector.SymDraw != null)
                {
                    // A clone of the chosen prototype goes into the circuit, never the prototype
                    // itself. Term_wo_Pin can swap in a different component to clone.
                    termConnect = symbolSelector.SymDraw.Clone(true, true, true);

                    if (Term_wo_Pin.ContainsKey(symbolSelector.SymDraw))
                    {
                        termConnect = Term_wo_Pin[symbolSelector.SymDraw].Clone(true, true, true);
                    }

                    if (connector._f3a9d_)
                    {
                        // Calls RemoveFlowMarker on the connector unless the new choice is of type _e1d2_.
                        if (!TermType.ContainsKey(symbolSelector.SymDraw) || TermType[symbolSelector.SymDraw] != GalriVia.FTConnector.FittingType._e1d2_)
                        {
                            connector.RemoveFlowMarker();
                        }
                    }

                    // The terminator currently attached to the connector, or null.
                    GalriVia.FTComponent cexist = connector._f3ab0_(circ.Components);

                    // Bottom is the default when no position button is checked.
                    GalriVia.FTConnector.Pos conpos = GalriVia.FTConnector.Pos.Bottom;
                    if (radioButtonLeft.Checked)
                    {
                        conpos = GalriVia.FTConnector.Pos.Left;
                    }
                    if (radioButtonTop.Checked)
                    {
                        conpos = GalriVia.FTConnector.Pos.Top;
                    }
                    if (radioButtonRight.Checked)
                    {
                        conpos = GalriVia.FTConnector.Pos.Right;
                    }

                    // The terminator is rebuilt only when the chosen symbol's label differs from
                    // the attached one or the position changed since setup. Otherwise Apply leaves
                    // the terminator untouched and only updates the designation.
                    if (!GalriVia.FTCompare.LabelEqual(termConnect, cexist) || conpos != initialConnectorPos)
                    {
                        if (cexist != null)
                        {
                            // If the old terminator was a member of the connector component's
                            // group, it leaves the group. When fewer than two members remain, the
                            // group is deleted and the component's parent links are cleared. For
                            // example, a group of component plus terminator drops to one member
                            // and is dissolved.
                            if (connector.component.GroupParent != null && connector.component.GroupParent.group_members.Contains(cexist))
                            {
                                connector.component.GroupParent.group_members.Remove(cexist);
                                if (connector.component.GroupParent.group_members.Count < 2)
                                {
                                    circ.Delete(connector.component.GroupParent);
                                    connector.component.GroupParent = null;
                                    connector.component.GraphProps.parent = null;
                                }
                            }

                            circ.Delete(cexist);
                            // The new terminator inherits the old one's user attributes,
                            // back-referenced object, _f127b_, _f34d7_ and designation. Because of
                            // this, a replaced terminator keeps its labels and no new terminal
                            // label is created below.
                            termConnect.UserAttributes = cexist.UserAttributes;

                            if (termConnect.DKI != null && cexist.DKI != null)
                            {
                                // The old DKI is cloned over only when the new symbol name is
                                // empty or equal to the old one. The new symbol name is kept in
                                // either case.
                                if (String.IsNullOrEmpty(termConnect.DKI.sym_name) || termConnect.DKI.sym_name == cexist.DKI.sym_name)
                                {
                                    string sn = termConnect.DKI.sym_name;
                                    termConnect.DKI = cexist.DKI.Clone(true);
                                    termConnect.DKI.sym_name = sn;
                                }
                            }

                            termConnect._f127b_ = cexist._f127b_;
                            termConnect._f34ef_ = cexist._f34ef_;
                            if (termConnect._f34ef_ != null)
                            {
                                termConnect._f34ef_.attached_object = termConnect;
                            }

                            termConnect._f34d7_ = cexist._f34d7_;
                            termConnect.designation = cexist.designation;
                        }

                        // Choosing the _e1d2_ entry attaches no terminator. The fitting type
                        // becomes None and a flow marker is added instead, while any old
                        // terminator has already been deleted.
                        if (TermType.ContainsKey(symbolSelector.SymDraw) && TermType[symbolSelector.SymDraw] == GalriVia.FTConnector.FittingType._e1d2_)
                        {
                            connector._f3a9c_ = GalriVia.FTConnector.FittingType.None;
                            connector.AddFlowMarker(circ.basic_unit, false);
                        }
                        else if (termConnect.ClassType != GalriVia.FTObject.ObjectType.NA)
                        {
                            GalriVia.FTCircuit.MarkPortClosures(circ.Components, circ.basic_unit, null);
                            if (TermType.ContainsKey(symbolSelector.SymDraw))
                            {
                                // Entries missing from TermType fall back to BlindPlug.
                                connector._f3a9c_ = TermType[symbolSelector.SymDraw];
                            }
                            else
                            {
                                connector._f3a9c_ = GalriVia.FTConnector.FittingType.BlindPlug;
                            }

                            // The dialog's position goes through the connector's RotatePosition
                            // before the terminator is attached, so the placed position can differ
                            // from the radio button that was checked.
                            conpos = connector.RotatePosition(conpos);

                            // The cloned terminator gets both scale-like fields set to 1, whatever
                            // value the prototype had, such as the 0.6 set in setup.
                            termConnect.GraphProps._f247_ = termConnect.GraphProps._f248_ = 1;

                            connector._f3ab2_(circ.Components, termConnect, conpos);

                            if (connector.component.GroupParent != null)
                            {
                                connector.component.GroupParent.RefreshLayerList();
                            }
                        }
                        else
                        {
                            // The blank NA entry means "no terminator": only the fitting type is
                            // cleared, since the old terminator was already deleted.
                            connector._f3a9c_ = GalriVia.FTConnector.FittingType.None;
                        }
                    }

                    // A terminal label is created only for a terminator added where none existed.
                    // A replacement keeps the old designation copied above.
                    if (cexist == null && termConnect != null)
                    {
                        connector.CreateTerminalLabel(termConnect, circ, prj);
                    }
                }

                // The designation text and display flag are written in terminator mode even when
                // the terminator did not change.
                GalriVia.FTComponent.CreateConnectorDesignation(circ, connector, textBoxDesignation.Text, circ._f2fd7_(prj), checkBoxDisplayDesignation.Checked, mainFrame._f1aa9_._f404_, mainFrame._f1aa9_._f405_, 0d);
            }

            // The project's changed flag is set only when the project has a circuit tree.
            if (prj != null && prj.circuit_tree != null)
            {
                prj.SetChangedFlag(circ);
            }

            circ._f3009_("~ActionEditConnectorProperties", true, false, -1L, false, false);
            circ._f2f46_();

            if (extern_circ != null)
            {
                extern_circ._f3009_("~ActionEditComponentProperties", true, false, circ._f3005_, false, false);
                extern_circ._f2f46_();
            }
        }

        bool activationLocked = false;
        /// <summary>
        /// Handed to the label control as a callback in Dialog_Load, so the label control can block
        /// reinitialisation on activation while it shows its own UI.
        /// </summary>
        public void SetActivationLock(bool do_lock)
        {
            activationLocked = do_lock;
        }

        /// <summary>
        /// Keeps the display checkbox consistent with the text. An empty text unchecks and disables
        /// it. Typing text enables it, and ticks it automatically only if the connector had no
        /// designation before, so a checkbox the user had cleared stays cleared.
        /// </summary>
        private void TextBoxDesignation_TextChanged(object sender, System.EventArgs e)
        {
            GalriVia.FTConnector connector = circ._ff5e_(objectId);

            if (connector == null)
            {
                Close();
                return;
            }

            try
            {
                if (textBoxDesignation.Text.Length > 0)
                {
                    checkBoxDisplayDesignation.Enabled = true;
                    if (connector.designation == null || connector.designation.Length < 1)
                    {
                        checkBoxDisplayDesignation.Checked = true;
                    }
                }
                else
                {
                    checkBoxDisplayDesignation.Checked = false;
                    checkBoxDisplayDesignation.Enabled = false;
                }
            }
            catch { };
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                GalriVia.FTConnector connector = circ._ff5e_(objectId);
                if (connector == null)
                {
                    Close();
                    return;
                }

                // Chooses the help topic with the same condition SetupDialog uses to switch to
                // label-control mode.
                if (connector._f3a98_ != null)
                {
                    if (!string.IsNullOrEmpty(connector._f3a98_._f13f0_) || connector._f3a98_._f3a79_)
                    {
                        GalriVia.SharedResources.OpenHelp(this, "dialog-secondary-props");
                        return;
                    }
                }

                GalriVia.SharedResources.OpenHelp(this, "dialog-con-props");
            }
            catch { };
        }

        /// <summary>
        /// Cancels the default help request and opens the topic chosen by buttonHelp_Click.
        /// </summary>
        private void HelpRequested(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Runs before the first activation, so the properties button starts disabled until
        /// SetupDialog or the picker callback enables it.
        /// </summary>
        private void Dialog_Load(object sender, System.EventArgs e)
        {
            buttonTerminatorProperties.Enabled = false;
            GalriVia.FTConnector connector = circ._ff5e_(objectId);
            if (connector == null)
            {
                Close();
                return;
            }

            // The title follows the connection type. Electric and digital connectors also relabel
            // the quantity checkboxes. A connector of none of these types keeps the designer title
            // unless its component's _f3a3c_ has _f3966_ set.
            if (connector.ConnectionType == GalriVia.FTObject.SymbolType.Pneumatic)
            {
                Text = GalriVia.SharedResources.TransProg("~PneumaticConnector");
            }
            else if (connector.ConnectionType == GalriVia.FTObject.SymbolType.Hydraulic)
            {
                Text = GalriVia.SharedResources.TransProg("~HydraulicConnector");
            }
            else if (connector.ConnectionType == GalriVia.FTObject.SymbolType.ElectricSinglePole)
            {
                Text = GalriVia.SharedResources.TransProg("~ElectricConnector, ~ElectricSinglePole", true);
            }
            else if (connector.ConnectionType == GalriVia.FTObject.SymbolType.Electric)
            {
                Text = GalriVia.SharedResources.TransProg("~ElectricConnector");
                checkBoxPressure.Text = GalriVia.SharedResources.TransProg("~ElectricVoltage");
                checkBoxFlowRate.Text = GalriVia.SharedResources.TransProg("~ElectricCurrent");
            }
            else if (connector.ConnectionType == GalriVia.FTObject.SymbolType.Digital)
            {
                Text = GalriVia.SharedResources.TransProg("~DigitalConnector");
                checkBoxPressure.Text = GalriVia.SharedResources.TransProg("~DigitalState");
            }
            else if (connector.component._f3a3c_ != null && connector.component._f3a3c_._f3966_)
            {
                Text = GalriVia.SharedResources.TransProg("~ColumnHeaderElectricContact");
            }

            // Wires the label control back to this form and the main window, including
            // ButtonApply_Click, so the label control can trigger Apply.
            labelControl._f2bd1_ = new LabelCtrl.ActivateCallBackDelegate(SetActivationLock);
            labelControl._f4ccf_ = new LabelCtrl.OpenCompPropsDelegate(mainFrame.OpenCompPropsDlg);
            labelControl._f4cd0_ = new LabelCtrl.SetCircuitViewCallBackDelegate(mainFrame.ShowCircuit);
            labelControl.ButtonApply_Click = new LabelCtrl.ButtonApply_ClickDelegate(ButtonApply_Click);

            // Gives the form a right margin equal to the OK button's left margin. With the
            // designer layout the client width becomes 345 + 12 = 357, plus half of the frame's
            // extra width.
            Width = ButtonHelp.Right + ButtonOK.Left + (Width - ClientSize.Width) / 2;

            labelDescription.Left = CheckBoxSuppressInheritedData.Left = labelControl.Left = ButtonOK.Left;
            textBoxDescription.Left = labelDescription.Right + 16;

            // Shrinks the form when the terminator group is hidden. Only the note, the buttons
            // and, if visible, the label control plus six top margins are left to fit.
            if (!groupBoxTerminator.Visible && !labelControl.Visible)
            {
                Height = groupBoxTerminator.Location.Y + labelNote.Height + ButtonOK.Height;
            }
            else if (!groupBoxTerminator.Visible && labelControl.Visible)
            {
                Height = groupBoxTerminator.Location.Y + labelNote.Height + labelControl.Height + ButtonOK.Height + 6 * ButtonOK.Margin.Top;
            }

            GalriVia.SharedResources.ReplaceHelpButton(this, ButtonHelp, new System.ComponentModel.CancelEventHandler(HelpRequested));
        }

        /// <summary>
        /// Re-rotates the prototypes and repaints the picker at once, so the preview matches the
        /// selected side.
        /// </summary>
        private void RadioButtonPosition_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateTerminatorRotation();
            symbolSelector.Invalidate(true);
            symbolSelector.Update();
        }

        /// <summary>
        /// Sets the rotation of every non-NA picker entry to the selected side: Top 180, Right 90,
        /// Left 270, and 0 when Bottom or nothing is checked. SetupDialog reverses this mapping
        /// when it reads an attached terminator.
        /// </summary>
        private void UpdateTerminatorRotation()
        {
            GalriVia.FTComponent comp;
            for (int i = 0; i < symbolSelector.items.Count; i++)
            {
                comp = (GalriVia.FTComponent)symbolSelector.items[i];

                if (comp.ClassType != GalriVia.FTObject.ObjectType.NA)
                {
                    if (radioButtonTop.Checked)
                    {
                        comp.GraphProps.rotation = 180;
                    }
                    else if (radioButtonRight.Checked)
                    {
                        comp.GraphProps.rotation = 90;
                    }
                    else if (radioButtonLeft.Checked)
                    {
                        comp.GraphProps.rotation = 270;
                    }
                    else
                    {
                        comp.GraphProps.rotation = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Applies first so the circuit holds the chosen terminator, then opens that terminator's
        /// own property dialog and closes this one. If no terminator is attached after Apply, the
        /// dialog stays open, and any exception is ignored.
        /// </summary>
        private void ButtonTerminatorProperties_Click(object sender, System.EventArgs e)
        {
            try
            {
                GalriVia.FTConnector connector = circ._ff5e_(objectId);

                if (connector == null)
                {
                    Close();
                    return;
                }

                ButtonApply_Click(sender, e);

                GalriVia.FTComponent comp = connector._f3ab0_(circ.Components);

                if (comp != null)
                {
                    mainFrame.Activate();
                    // The terminator is looked up again by ID through circ._f2fe1_ before it is
                    // selected and opened.
                    GalriVia.FTObject o = circ._f2fe1_(comp.ID);
                    if (o != null && o is GalriVia.FTComponent)
                    {
                        comp = (GalriVia.FTComponent)o;
                        comp.SelectObject();
                        mainFrame.OpenCompPropsDlg(circ, comp, this);
                        Close();
                    }
                }
            }
            catch { };
        }


        /// <summary>
        /// Disposes the designer container when the form is disposed.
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
        /// Designer layout. All texts are "~" keys replaced in the constructor. The picker and the
        /// four position buttons sit inside groupBoxTerminator, and the three bottom-left buttons
        /// are anchored to the bottom edge.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(ConnectorPropertiesDialog));
            this.ButtonApply = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxDesignation = new System.Windows.Forms.TextBox();
            this.symbolSelector = new SymCtrl.SymbolComboBox();
            this.checkBoxDisplayDesignation = new System.Windows.Forms.CheckBox();
            this.ButtonHelp = new System.Windows.Forms.Button();
            this.labelControl = new LabelCtrl._c2a6_();
            this.groupBoxTerminator = new System.Windows.Forms.GroupBox();
            this.buttonTerminatorProperties = new System.Windows.Forms.Button();
            this.radioButtonBottom = new System.Windows.Forms.RadioButton();
            this.radioButtonLeft = new System.Windows.Forms.RadioButton();
            this.radioButtonRight = new System.Windows.Forms.RadioButton();
            this.radioButtonTop = new System.Windows.Forms.RadioButton();
            this.CheckBoxSuppressInheritedData = new System.Windows.Forms.CheckBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelNote = new System.Windows.Forms.Label();
            this.groupBoxQuantityValues = new System.Windows.Forms.GroupBox();
            this.checkBoxFlowRate = new System.Windows.Forms.CheckBox();
            this.checkBoxPressure = new System.Windows.Forms.CheckBox();
            this.CheckBoxDesignationOnly = new System.Windows.Forms.CheckBox();
            this.groupBoxTerminator.SuspendLayout();
            this.groupBoxQuantityValues.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonApply
            // 
            this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonApply.Location = new System.Drawing.Point(174, 254);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.Size = new System.Drawing.Size(90, 23);
            this.ButtonApply.TabIndex = 10;
            this.ButtonApply.Text = "~ButtonApply";
            this.ButtonApply.UseVisualStyleBackColor = true;
            this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(93, 254);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 9;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(12, 254);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 8;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "~ObjectID";
            // 
            // textBoxDesignation
            // 
            this.textBoxDesignation.Location = new System.Drawing.Point(104, 20);
            this.textBoxDesignation.Name = "textBoxDesignation";
            this.textBoxDesignation.Size = new System.Drawing.Size(79, 20);
            this.textBoxDesignation.TabIndex = 1;
            this.textBoxDesignation.TextChanged += new System.EventHandler(this.TextBoxDesignation_TextChanged);
            // 
            // symbolSelector
            // 
            this.symbolSelector.Location = new System.Drawing.Point(68, 37);
            this.symbolSelector.Name = "symbolSelector";
            this.symbolSelector.SymDraw = null;
            this.symbolSelector.Size = new System.Drawing.Size(68, 38);
            this.symbolSelector.TabIndex = 0;
            // 
            // checkBoxDisplayDesignation
            // 
            this.checkBoxDisplayDesignation.AutoSize = true;
            this.checkBoxDisplayDesignation.Location = new System.Drawing.Point(191, 22);
            this.checkBoxDisplayDesignation.Name = "checkBoxDisplayDesignation";
            this.checkBoxDisplayDesignation.Size = new System.Drawing.Size(81, 17);
            this.checkBoxDisplayDesignation.TabIndex = 2;
            this.checkBoxDisplayDesignation.Text = "~DoDisplay";
            this.checkBoxDisplayDesignation.UseVisualStyleBackColor = true;
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ButtonHelp.Location = new System.Drawing.Point(270, 254);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(75, 23);
            this.ButtonHelp.TabIndex = 11;
            this.ButtonHelp.Text = "~ButtonHelp";
            this.ButtonHelp.UseVisualStyleBackColor = true;
            this.ButtonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // labelControl
            // 
            this.labelControl.Location = new System.Drawing.Point(245, 39);
            this.labelControl.Margin = new System.Windows.Forms.Padding(0);
            this.labelControl.Name = "labelControl";
            this.labelControl.Size = new System.Drawing.Size(272, 93);
            this.labelControl.TabIndex = 6;
            // 
            // groupBoxTerminator
            // 
            this.groupBoxTerminator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxTerminator.Controls.Add(this.buttonTerminatorProperties);
            this.groupBoxTerminator.Controls.Add(this.radioButtonBottom);
            this.groupBoxTerminator.Controls.Add(this.radioButtonLeft);
            this.groupBoxTerminator.Controls.Add(this.radioButtonRight);
            this.groupBoxTerminator.Controls.Add(this.radioButtonTop);
            this.groupBoxTerminator.Controls.Add(this.symbolSelector);
            this.groupBoxTerminator.Location = new System.Drawing.Point(15, 101);
            this.groupBoxTerminator.Name = "groupBoxTerminator";
            this.groupBoxTerminator.Size = new System.Drawing.Size(204, 141);
            this.groupBoxTerminator.TabIndex = 3;
            this.groupBoxTerminator.TabStop = false;
            this.groupBoxTerminator.Text = "~ConnectionTerminator";
            // 
            // buttonTerminatorProperties
            // 
            this.buttonTerminatorProperties.Location = new System.Drawing.Point(6, 110);
            this.buttonTerminatorProperties.Name = "buttonTerminatorProperties";
            this.buttonTerminatorProperties.Size = new System.Drawing.Size(192, 23);
            this.buttonTerminatorProperties.TabIndex = 5;
            this.buttonTerminatorProperties.Text = "~ButtonProperties";
            this.buttonTerminatorProperties.UseVisualStyleBackColor = true;
            this.buttonTerminatorProperties.Click += new System.EventHandler(this.ButtonTerminatorProperties_Click);
            // 
            // radioButtonBottom
            // 
            this.radioButtonBottom.AutoSize = true;
            this.radioButtonBottom.Location = new System.Drawing.Point(95, 81);
            this.radioButtonBottom.Name = "radioButtonBottom";
            this.radioButtonBottom.Size = new System.Drawing.Size(14, 13);
            this.radioButtonBottom.TabIndex = 3;
            this.radioButtonBottom.TabStop = true;
            this.radioButtonBottom.UseVisualStyleBackColor = true;
            this.radioButtonBottom.CheckedChanged += new System.EventHandler(this.RadioButtonPosition_CheckedChanged);
            // 
            // radioButtonLeft
            // 
            this.radioButtonLeft.AutoSize = true;
            this.radioButtonLeft.Location = new System.Drawing.Point(48, 50);
            this.radioButtonLeft.Name = "radioButtonLeft";
            this.radioButtonLeft.Size = new System.Drawing.Size(14, 13);
            this.radioButtonLeft.TabIndex = 4;
            this.radioButtonLeft.TabStop = true;
            this.radioButtonLeft.UseVisualStyleBackColor = true;
            this.radioButtonLeft.CheckedChanged += new System.EventHandler(this.RadioButtonPosition_CheckedChanged);
            // 
            // radioButtonRight
            // 
            this.radioButtonRight.AutoSize = true;
            this.radioButtonRight.Location = new System.Drawing.Point(142, 50);
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.Size = new System.Drawing.Size(14, 13);
            this.radioButtonRight.TabIndex = 2;
            this.radioButtonRight.TabStop = true;
            this.radioButtonRight.UseVisualStyleBackColor = true;
            this.radioButtonRight.CheckedChanged += new System.EventHandler(this.RadioButtonPosition_CheckedChanged);
            // 
            // radioButtonTop
            // 
            this.radioButtonTop.AutoSize = true;
            this.radioButtonTop.Location = new System.Drawing.Point(95, 18);
            this.radioButtonTop.Name = "radioButtonTop";
            this.radioButtonTop.Size = new System.Drawing.Size(14, 13);
            this.radioButtonTop.TabIndex = 1;
            this.radioButtonTop.TabStop = true;
            this.radioButtonTop.UseVisualStyleBackColor = true;
            this.radioButtonTop.CheckedChanged += new System.EventHandler(this.RadioButtonPosition_CheckedChanged);
            // 
            // CheckBoxSuppressInheritedData
            // 
            this.CheckBoxSuppressInheritedData.AutoSize = true;
            this.CheckBoxSuppressInheritedData.Location = new System.Drawing.Point(251, 135);
            this.CheckBoxSuppressInheritedData.Name = "CheckBoxSuppressInheritedData";
            this.CheckBoxSuppressInheritedData.Size = new System.Drawing.Size(172, 17);
            this.CheckBoxSuppressInheritedData.TabIndex = 7;
            this.CheckBoxSuppressInheritedData.Text = "~OptionSuppressInheritedData";
            this.CheckBoxSuppressInheritedData.UseVisualStyleBackColor = true;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(341, 12);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(173, 20);
            this.textBoxDescription.TabIndex = 5;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(242, 15);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(93, 13);
            this.labelDescription.TabIndex = 4;
            this.labelDescription.Text = "~LabelDescription";
            // 
            // labelNote
            // 
            this.labelNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNote.Location = new System.Drawing.Point(9, 43);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(230, 55);
            this.labelNote.TabIndex = 12;
            this.labelNote.Text = "~NoteConnectorDescriptionsVisibility";
            this.labelNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBoxQuantityValues
            // 
            this.groupBoxQuantityValues.Controls.Add(this.checkBoxFlowRate);
            this.groupBoxQuantityValues.Controls.Add(this.checkBoxPressure);
            this.groupBoxQuantityValues.Location = new System.Drawing.Point(351, 173);
            this.groupBoxQuantityValues.Name = "groupBoxQuantityValues";
            this.groupBoxQuantityValues.Size = new System.Drawing.Size(168, 69);
            this.groupBoxQuantityValues.TabIndex = 13;
            this.groupBoxQuantityValues.TabStop = false;
            this.groupBoxQuantityValues.Text = "~LabelShowQuantityValues";
            this.groupBoxQuantityValues.Visible = false;
            // 
            // checkBoxFlowRate
            // 
            this.checkBoxFlowRate.AutoSize = true;
            this.checkBoxFlowRate.Location = new System.Drawing.Point(6, 42);
            this.checkBoxFlowRate.Name = "checkBoxFlowRate";
            this.checkBoxFlowRate.Size = new System.Drawing.Size(117, 17);
            this.checkBoxFlowRate.TabIndex = 0;
            this.checkBoxFlowRate.Text = "~PhysicalFlowRate";
            this.checkBoxFlowRate.UseVisualStyleBackColor = true;
            // 
            // checkBoxPressure
            // 
            this.checkBoxPressure.AutoSize = true;
            this.checkBoxPressure.Location = new System.Drawing.Point(6, 19);
            this.checkBoxPressure.Name = "checkBoxPressure";
            this.checkBoxPressure.Size = new System.Drawing.Size(113, 17);
            this.checkBoxPressure.TabIndex = 0;
            this.checkBoxPressure.Text = "~PhysicalPressure";
            this.checkBoxPressure.UseVisualStyleBackColor = true;
            // 
            // CheckBoxDesignationOnly
            // 
            this.CheckBoxDesignationOnly.AutoSize = true;
            this.CheckBoxDesignationOnly.Location = new System.Drawing.Point(251, 151);
            this.CheckBoxDesignationOnly.Name = "CheckBoxDesignationOnly";
            this.CheckBoxDesignationOnly.Size = new System.Drawing.Size(229, 17);
            this.CheckBoxDesignationOnly.TabIndex = 14;
            this.CheckBoxDesignationOnly.Text = "~OptionDisplayConnectionDesignationOnly";
            this.CheckBoxDesignationOnly.UseVisualStyleBackColor = true;
            this.CheckBoxDesignationOnly.Visible = false;
            // 
            // ConnectorPropertiesDialog
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(526, 289);
            this.Controls.Add(this.CheckBoxDesignationOnly);
            this.Controls.Add(this.groupBoxQuantityValues);
            this.Controls.Add(this.labelNote);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.CheckBoxSuppressInheritedData);
            this.Controls.Add(this.labelControl);
            this.Controls.Add(this.groupBoxTerminator);
            this.Controls.Add(this.textBoxDesignation);
            this.Controls.Add(this.checkBoxDisplayDesignation);
            this.Controls.Add(this.ButtonHelp);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ButtonApply);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectorPropertiesDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleConnector";
            this.Activated += new System.EventHandler(this.Dialog_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Dialog_FormClosed);
            this.Load += new System.EventHandler(this.Dialog_Load);
            this.groupBoxTerminator.ResumeLayout(false);
            this.groupBoxTerminator.PerformLayout();
            this.groupBoxQuantityValues.ResumeLayout(false);
            this.groupBoxQuantityValues.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

      // the names the main window uses for these members
      public bool _f3c0_ { get { return FirstActivation; } set { FirstActivation = value; } }
      /// <summary>
      /// Alias of ObjectId under the name the main window uses.
      /// </summary>
      public long _f23e_ { get { return ObjectId; } }
    }
}
