namespace ValdeVan.FluidTools.FlexList.Controls.StaticPosNo
{
	partial class StaticPosNoControl
	{
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.checkBoxUseStaticPositionNumbers = new System.Windows.Forms.CheckBox();
			this.textBoxNumbering = new System.Windows.Forms.TextBox();
			this.buttonSetNumbering = new System.Windows.Forms.Button();
			this.labelCurrentPositionNumbers = new System.Windows.Forms.Label();
			this.buttonRenumber = new System.Windows.Forms.Button();
			this.buttonSort = new System.Windows.Forms.Button();
			this.buttonCriteriaForSameProducts = new System.Windows.Forms.Button();
			this.grid = new SourceGrid.Grid();
			this.groupBoxStaticPositionNumbers = new System.Windows.Forms.GroupBox();
			this.labelMandatoryField = new System.Windows.Forms.Label();
			this.buttonEditDetails = new System.Windows.Forms.Button();
			this.groupBoxAttribute = new System.Windows.Forms.GroupBox();
			this.buttonEditAttributeProperties = new System.Windows.Forms.Button();
			this.checkBoxDoDisplay = new System.Windows.Forms.CheckBox();
			this.textBoxAttribute = new System.Windows.Forms.TextBox();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.groupBoxNumbering = new System.Windows.Forms.GroupBox();
			this.groupBoxStaticPositionNumbers.SuspendLayout();
			this.groupBoxAttribute.SuspendLayout();
			this.groupBoxNumbering.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxUseStaticPositionNumbers
			// 
			this.checkBoxUseStaticPositionNumbers.AutoSize = true;
			this.checkBoxUseStaticPositionNumbers.Location = new System.Drawing.Point(9, 0);
			this.checkBoxUseStaticPositionNumbers.Name = "checkBoxUseStaticPositionNumbers";
			this.checkBoxUseStaticPositionNumbers.Size = new System.Drawing.Size(273, 17);
			this.checkBoxUseStaticPositionNumbers.TabIndex = 0;
			this.checkBoxUseStaticPositionNumbers.Text = "~OptionUseStaticPositionNumbersForSameProducts";
			this.checkBoxUseStaticPositionNumbers.UseVisualStyleBackColor = true;
			this.checkBoxUseStaticPositionNumbers.CheckedChanged += new System.EventHandler(this.checkBoxUseStaticPositionNumbers_CheckedChanged);
			// 
			// textBoxNumbering
			// 
			this.textBoxNumbering.Location = new System.Drawing.Point(6, 19);
			this.textBoxNumbering.Name = "textBoxNumbering";
			this.textBoxNumbering.ReadOnly = true;
			this.textBoxNumbering.Size = new System.Drawing.Size(216, 20);
			this.textBoxNumbering.TabIndex = 3;
			this.textBoxNumbering.Text = "10, 20, 30, 40, 50 ...";
			// 
			// buttonSetNumbering
			// 
			this.buttonSetNumbering.Location = new System.Drawing.Point(228, 17);
			this.buttonSetNumbering.Name = "buttonSetNumbering";
			this.buttonSetNumbering.Size = new System.Drawing.Size(90, 23);
			this.buttonSetNumbering.TabIndex = 4;
			this.buttonSetNumbering.Text = "~ButtonDefine";
			this.buttonSetNumbering.UseVisualStyleBackColor = true;
			this.buttonSetNumbering.Click += new System.EventHandler(this.buttonSetNumbering_Click);
			// 
			// labelCurrentPositionNumbers
			// 
			this.labelCurrentPositionNumbers.AutoSize = true;
			this.labelCurrentPositionNumbers.Location = new System.Drawing.Point(8, 99);
			this.labelCurrentPositionNumbers.Name = "labelCurrentPositionNumbers";
			this.labelCurrentPositionNumbers.Size = new System.Drawing.Size(153, 13);
			this.labelCurrentPositionNumbers.TabIndex = 5;
			this.labelCurrentPositionNumbers.Text = "~LabelCurrentPositionNumbers";
			// 
			// buttonRenumber
			// 
			this.buttonRenumber.Location = new System.Drawing.Point(183, 91);
			this.buttonRenumber.Name = "buttonRenumber";
			this.buttonRenumber.Size = new System.Drawing.Size(116, 23);
			this.buttonRenumber.TabIndex = 6;
			this.buttonRenumber.Text = "~ButtonRenumber";
			this.buttonRenumber.UseVisualStyleBackColor = true;
			this.buttonRenumber.Click += new System.EventHandler(this.buttonRenumber_Click);
			// 
			// buttonSort
			// 
			this.buttonSort.Location = new System.Drawing.Point(305, 91);
			this.buttonSort.Name = "buttonSort";
			this.buttonSort.Size = new System.Drawing.Size(92, 23);
			this.buttonSort.TabIndex = 7;
			this.buttonSort.Text = "~ButtonSort";
			this.buttonSort.UseVisualStyleBackColor = true;
			this.buttonSort.Click += new System.EventHandler(this.buttonSort_Click);
			// 
			// buttonCriteriaForSameProducts
			// 
			this.buttonCriteriaForSameProducts.Location = new System.Drawing.Point(403, 91);
			this.buttonCriteriaForSameProducts.Name = "buttonCriteriaForSameProducts";
			this.buttonCriteriaForSameProducts.Size = new System.Drawing.Size(190, 23);
			this.buttonCriteriaForSameProducts.TabIndex = 8;
			this.buttonCriteriaForSameProducts.Text = "~ButtonCriteriaForSameProducts";
			this.buttonCriteriaForSameProducts.UseVisualStyleBackColor = true;
			this.buttonCriteriaForSameProducts.Click += new System.EventHandler(this.buttonCriteriaForSameProducts_Click);
			// 
			// grid
			// 
			this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grid.BackColor = System.Drawing.SystemColors.Window;
			this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grid.EnableSort = true;
			this.grid.Location = new System.Drawing.Point(6, 115);
			this.grid.Name = "grid";
			this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.grid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
			this.grid.Size = new System.Drawing.Size(808, 250);
			this.grid.TabIndex = 9;
			this.grid.TabStop = true;
			this.grid.ToolTipText = "";
			// 
			// groupBoxStaticPositionNumbers
			// 
			this.groupBoxStaticPositionNumbers.Controls.Add(this.labelMandatoryField);
			this.groupBoxStaticPositionNumbers.Controls.Add(this.buttonEditDetails);
			this.groupBoxStaticPositionNumbers.Controls.Add(this.groupBoxAttribute);
			this.groupBoxStaticPositionNumbers.Controls.Add(this.buttonRemove);
			this.groupBoxStaticPositionNumbers.Controls.Add(this.buttonAdd);
			this.groupBoxStaticPositionNumbers.Controls.Add(this.groupBoxNumbering);
			this.groupBoxStaticPositionNumbers.Controls.Add(this.grid);
			this.groupBoxStaticPositionNumbers.Controls.Add(this.buttonCriteriaForSameProducts);
			this.groupBoxStaticPositionNumbers.Controls.Add(this.buttonSort);
			this.groupBoxStaticPositionNumbers.Controls.Add(this.buttonRenumber);
			this.groupBoxStaticPositionNumbers.Controls.Add(this.labelCurrentPositionNumbers);
			this.groupBoxStaticPositionNumbers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxStaticPositionNumbers.Location = new System.Drawing.Point(0, 0);
			this.groupBoxStaticPositionNumbers.Name = "groupBoxStaticPositionNumbers";
			this.groupBoxStaticPositionNumbers.Size = new System.Drawing.Size(820, 400);
			this.groupBoxStaticPositionNumbers.TabIndex = 10;
			this.groupBoxStaticPositionNumbers.TabStop = false;
			// 
			// labelMandatoryField
			// 
			this.labelMandatoryField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelMandatoryField.AutoSize = true;
			this.labelMandatoryField.Location = new System.Drawing.Point(246, 371);
			this.labelMandatoryField.Name = "labelMandatoryField";
			this.labelMandatoryField.Size = new System.Drawing.Size(156, 13);
			this.labelMandatoryField.TabIndex = 17;
			this.labelMandatoryField.Text = "~ColumnHeaderMandatoryField";
			// 
			// buttonEditDetails
			// 
			this.buttonEditDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonEditDetails.Location = new System.Drawing.Point(693, 371);
			this.buttonEditDetails.Name = "buttonEditDetails";
			this.buttonEditDetails.Size = new System.Drawing.Size(121, 23);
			this.buttonEditDetails.TabIndex = 16;
			this.buttonEditDetails.Text = "~ButtonEditDetails";
			this.buttonEditDetails.UseVisualStyleBackColor = true;
			this.buttonEditDetails.Visible = false;
			this.buttonEditDetails.Click += new System.EventHandler(this.buttonEditDetails_Click);
			// 
			// groupBoxAttribute
			// 
			this.groupBoxAttribute.Controls.Add(this.buttonEditAttributeProperties);
			this.groupBoxAttribute.Controls.Add(this.checkBoxDoDisplay);
			this.groupBoxAttribute.Controls.Add(this.textBoxAttribute);
			this.groupBoxAttribute.Location = new System.Drawing.Point(340, 28);
			this.groupBoxAttribute.Name = "groupBoxAttribute";
			this.groupBoxAttribute.Size = new System.Drawing.Size(349, 47);
			this.groupBoxAttribute.TabIndex = 15;
			this.groupBoxAttribute.TabStop = false;
			this.groupBoxAttribute.Text = "~LabelAttribute";
			// 
			// buttonEditAttributeProperties
			// 
			this.buttonEditAttributeProperties.Location = new System.Drawing.Point(192, 16);
			this.buttonEditAttributeProperties.Name = "buttonEditAttributeProperties";
			this.buttonEditAttributeProperties.Size = new System.Drawing.Size(150, 23);
			this.buttonEditAttributeProperties.TabIndex = 5;
			this.buttonEditAttributeProperties.Text = "~ButtonEditAttributeProperties";
			this.buttonEditAttributeProperties.UseVisualStyleBackColor = true;
			this.buttonEditAttributeProperties.Click += new System.EventHandler(this.buttonEditAttributeProperties_Click);
			// 
			// checkBoxDoDisplay
			// 
			this.checkBoxDoDisplay.AutoSize = true;
			this.checkBoxDoDisplay.Location = new System.Drawing.Point(97, 21);
			this.checkBoxDoDisplay.Name = "checkBoxDoDisplay";
			this.checkBoxDoDisplay.Size = new System.Drawing.Size(81, 17);
			this.checkBoxDoDisplay.TabIndex = 7;
			this.checkBoxDoDisplay.Text = "~DoDisplay";
			this.checkBoxDoDisplay.UseVisualStyleBackColor = true;
			this.checkBoxDoDisplay.CheckedChanged += new System.EventHandler(this.checkBoxDoDisplay_CheckedChanged);
			// 
			// textBoxAttribute
			// 
			this.textBoxAttribute.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxAttribute.Location = new System.Drawing.Point(6, 19);
			this.textBoxAttribute.Name = "textBoxAttribute";
			this.textBoxAttribute.ReadOnly = true;
			this.textBoxAttribute.Size = new System.Drawing.Size(85, 20);
			this.textBoxAttribute.TabIndex = 3;
			this.textBoxAttribute.Text = "~PosNo";
			// 
			// buttonRemove
			// 
			this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonRemove.Enabled = false;
			this.buttonRemove.Location = new System.Drawing.Point(104, 371);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(92, 23);
			this.buttonRemove.TabIndex = 14;
			this.buttonRemove.Text = "~ButtonRemove";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonAdd.Location = new System.Drawing.Point(6, 371);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(92, 23);
			this.buttonAdd.TabIndex = 13;
			this.buttonAdd.Text = "~ButtonAdd";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// groupBoxNumbering
			// 
			this.groupBoxNumbering.Controls.Add(this.textBoxNumbering);
			this.groupBoxNumbering.Controls.Add(this.buttonSetNumbering);
			this.groupBoxNumbering.Location = new System.Drawing.Point(9, 28);
			this.groupBoxNumbering.Name = "groupBoxNumbering";
			this.groupBoxNumbering.Size = new System.Drawing.Size(325, 47);
			this.groupBoxNumbering.TabIndex = 12;
			this.groupBoxNumbering.TabStop = false;
			this.groupBoxNumbering.Text = "~LabelNumbering";
			// 
			// StaticPosNoControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxUseStaticPositionNumbers);
			this.Controls.Add(this.groupBoxStaticPositionNumbers);
			this.MinimumSize = new System.Drawing.Size(600, 300);
			this.Name = "StaticPosNoControl";
			this.Size = new System.Drawing.Size(820, 400);
			this.Load += new System.EventHandler(this.StaticPosNoControl_Load);
			this.groupBoxStaticPositionNumbers.ResumeLayout(false);
			this.groupBoxStaticPositionNumbers.PerformLayout();
			this.groupBoxAttribute.ResumeLayout(false);
			this.groupBoxAttribute.PerformLayout();
			this.groupBoxNumbering.ResumeLayout(false);
			this.groupBoxNumbering.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.CheckBox checkBoxUseStaticPositionNumbers;
		private System.Windows.Forms.TextBox textBoxNumbering;
		private System.Windows.Forms.Button buttonSetNumbering;
		private System.Windows.Forms.Label labelCurrentPositionNumbers;
		private System.Windows.Forms.Button buttonRenumber;
		private System.Windows.Forms.Button buttonSort;
		private System.Windows.Forms.Button buttonCriteriaForSameProducts;
		private SourceGrid.Grid grid;
		private System.Windows.Forms.GroupBox groupBoxStaticPositionNumbers;
		private System.Windows.Forms.GroupBox groupBoxNumbering;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.GroupBox groupBoxAttribute;
		private System.Windows.Forms.TextBox textBoxAttribute;
		private System.Windows.Forms.Button buttonEditAttributeProperties;
		private System.Windows.Forms.Button buttonEditDetails;
		private System.Windows.Forms.Label labelMandatoryField;
		private System.Windows.Forms.CheckBox checkBoxDoDisplay;
	}
}
