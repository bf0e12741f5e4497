using System.ComponentModel;
using System.Windows.Forms;

namespace FluidTools
{
    partial class FormDkiSelect
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		private void InitializeComponent()
		{
			this.dataGridView = new DataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonHelp = new Button();
            this.buttonInvertSelection = new Button();
            this.buttonSelectAll = new Button();
            this.ButtonCancel = new Button();
            this.ButtonOK = new Button();
            ((ISupportInitialize)(this.dataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView
			// 

			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToDeleteRows = false;
			this.dataGridView.AllowUserToOrderColumns = true;
			this.dataGridView.AllowUserToResizeRows = false;
			this.dataGridView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
			this.dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.Column2});
			this.dataGridView.Location = new System.Drawing.Point(12, 41);
			this.dataGridView.MinimumSize = new System.Drawing.Size(100, 50);
			this.dataGridView.MultiSelect = false;
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
			this.dataGridView.ShowEditingIcon = false;
			this.dataGridView.Size = new System.Drawing.Size(760, 380);
			this.dataGridView.TabIndex = 7;
			this.dataGridView.CellClick += new DataGridViewCellEventHandler(this.dataGridView_CellClick);
			// 
			// Column2
			// 
			this.Column2.HeaderText = "Column2";
			this.Column2.Name = "Column2";
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(697, 427);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 29;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonInvertSelection
			// 
			this.buttonInvertSelection.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.buttonInvertSelection.Location = new System.Drawing.Point(629, 12);
			this.buttonInvertSelection.Name = "buttonInvertSelection";
			this.buttonInvertSelection.Size = new System.Drawing.Size(143, 23);
			this.buttonInvertSelection.TabIndex = 26;
			this.buttonInvertSelection.Text = "~ButtonInvertSelection";
			this.buttonInvertSelection.UseVisualStyleBackColor = true;
			this.buttonInvertSelection.Click += new System.EventHandler(this.buttonInvertSelection_Click);
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.buttonSelectAll.Location = new System.Drawing.Point(480, 12);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(143, 23);
			this.buttonSelectAll.TabIndex = 25;
			this.buttonSelectAll.Text = "~ButtonSelectAll";
			this.buttonSelectAll.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this.ButtonCancel.DialogResult = DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(616, 427);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 28;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this.ButtonOK.DialogResult = DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(535, 427);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 27;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// FormDkiSelect
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(784, 462);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonInvertSelection);
			this.Controls.Add(this.buttonSelectAll);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.dataGridView);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 300);
			this.Name = "FormDkiSelect";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "~TitleInsertProductsFromList";
			this.Load += new System.EventHandler(this.FormDkiSelect_Load);
			((ISupportInitialize)(this.dataGridView)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion

        private DataGridView dataGridView;
        /// <summary>
        /// Column2 exists only in the designer layout. FillControls clears all columns and builds
        /// its own, with the checkbox column last.
        /// </summary>
        private DataGridViewTextBoxColumn Column2;
        public Button buttonHelp;
        private Button buttonInvertSelection;
        private Button buttonSelectAll;
		public Button ButtonCancel;
		public Button ButtonOK;
	}
}
