namespace CompCtrls
{
    partial class LabelRangesControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code

		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridViewRanges = new System.Windows.Forms.DataGridView();
            this.columnReferenceLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnIntervalStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnIntervalEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnRange = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnUnit = new GalriVia.DataGridViewColorListBoxCell.DataGridViewColorListBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRanges)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewRanges
            // 
            this.dataGridViewRanges.AllowUserToAddRows = false;
            this.dataGridViewRanges.AllowUserToDeleteRows = false;
            this.dataGridViewRanges.AllowUserToOrderColumns = true;
            this.dataGridViewRanges.AllowUserToResizeRows = false;
            this.dataGridViewRanges.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewRanges.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewRanges.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewRanges.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRanges.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnReferenceLabel,
            this.columnIntervalStart,
            this.columnIntervalEnd,
            this.columnRange,
            this.columnUnit});
            this.dataGridViewRanges.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewRanges.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewRanges.MultiSelect = false;
            this.dataGridViewRanges.Name = "dataGridViewRanges";
            this.dataGridViewRanges.RowHeadersVisible = false;
            this.dataGridViewRanges.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewRanges.ShowCellToolTips = false;
            this.dataGridViewRanges.ShowEditingIcon = false;
            this.dataGridViewRanges.Size = new System.Drawing.Size(477, 242);
            this.dataGridViewRanges.TabIndex = 1;
            this.dataGridViewRanges.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRanges_CellEndEdit);
            this.dataGridViewRanges.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRanges_CellEnter);
            this.dataGridViewRanges.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRanges_CellValueChanged);
            this.dataGridViewRanges.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewRanges_EditingControlShowing);
            // 
            // LabelReferenceLabel
            // 
            this.columnReferenceLabel.HeaderText = "~LabelReferenceLabel";
            this.columnReferenceLabel.Name = "columnReferenceLabel";
            // 
            // LabelIntervalStart
            // 
            this.columnIntervalStart.HeaderText = "~LabelIntervalStart";
            this.columnIntervalStart.Name = "columnIntervalStart";
            // 
            // LabelIntervalEnd
            //
            this.columnIntervalEnd.HeaderText = "~LabelIntervalEnd";
            this.columnIntervalEnd.Name = "columnIntervalEnd";
            // 
            // ColumnHeaderRange
            //
            this.columnRange.HeaderText = "~ColumnHeaderRange";
            this.columnRange.Name = "columnRange";
            this.columnRange.ReadOnly = true;
            // 
            // LabelUnit
            //
            this.columnUnit.HeaderText = "~LabelUnit";
            this.columnUnit.Name = "columnUnit";
            // 
            // LabelRangesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewRanges);
            this.Name = "LabelRangesControl";
            this.Size = new System.Drawing.Size(483, 248);
            this.Load += new System.EventHandler(this.LabelRangesControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRanges)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        
        private System.Windows.Forms.DataGridView dataGridViewRanges;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnReferenceLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnIntervalStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnIntervalEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnRange;
        private GalriVia.DataGridViewColorListBoxCell.DataGridViewColorListBoxColumn columnUnit;
    }
}
