/*
 * Edits the OPC bindings stored on component parameters, either for one Circuit or for every
 * circuit enumerated from Node. Node wins when both are set. When the control loads, Init sizes
 * the scroll panel and stacks one OpcLinkPropertyControl row for each parameter whose opc is
 * non-null. Rows can then be added, and each row can remove itself through the RemoveControl
 * callback. Apply clears the bindings on the matching components and writes new ones from the
 * rows. Before changing a circuit it prepares undo and holds the circuit's drawing, and at the end
 * it creates the actions and releases the drawing. A ComponentID above zero narrows both loading
 * and clearing to that one component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CompCtrls
{
    public class OpcLinkListControl : UserControl
    {
        /// <summary>
        /// Project is used only in Apply, to find a row's component when Node is set and Circuit
        /// does not contain it. If Project is null there, the inner catch skips that row.
        /// </summary>
        public GalriVia.FTProject Project { get; set; }
        public GalriVia.FTTreeNode Node { get; set; }
        public GalriVia.FTCircuit Circuit { get; set; }

        /// <summary>
        /// Zero or below means every component of the circuit, and above zero means only the
        /// component with this ID. Each new row receives this value too.
        /// </summary>
        public long ComponentID { get; set; }

        /// <summary>
        /// Circuits whose drawing was held by BeginUpdate and which Apply later releases with
        /// EndUpdate. Entries stay between calls, so a circuit that is already listed is not held
        /// or flagged again.
        /// </summary>
        private List<GalriVia.FTCircuit> _circs_changed_ = new List<GalriVia.FTCircuit>();
        /// <summary>
        /// Circuits that have had PrepareUndo called. Apply creates one action per entry, in list
        /// order, and the first entry is the one the others link to.
        /// </summary>
        private List<GalriVia.FTCircuit> _circs_undo_ = new List<GalriVia.FTCircuit>();
        /// <summary>
        /// Registers each circuit at most once per list. On first touch the drawing is held
        /// (BeginUpdate) and the changed flag is set. PrepareUndo runs before Apply modifies any parameter.
        /// Exceptions are swallowed so one circuit cannot stop the others.
        /// </summary>
        private void SaveChangedAndUndo(List<GalriVia.FTCircuit> circs_changed, List<GalriVia.FTCircuit> circs_undo, GalriVia.FTCircuit circ)
        {
            try
            {
                if (!circs_changed.Contains(circ))
                {
                    circ.BeginUpdate(false);
                    circ.SetChangedFlag();
                    circs_changed.Add(circ);
                }
                if (!circs_undo.Contains(circ))
                {
                    circs_undo.Add(circ);
                    circ.PrepareUndo();
                }
            }
            catch
            {
            }
        }

        public OpcLinkListControl()
        {
            InitializeComponent();
            // Enabling does not make the button visible: InitializeComponent sets Visible to
            // false, so it stays hidden unless the host shows it.
            this.buttonRemove.Enabled = true;
        }

        /// <summary>
        /// Returns false when Load has not yet run Init, or when an exception escapes the outer
        /// try. A failure on a single row is swallowed, so true does not mean that every row was
        /// written.
        /// </summary>
        public bool Apply()
        {
            if (!init_done)
            {
                return false;
            }

            try
            {
                // This is a clear-then-rebuild step, so a row removed from the panel drops its
                // link. A ComponentID greater than zero limits the clearing to that component in
                // both modes.
                if (this.Node != null)
                {
                    foreach (GalriVia.FTCircuit circ in this.Node)
                    {
                        SaveChangedAndUndo(_circs_changed_, _circs_undo_, circ);
                        //clear all settings
                        foreach (GalriVia.FTComponent comp in circ.Components)
                        {
                            // This is the same filter as the Circuit branch below, written as one
                            // condition. Components without a Parameter table are skipped.
                            if (((this.ComponentID <= 0) || (this.ComponentID == comp.ID)) && (comp.StdPart.Parameter != null))
                            {
                                foreach (GalriVia.FTKB.KBClass.FTParameter param in comp.StdPart.Parameter.Values)
                                {
                                    param.opc = null;
                                }
                            }
                        }
                    }
                }
                else if (this.Circuit != null)
                {
                    SaveChangedAndUndo(_circs_changed_, _circs_undo_, this.Circuit);
                    //clear all settings 
                    foreach (GalriVia.FTComponent comp in this.Circuit.Components)
                    {
                        if ((this.ComponentID <= 0) || (this.ComponentID == comp.ID))
                        {
                            if (comp.StdPart.Parameter != null)
                            {
                                foreach (GalriVia.FTKB.KBClass.FTParameter param in comp.StdPart.Parameter.Values)
                                {
                                    param.opc = null;
                                }
                            }
                        }
                    }
                }

                // Rows are read in the panel's Controls order. Any control that is not an
                // OpcLinkPropertyControl is ignored.
                foreach (Control ctrl in this.panel_props_.Controls)
                {
                    OpcLinkPropertyControl comp_prop = ctrl as OpcLinkPropertyControl;
                    if (comp_prop != null)
                    {
                        string key = comp_prop.Key;

                        //opc. stuff
                        string group = comp_prop.ServerName;
                        string itemid = comp_prop.Item;
                        string browsename = comp_prop.Display;

                        double factor = comp_prop.Factor;
                        double offset = comp_prop.Offset;
                        bool active_scan = comp_prop.Active;
                        try
                        {
                            long component_id = comp_prop.LinkedComponentID;
                            // A row whose LinkedComponentID is zero or negative writes nothing, so
                            // its binding stays cleared.
                            if (component_id > 0)
                            {
                                GalriVia.FTComponent comp = null;
                                if (this.Circuit != null)
                                {
                                    // The search tries Circuit first. The project-wide search runs
                                    // only when Node is set, so in single-circuit mode a component
                                    // outside Circuit is never found and the row is skipped.
                                    comp = this.Circuit.FindComponent(component_id);
                                }
                                if ((comp == null) && (this.Node != null))
                                {
                                    GalriVia.FTCircuit ccc;
                                    comp = this.Project.FindComponent(component_id, out ccc);
                                }

                                if (comp != null)
                                {
                                    string prop_name = key;
                                    // The parameter name is the text after the last dot. For
                                    // example, "Motor.Speed" gives ind2 = 5 and the name "Speed".
                                    // A key with no dot, or with its only dot at index 0, gives
                                    // null and the row is skipped.
                                    int ind2 = prop_name.LastIndexOf('.');
                                    string param_name = null;
                                    if (ind2 > 0)
                                    {
                                        param_name = prop_name.Substring(ind2 + 1);
                                    }

                                    GalriVia.FTKB.KBClass.FTParameter param = null;
                                    if (param_name != null)
                                    {
                                        param = comp.StdPart.FindParameter(param_name);
                                        if (param != null)
                                        {
                                            // Each null check keeps the value as it is, so the
                                            // binding gets ServerName as its group, Display as its
                                            // browse name and Item as its item id, with nulls
                                            // passed through.
                                            string opc_group = null;
                                            if (group != null)
                                            {
                                                opc_group = group;
                                            }
                                            string opc_browsename = null;
                                            if (browsename != null)
                                            {
                                                opc_browsename = browsename;
                                            }
                                            string opc_itemid = null;
                                            if (itemid != null)
                                            {
                                                opc_itemid = itemid;
                                            }
                                            double F = factor;
                                            double Offs = offset;

                                            // Each assignment replaces the parameter's binding. If
                                            // two rows target the same parameter, the row that
                                            // comes later in the panel wins.
                                            param.opc = new GalriVia.FTKB.KBClass.FTParameter.OpcBinding(opc_group, opc_browsename, opc_itemid, F, Offs, active_scan);
                                        }
                                    }
                                }
                            }

                        }
                        catch
                        {
                        }


                    }
                }

                try
                {
                    // The first circuit passes -1. Every later circuit passes the first circuit's
                    // ActionId, which ties all actions to that one. All actions are created before
                    // any changed circuit's drawing is released (EndUpdate).
                    GalriVia.FTCircuit last_circ = null;
                    foreach (GalriVia.FTCircuit circ in _circs_undo_)
                    {
                        if (last_circ == null)
                        {
                            circ.CreateAction("~ActionEditComponentProperties", true, false, -1, false, false);
                            last_circ = circ;
                        }
                        else
                        {
                            circ.CreateAction("~ActionEditComponentProperties", true, false, last_circ.ActionId, false, false);
                        }
                    }
                    foreach (GalriVia.FTCircuit circ in _circs_changed_)
                    {
                        // This runs only after every action has been created, so each held drawing
                        // is released once the undo data is complete.
                        circ.EndUpdate();
                    }
                }
                catch
                {
                }

                return true;
            }
            catch
            {
            }
            return false;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                AddRow();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The new row goes below the lowest existing row. For example, rows at Top 0 and 30, each
        /// 30 high, give max_bottom 60. max_width ends up as the width of the last control visited.
        /// With an empty panel both stay 0, so the row starts at y 0 with the panel's width.
        /// </summary>
        private void AddRow()
        {
            try
            {
                // Get max. Bottom and with
                int max_bottom = 0;
                int max_width = 0;
                foreach (Control ctrl in this.panel_props_.Controls)
                {
                    max_width = ctrl.Width;
                    if (ctrl.Bottom > max_bottom)
                    {
                        max_bottom = ctrl.Bottom;
                    }
                }
                this.panel_props_.SuspendLayout();
                // A new row has no component, no parameter name and a default binding. It writes
                // nothing in Apply until its LinkedComponentID is above zero.
                OpcLinkPropertyControl new_prop = this.NewPropertyControl(max_bottom, null, null, new GalriVia.FTKB.KBClass.FTParameter.OpcBinding());
                if (max_width > 0)
                {
                    new_prop.Width = max_width;
                }
                this.panel_props_.Controls.Add(new_prop);

                this.panel_props_.ResumeLayout();
                // Scrolling brings the new row into view when it lies below the visible part of
                // the auto-scrolling panel.
                this.panel_props_.ScrollControlIntoView(new_prop);
            }
            catch
            {
            }
        }

        /// <summary>
        /// This is set at the end of Init even when Init throws, so Apply works once Load has run,
        /// even with only part of the rows loaded.
        /// </summary>
        private bool init_done = false;
        private void Init(object sender, EventArgs e)
        {
            List<OpcLinkPropertyControl> prop_ctrls = new List<OpcLinkPropertyControl>();
            try
            {
                // The Add button sits at the bottom of the client area and the panel fills the
                // space above it. For the designer size 479x323 with default margins of 3, the
                // button's Top becomes 323-23-3 = 297, the panel's width 479-3-3 = 473 and its
                // height 297-3-3 = 291.
                this.buttonAdd.Top = this.ClientSize.Height - buttonAdd.Height - buttonAdd.Margin.Bottom;
                this.panel_props_.Width = this.Width - this.panel_props_.Margin.Left - this.panel_props_.Margin.Right;
                this.panel_props_.Height = this.buttonAdd.Top - this.panel_props_.Margin.Top - this.panel_props_.Margin.Bottom;

                int y = 0;


                if (this.Node != null)
                {
                    foreach (GalriVia.FTCircuit circ in this.Node)
                    {
                        _init_circ_(circ, prop_ctrls, ref y);
                    }
                }
                else if (Circuit != null)
                {
                    _init_circ_(Circuit, prop_ctrls, ref y);
                }

                // All rows are added in one batch, and ResumeLayout(false) defers the layout pass
                // instead of forcing it right away.
                if (prop_ctrls.Count > 0)
                {
                    this.panel_props_.SuspendLayout();
                    this.panel_props_.Controls.AddRange(prop_ctrls.ToArray());
                    this.panel_props_.ResumeLayout(false);
                }
            }
            catch
            {
            }
            init_done = true;
        }

        /// <summary>
        /// Adds one row per bound parameter, placed at y, and advances y by the row's height. y is
        /// passed by reference, so rows from several circuits of a Node continue one stack. An
        /// exception stops the rest of this circuit, but rows already in prop_ctrls stay.
        /// </summary>
        private void _init_circ_(GalriVia.FTCircuit prj_circ, List<OpcLinkPropertyControl> prop_ctrls, ref int y)
        {
            try
            {
                foreach (GalriVia.FTComponent comp in prj_circ.Components)
                {
                    if ((this.ComponentID<=0) || (comp.ID==this.ComponentID))
                    {
                        if (comp.StdPart.Parameter != null)
                        {
                            foreach(GalriVia.FTKB.KBClass.FTParameter param in comp.StdPart.Parameter.Values)
                            {
                                if (param.opc != null)
                                {
                                    GalriVia.FTKB.KBClass.FTParameter.OpcBinding p = param.opc;
                                    var new_prop = NewPropertyControl(y, comp, param.name, p);
                                    y += new_prop.Height;
                                    prop_ctrls.Add(new_prop);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        [System.ComponentModel.Description("Occurs right before the browse variables dialog of a variable control is opened.")]
        public event EventHandler BeforeBrowseVariables;
        [System.ComponentModel.Description("Callback to lock/unlock the parent dialog.")]
        public Action<bool> LockParentDialog { get; set; }

        /// <summary>
        /// Every row gets this control's Circuit, Project, Node and ComponentID, plus the
        /// RemoveControl callback. Its width matches the panel and its Top/Left/Right anchor lets
        /// it stretch when the panel resizes.
        /// </summary>
        private OpcLinkPropertyControl NewPropertyControl(int y, GalriVia.FTComponent comp, string param_name, GalriVia.FTKB.KBClass.FTParameter.OpcBinding props)
        {
            var ctrl = new OpcLinkPropertyControl(comp, param_name, props);
            ctrl.RemoveControl = new OpcLinkPropertyControl.RemoveDelegate(RemoveControl);
            ctrl.Circuit = this.Circuit;
            ctrl.Project = this.Project;
            ctrl.Node = this.Node;
            ctrl.ComponentID = this.ComponentID;
            ctrl.AutoScroll = true;
            ctrl.Location = new System.Drawing.Point(0, y);
            ctrl.Size = new System.Drawing.Size(this.panel_props_.Width, ctrl.Height);
            ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            if (this.BeforeBrowseVariables != null)
            {
                ctrl.BeforeBrowseVariables += this.BeforeBrowseVariables;
            }
            ctrl.LockParentDialog = this.LockParentDialog;
            return ctrl;
        }

        /// <summary>
        /// Called by a row to remove itself. The remaining rows are then restacked from 0 in
        /// Controls order. For example, rows 30 high at 0, 30 and 60 with the middle one removed
        /// end up at 0 and 30.
        /// </summary>
        private void RemoveControl(OpcLinkPropertyControl del_ctrl)
        {
            try
            {
                this.panel_props_.SuspendLayout();
                this.panel_props_.Controls.Remove(del_ctrl);

                int y = 0;
                foreach (Control ctrl in this.panel_props_.Controls)
                {
                    ctrl.Top = y;
                    y += ctrl.Height;
                }

                this.panel_props_.ResumeLayout();
            }
            catch
            {
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Control.Focused is true only when the row control itself holds input focus, not
                // when one of its child controls does. Only the first such row is removed, and the
                // remaining rows are not restacked.
                foreach(Control ctrl in this.panel_props_.Controls)
                {
                    if (ctrl.Focused)
                    {
                        this.panel_props_.Controls.Remove(ctrl);
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        private void Resize_properties(object sender, EventArgs e)
        {

        }

        private System.ComponentModel.IContainer components = null;
        private Button buttonAdd;
        private Button buttonRemove;
        private Panel panel_props_;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Load is wired to Init, which builds the rows. Resize is wired to Resize_properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.panel_props_ = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonAdd.Location = new System.Drawing.Point(3, 297);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(99, 23);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.Text = "~ButtonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonRemove.Location = new System.Drawing.Point(108, 297);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(99, 23);
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.Text = "~ButtonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Visible = false;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // panel_props_
            // 
            this.panel_props_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel_props_.AutoScroll = true;
            this.panel_props_.Location = new System.Drawing.Point(3, 3);
            this.panel_props_.Name = "panel_props_";
            this.panel_props_.Size = new System.Drawing.Size(473, 288);
            this.panel_props_.TabIndex = 5;
            // 
            // OpcLinkListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel_props_);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonAdd);
            this.Name = "OpcLinkListControl";
            this.Size = new System.Drawing.Size(479, 323);
            this.Load += new System.EventHandler(this.Init);
            this.Resize += new System.EventHandler(this.Resize_properties);
            this.ResumeLayout(false);
        }
    }
}
