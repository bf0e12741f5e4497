namespace FluidTools {
    partial class DialogSelectTechnology {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(DialogSelectTechnology));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelA = new System.Windows.Forms.Label();
            this.checkbox_auto = new System.Windows.Forms.CheckBox();
            this.labelE = new System.Windows.Forms.Label();
            this.checkbox_et = new System.Windows.Forms.CheckBox();
            this.checkbox_hyd = new System.Windows.Forms.CheckBox();
            this.labelH = new System.Windows.Forms.Label();
            this.labelP = new System.Windows.Forms.Label();
            this.checkbox_pneu = new System.Windows.Forms.CheckBox();
            this.labelNote = new System.Windows.Forms.Label();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonLicenseDiagnosis = new System.Windows.Forms.Button();
            this.link_demo = new System.Windows.Forms.LinkLabel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonUseOnlineLicenses = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.labelA);
            this.groupBox1.Controls.Add(this.checkbox_auto);
            this.groupBox1.Controls.Add(this.labelE);
            this.groupBox1.Controls.Add(this.checkbox_et);
            this.groupBox1.Controls.Add(this.checkbox_hyd);
            this.groupBox1.Controls.Add(this.labelH);
            this.groupBox1.Controls.Add(this.labelP);
            this.groupBox1.Controls.Add(this.checkbox_pneu);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(332, 98);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~TitleAvailableTechnologies";
            //
            // labelA
            //
            this.labelA.AutoSize = true;
            this.labelA.Location = new System.Drawing.Point(172, 89);
            this.labelA.Name = "labelA";
            this.labelA.Size = new System.Drawing.Size(36, 13);
            this.labelA.TabIndex = 7;
            this.labelA.Text = "labelA";
            //
            // checkbox_auto
            //
            this.checkbox_auto.AutoSize = true;
            this.checkbox_auto.Location = new System.Drawing.Point(6, 88);
            this.checkbox_auto.Name = "checkbox_auto";
            this.checkbox_auto.Size = new System.Drawing.Size(142, 17);
            this.checkbox_auto.TabIndex = 6;
            this.checkbox_auto.Text = "~TechnologyAutomotive";
            this.checkbox_auto.UseVisualStyleBackColor = true;
            this.checkbox_auto.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
            //
            // labelE
            //
            this.labelE.AutoSize = true;
            this.labelE.Location = new System.Drawing.Point(172, 66);
            this.labelE.Name = "labelE";
            this.labelE.Size = new System.Drawing.Size(36, 13);
            this.labelE.TabIndex = 5;
            this.labelE.Text = "labelE";
            //
            // checkbox_et
            //
            this.checkbox_et.AutoSize = true;
            this.checkbox_et.Location = new System.Drawing.Point(6, 65);
            this.checkbox_et.Name = "checkbox_et";
            this.checkbox_et.Size = new System.Drawing.Size(181, 17);
            this.checkbox_et.TabIndex = 4;
            this.checkbox_et.Text = "~TechnologyElectricsElectronics";
            this.checkbox_et.UseVisualStyleBackColor = true;
            this.checkbox_et.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
            //
            // checkbox_hyd
            //
            this.checkbox_hyd.AutoSize = true;
            this.checkbox_hyd.Location = new System.Drawing.Point(6, 42);
            this.checkbox_hyd.Name = "checkbox_hyd";
            this.checkbox_hyd.Size = new System.Drawing.Size(138, 17);
            this.checkbox_hyd.TabIndex = 2;
            this.checkbox_hyd.Text = "~TechnologyHydraulics";
            this.checkbox_hyd.UseVisualStyleBackColor = true;
            this.checkbox_hyd.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
            //
            // labelH
            //
            this.labelH.AutoSize = true;
            this.labelH.Location = new System.Drawing.Point(172, 43);
            this.labelH.Name = "labelH";
            this.labelH.Size = new System.Drawing.Size(37, 13);
            this.labelH.TabIndex = 3;
            this.labelH.Text = "labelH";
            //
            // labelP
            //
            this.labelP.AutoSize = true;
            this.labelP.Location = new System.Drawing.Point(172, 20);
            this.labelP.Name = "labelP";
            this.labelP.Size = new System.Drawing.Size(36, 13);
            this.labelP.TabIndex = 1;
            this.labelP.Text = "labelP";
            //
            // checkbox_pneu
            //
            this.checkbox_pneu.AutoSize = true;
            this.checkbox_pneu.Location = new System.Drawing.Point(6, 19);
            this.checkbox_pneu.Name = "checkbox_pneu";
            this.checkbox_pneu.Size = new System.Drawing.Size(144, 17);
            this.checkbox_pneu.TabIndex = 0;
            this.checkbox_pneu.Text = "~TechnologyPneumatics";
            this.checkbox_pneu.UseVisualStyleBackColor = true;
            this.checkbox_pneu.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
            //
            // labelNote
            //
            this.labelNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.labelNote.Location = new System.Drawing.Point(3, 16);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(326, 62);
            this.labelNote.TabIndex = 0;
            this.labelNote.Text = "~NoteLicensesWillBeOcculiedForSelectedTechnologies";
            //
            // ButtonCancel
            //
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(188, 242);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 1;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            //
            // ButtonOK
            //
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(107, 242);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "~ButtonRunProgram";
            this.ButtonOK.UseVisualStyleBackColor = true;
            //
            // groupBox2
            //
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.buttonLicenseDiagnosis);
            this.groupBox2.Controls.Add(this.link_demo);
            this.groupBox2.Controls.Add(this.labelNote);
            this.groupBox2.Location = new System.Drawing.Point(12, 143);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(332, 81);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            //
            // buttonLicenseDiagnosis
            //
            this.buttonLicenseDiagnosis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonLicenseDiagnosis.Location = new System.Drawing.Point(183, 52);
            this.buttonLicenseDiagnosis.Name = "buttonLicenseDiagnosis";
            this.buttonLicenseDiagnosis.Size = new System.Drawing.Size(143, 23);
            this.buttonLicenseDiagnosis.TabIndex = 2;
            this.buttonLicenseDiagnosis.Text = "~ButtonLicenseDiagnosis";
            this.buttonLicenseDiagnosis.UseVisualStyleBackColor = true;
            this.buttonLicenseDiagnosis.Click += new System.EventHandler(this.buttonLicenseDiagnosis_Click);
            //
            // link_demo
            //
            this.link_demo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.link_demo.AutoSize = true;
            this.link_demo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.link_demo.Location = new System.Drawing.Point(9, 59);
            this.link_demo.Name = "link_demo";
            this.link_demo.Size = new System.Drawing.Size(168, 13);
            this.link_demo.TabIndex = 1;
            this.link_demo.TabStop = true;
            this.link_demo.Text = "~ButtonDetailsAboutDemoVersion";
            this.link_demo.Visible = false;
            this.link_demo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_demo_LinkClicked);
            //
            // buttonHelp
            //
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(269, 242);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 4;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            //
            // buttonUseOnlineLicenses
            //
            this.buttonUseOnlineLicenses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUseOnlineLicenses.Location = new System.Drawing.Point(12, 116);
            this.buttonUseOnlineLicenses.Name = "buttonUseOnlineLicenses";
            this.buttonUseOnlineLicenses.Size = new System.Drawing.Size(332, 23);
            this.buttonUseOnlineLicenses.TabIndex = 1;
            this.buttonUseOnlineLicenses.Text = "~ButtonUseOnlineLicenses";
            this.buttonUseOnlineLicenses.UseVisualStyleBackColor = true;
            this.buttonUseOnlineLicenses.Click += new System.EventHandler(this.useOnlineLicensesButton_Click);
            //
            // DialogSelectTechnology
            //
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(356, 277);
            this.Controls.Add(this.buttonUseOnlineLicenses);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogSelectTechnology";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleSelectTechnologies";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DialogSelectTechnology_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkbox_et;
        private System.Windows.Forms.CheckBox checkbox_hyd;
        private System.Windows.Forms.Label labelH;
        private System.Windows.Forms.Label labelP;
        private System.Windows.Forms.CheckBox checkbox_pneu;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Label labelE;
        private System.Windows.Forms.Label labelNote;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.LinkLabel link_demo;
        private System.Windows.Forms.Button buttonLicenseDiagnosis;
        private System.Windows.Forms.Label labelA;
        private System.Windows.Forms.CheckBox checkbox_auto;
        private System.Windows.Forms.Button buttonUseOnlineLicenses;
    }
}
