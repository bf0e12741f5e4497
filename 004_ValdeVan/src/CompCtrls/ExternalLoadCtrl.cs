/*
 * Edits two external friction coefficients, mu_B_ext and mu_M_ext, either typed by hand or taken
 * from a fixed preset table chosen in a combo box. Each property setter shows its parameter's
 * value in a text box. Every text change runs OnSetValue on both boxes, which checks them and
 * writes accepted numbers back into the parameters. On load, UpdateMaterialSelection picks the
 * preset that matches mu_B_ext, and radioButton_CheckedChanged then enables either the combo or
 * the text boxes. Picking a preset writes its numbers into the boxes, and through their
 * TextChanged events into the parameters. Exceptions raised on these paths are caught and dropped.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace CompCtrls
{
    public class ExternalLoadCtrl : UserControl
    {
        /// <summary>
        /// The setter stores the parameter first and then writes its value with G12 into txtMUB, so
        /// 0.15 shows as "0.15" and 1/3 as "0.333333333333". That text change starts OnSetValue for
        /// both boxes. A null value still replaces the field, but the thrown exception leaves the
        /// box text unchanged.
        /// </summary>
        public GalriVia.FTKB.KBClass.FTParameterReal mu_B_ext
        {
            get { return mu_B_ext_id; }
            set
            {
                try
                {
                    mu_B_ext_id = value;
                    txtMUB.Text = String.Format(GalriVia.SharedResources._f138_, "{0:G12}", mu_B_ext.GetValue(null));
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Works like mu_B_ext but for txtMUM; the text change again checks both boxes.
        /// </summary>
        public GalriVia.FTKB.KBClass.FTParameterReal mu_M_ext
        {
            get { return mu_M_ext_id; }
            set
            {
                try
                {
                    mu_M_ext_id = value;
                    txtMUM.Text = String.Format(GalriVia.SharedResources._f138_, "{0:G12}", mu_M_ext.GetValue(null));
                }
                catch
                { }
            }
        }

        public ExternalLoadCtrl()
        {
            InitializeComponent();

            // Runs after InitializeComponent, because the combo items are only added there.
            GalriVia.SharedResources.TranslateComboItems(comboMaterial);
        }


        /// <summary>
        /// Setting the properties after load does not redo the preset match;
        /// UpdateMaterialSelection is public so it can be called again.
        /// </summary>
        private void ExternalLoadCtrl_Load(object sender,
                                           EventArgs e)
        {
            UpdateMaterialSelection();
        }

        /// <summary>
        /// Selects the first preset whose muB matches the current mu_B_ext within 1e-8. Only muB is
        /// compared. If nothing matches, index 0 stays selected with the combo disabled, and manual
        /// entry is checked.
        /// </summary>
        public void UpdateMaterialSelection()
        {
            // Keeps radioButton_CheckedChanged from acting while the checks below change; the
            // reset after the try block is always reached, since every exception is caught.
            updatingSelection = true;
            try
            {
                comboMaterial.Enabled = false;
                // Sets the fallback state while the combo is disabled, so
                // comboMaterial_SelectedIndexChanged ignores this change and writes nothing to the
                // boxes.
                comboMaterial.SelectedIndex = 0;
                radioButtonEnterManually.Checked = true;

                for (int i = 0; i < MuExtVals.Count; i++)
                {
                    // For example, a muB of 0.15000000001 is within 1e-8 of preset 0 and selects
                    // it, but 0.1501 matches nothing and leaves manual entry. Because only muB is
                    // compared, the later combo handler writes the preset's muM into txtMUM.
                    if (Math.Abs(mu_B_ext_id.GetMoUnitValue() - MuExtVals[i].muB) < 1e-08)
                    {
                        comboMaterial.Enabled = true;
                        comboMaterial.SelectedIndex = i;
                        radioButtonSelectMaterial.Checked = true;
                        break;
                    }
                }
            }
            catch (Exception)
            { }
            updatingSelection = false;

            // Applies the enable states for whichever radio button ended up checked. When a preset
            // matched, this also rewrites both boxes from that preset.
            radioButton_CheckedChanged(this, EventArgs.Empty);
        }



        /// <summary>
        /// Wired only to radioButtonSelectMaterial. Both radio buttons sit in the same group box,
        /// so checking either one changes this button and raises the event.
        /// </summary>
        private void radioButton_CheckedChanged(object sender,
                                                EventArgs e)
        {
            if (updatingSelection)
            {
                return;
            }

            try
            {
                if (radioButtonSelectMaterial.Checked)
                {
                    labelMUB.Enabled = labelMUM.Enabled = false;
                    txtMUB.Enabled = txtMUM.Enabled = false;

                    comboMaterial.Enabled = true;

                    // Pushes the selected preset's values into the boxes right away, because
                    // switching to a preset does not change SelectedIndex.
                    comboMaterial_SelectedIndexChanged(comboMaterial, new EventArgs());
                }
                else
                {
                    labelMUB.Enabled = labelMUM.Enabled = true;
                    txtMUB.Enabled = txtMUM.Enabled = true;

                    comboMaterial.Enabled = false;
                }
            }
            catch (Exception)
            { }
        }

        private void comboMaterial_SelectedIndexChanged(object sender,
                                                        EventArgs e)
        {
            try
            {
                double mub = 0.0, mum = 0.0;
                if (comboMaterial.Enabled)
                {
                    int i = comboMaterial.SelectedIndex;
                    // ContainsKey skips indexes without a preset, such as -1 when nothing is
                    // selected.
                    if (MuExtVals.ContainsKey(i))
                    {
                        mub = MuExtVals[i].muB;
                        mum = MuExtVals[i].muM;

                        // Setting these texts raises TextChanged, which stores the preset values
                        // in both parameters through OnSetValue.
                        txtMUB.Text = String.Format(GalriVia.SharedResources._f138_, "{0:G12}", mub);
                        txtMUM.Text = String.Format(GalriVia.SharedResources._f138_, "{0:G12}", mum);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Marks box red and skips writing param when the pair fails the cross-check, when box does
        /// not parse, or when its value is outside the parameter's range. Otherwise it stores the
        /// value and restores the default color.
        /// </summary>
        private void OnSetValue(GalriVia.FTKB.KBClass.FTParameterReal param,
                                TextBox box)
        {
            try
            {
                bool hasError = false;

                double b, m;
                // The cross-check always reads both boxes, whatever box is passed. For example,
                // muB 0.1 with muM 0.3 turns both boxes red and writes neither parameter.
                if (Double.TryParse(txtMUB.Text.Replace(",", "."), NumberStyles.Float, GalriVia.SharedResources._f138_, out b) &&
                    Double.TryParse(txtMUM.Text.Replace(",", "."), NumberStyles.Float, GalriVia.SharedResources._f138_, out m) &&
                    b < m)
                {
                    hasError = true;
                }

                if (!hasError)
                {
                    double mu;
                    // Commas are turned into dots first, so text typed with either separator is
                    // parsed the same way.
                    if (Double.TryParse(box.Text.Replace(",", "."), NumberStyles.Float,
                                        GalriVia.SharedResources._f138_, out mu))
                    {
                        // The range is widened by 1e-8 on each side; with a maximum of 2, the
                        // value 2.000000005 is accepted and 2.00000002 is rejected.
                        if (mu < param.GetMoUnitMinValue() - 1e-08 ||
                            mu > param.GetMoUnitMaxValue() + 1e-08)
                        {
                            hasError = true;
                        }
                        else
                        {
                            param.SetValue(mu, param.unit.GetUnitString());
                        }
                    }
                    else
                    {
                        hasError = true;
                    }
                }

                if (hasError)
                {
                    box.ForeColor = Color.Red;
                }
                else
                {
                    box.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// The box that changed is checked first, then the other one, because a change to muB can
        /// make the muM box valid or invalid.
        /// </summary>
        private void txtMUB_TextChanged(object sender,
                                        EventArgs e)
        {
            OnSetValue(mu_B_ext, txtMUB);
            OnSetValue(mu_M_ext, txtMUM);
        }

        private void txtMUM_TextChanged(object sender,
                                        EventArgs e)
        {
            OnSetValue(mu_M_ext, txtMUM);
            OnSetValue(mu_B_ext, txtMUB);
        }

        /// <summary>
        /// Backing fields for the two properties; UpdateMaterialSelection reads mu_B_ext_id
        /// directly.
        /// </summary>
        private GalriVia.FTKB.KBClass.FTParameterReal mu_B_ext_id;
        private GalriVia.FTKB.KBClass.FTParameterReal mu_M_ext_id;

        #region Material selection

        /// <summary>
        /// One preset pair of static (muB) and sliding (muM) coefficients, looked up by combo index
        /// in MuExtVals.
        /// </summary>
        private struct MaterialFriction
        {
            public double muB;  // mu_B external
            public double muM;  // mu_M external

            public MaterialFriction(double b,
                                    double m)
            {
                muB = b;
                muM = m;
            }
        }

        /// <summary>
        /// Set only while UpdateMaterialSelection runs.
        /// </summary>
        private bool updatingSelection;

        /// <summary>
        /// The values of the material presets
        /// The presets must be indexed like the combo box items.
        /// </summary>
        Dictionary<int, MaterialFriction> MuExtVals =
            new Dictionary<int, MaterialFriction>()
        {
            {0, new MaterialFriction(0.15, 0.1)},
            {1, new MaterialFriction(0.2, 0.15)},
            {2, new MaterialFriction(0.6, 0.5)},
            {3, new MaterialFriction(0.5, 0.3)},
            {4, new MaterialFriction(0.03, 0.01)},
            {5, new MaterialFriction(0.9, 0.7)}
        };

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtMUM;
        private System.Windows.Forms.TextBox txtMUB;
        private System.Windows.Forms.Label labelMUM;
        private System.Windows.Forms.Label labelMUB;
        private System.Windows.Forms.ComboBox comboMaterial;
        private System.Windows.Forms.RadioButton radioButtonEnterManually;
        private System.Windows.Forms.RadioButton radioButtonSelectMaterial;
        private System.Windows.Forms.GroupBox groupBoxNote;
        private System.Windows.Forms.Label labelRangeMUM;
        private System.Windows.Forms.Label labelNote;
        public _c5a_ movingMassCtrl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelRangeMUM = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtMUM = new System.Windows.Forms.TextBox();
            this.txtMUB = new System.Windows.Forms.TextBox();
            this.labelMUM = new System.Windows.Forms.Label();
            this.labelMUB = new System.Windows.Forms.Label();
            this.comboMaterial = new System.Windows.Forms.ComboBox();
            this.radioButtonEnterManually = new System.Windows.Forms.RadioButton();
            this.radioButtonSelectMaterial = new System.Windows.Forms.RadioButton();
            this.groupBoxNote = new System.Windows.Forms.GroupBox();
            this.labelNote = new System.Windows.Forms.Label();
            this.movingMassCtrl = new _c5a_();
            this.groupBox1.SuspendLayout();
            this.groupBoxNote.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.labelRangeMUM);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtMUM);
            this.groupBox1.Controls.Add(this.txtMUB);
            this.groupBox1.Controls.Add(this.labelMUM);
            this.groupBox1.Controls.Add(this.labelMUB);
            this.groupBox1.Controls.Add(this.comboMaterial);
            this.groupBox1.Controls.Add(this.radioButtonEnterManually);
            this.groupBox1.Controls.Add(this.radioButtonSelectMaterial);
            this.groupBox1.Location = new System.Drawing.Point(3, 36);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(439, 149);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~PhysicalFriction";
            //
            // labelRangeMUM
            //
            this.labelRangeMUM.AutoSize = true;
            this.labelRangeMUM.Location = new System.Drawing.Point(287, 123);
            this.labelRangeMUM.Name = "labelRangeMUM";
            this.labelRangeMUM.Size = new System.Drawing.Size(31, 13);
            this.labelRangeMUM.TabIndex = 7;
            this.labelRangeMUM.Text = "(0..2)";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(287, 97);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "(0..2)";
            //
            // txtMUM
            //
            this.txtMUM.Location = new System.Drawing.Point(181, 120);
            this.txtMUM.Name = "txtMUM";
            this.txtMUM.Size = new System.Drawing.Size(100, 20);
            this.txtMUM.TabIndex = 6;
            this.txtMUM.TextChanged += new System.EventHandler(this.txtMUM_TextChanged);
            //
            // txtMUB
            //
            this.txtMUB.Location = new System.Drawing.Point(181, 94);
            this.txtMUB.Name = "txtMUB";
            this.txtMUB.Size = new System.Drawing.Size(100, 20);
            this.txtMUB.TabIndex = 5;
            this.txtMUB.TextChanged += new System.EventHandler(this.txtMUB_TextChanged);
            //
            // labelMUM
            //
            this.labelMUM.AutoSize = true;
            this.labelMUM.Location = new System.Drawing.Point(22, 123);
            this.labelMUM.Name = "labelMUM";
            this.labelMUM.Size = new System.Drawing.Size(168, 13);
            this.labelMUM.TabIndex = 4;
            this.labelMUM.Text = "~PhysicalSlidingFrictionCoefficient";
            //
            // labelMUB
            //
            this.labelMUB.AutoSize = true;
            this.labelMUB.Location = new System.Drawing.Point(22, 97);
            this.labelMUB.Name = "labelMUB";
            this.labelMUB.Size = new System.Drawing.Size(164, 13);
            this.labelMUB.TabIndex = 3;
            this.labelMUB.Text = "~PhysicalStaticFrictionCoefficient";
            //
            // comboMaterial
            //
            this.comboMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMaterial.FormattingEnabled = true;
            this.comboMaterial.Items.AddRange(new object[] {
            "~MaterialFrictionSteelOnSteel",
            "~MaterialFrictionCastIronOnCastIron",
            "~MaterialFrictionWoodOnWood",
            "~MaterialFrictionSteelOnWood",
            "~MaterialFrictionSteelOnIce",
            "~MaterialFrictionTireOnAsphalt"});
            this.comboMaterial.Location = new System.Drawing.Point(25, 42);
            this.comboMaterial.Name = "comboMaterial";
            this.comboMaterial.Size = new System.Drawing.Size(291, 21);
            this.comboMaterial.TabIndex = 2;
            this.comboMaterial.SelectedIndexChanged += new System.EventHandler(this.comboMaterial_SelectedIndexChanged);
            //
            // radioButtonEnterManually
            //
            this.radioButtonEnterManually.AutoSize = true;
            this.radioButtonEnterManually.Checked = true;
            this.radioButtonEnterManually.Location = new System.Drawing.Point(6, 71);
            this.radioButtonEnterManually.Name = "radioButtonEnterManually";
            this.radioButtonEnterManually.Size = new System.Drawing.Size(130, 17);
            this.radioButtonEnterManually.TabIndex = 1;
            this.radioButtonEnterManually.TabStop = true;
            this.radioButtonEnterManually.Text = "~OptionEnterManually";
            this.radioButtonEnterManually.UseVisualStyleBackColor = true;
            //
            // radioButtonSelectMaterial
            //
            this.radioButtonSelectMaterial.AutoSize = true;
            this.radioButtonSelectMaterial.Location = new System.Drawing.Point(6, 19);
            this.radioButtonSelectMaterial.Name = "radioButtonSelectMaterial";
            this.radioButtonSelectMaterial.Size = new System.Drawing.Size(125, 17);
            this.radioButtonSelectMaterial.TabIndex = 0;
            this.radioButtonSelectMaterial.Text = "~LabelSelectMaterial";
            this.radioButtonSelectMaterial.UseVisualStyleBackColor = true;
            this.radioButtonSelectMaterial.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            //
            // groupBoxNote
            //
            this.groupBoxNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxNote.Controls.Add(this.labelNote);
            this.groupBoxNote.Location = new System.Drawing.Point(3, 191);
            this.groupBoxNote.Name = "groupBoxNote";
            this.groupBoxNote.Size = new System.Drawing.Size(439, 66);
            this.groupBoxNote.TabIndex = 2;
            this.groupBoxNote.TabStop = false;
            //
            // labelNote
            //
            this.labelNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNote.Location = new System.Drawing.Point(6, 16);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(416, 43);
            this.labelNote.TabIndex = 13;
            this.labelNote.Text = "~NoteFrictionDependsOnMountingAngle";
            this.labelNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // movingMassCtrl
            //
            this.movingMassCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.movingMassCtrl.Label = "~PhysicalMovingMass";
            this.movingMassCtrl.Location = new System.Drawing.Point(9, 10);
            this.movingMassCtrl.Margin = new System.Windows.Forms.Padding(0);
            this.movingMassCtrl.Name = "movingMassCtrl";
            this.movingMassCtrl.Parameter = null;
            this.movingMassCtrl.Size = new System.Drawing.Size(433, 23);
            this.movingMassCtrl.TabIndex = 0;
            this.movingMassCtrl._f903_ = true;
            this.movingMassCtrl._f902_ = true;
            //
            // ExternalLoadCtrl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxNote);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.movingMassCtrl);
            this.Name = "ExternalLoadCtrl";
            this.Size = new System.Drawing.Size(445, 266);
            this.Load += new System.EventHandler(this.ExternalLoadCtrl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxNote.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
