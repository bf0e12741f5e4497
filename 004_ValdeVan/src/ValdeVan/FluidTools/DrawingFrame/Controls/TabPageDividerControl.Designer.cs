using System.Drawing;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    partial class TabPageDividerControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxColumnDivider = new System.Windows.Forms.GroupBox();
            this.comboBoxUnitColumnsWidth = new System.Windows.Forms.ComboBox();
            this.textBoxFirstColumn = new System.Windows.Forms.TextBox();
            this.textBoxColumnsWidthDim = new System.Windows.Forms.TextBox();
            this.comboBoxColumnNumberingScheme = new System.Windows.Forms.ComboBox();
            this.radioButtonFixedNumberOfColumns = new System.Windows.Forms.RadioButton();
            this.numericUpDownNumberOfColumns = new System.Windows.Forms.NumericUpDown();
            this.radioButtonColumnWidth = new System.Windows.Forms.RadioButton();
            this.checkBoxDescendingOrderColumns = new System.Windows.Forms.CheckBox();
            this.labelColumnsFirstItem = new System.Windows.Forms.Label();
            this.labelColumnNumberingScheme = new System.Windows.Forms.Label();
            this.groupBoxRowDivider = new System.Windows.Forms.GroupBox();
            this.comboBoxUnitRowHeight = new System.Windows.Forms.ComboBox();
            this.textBoxRowHeightDim = new System.Windows.Forms.TextBox();
            this.radioButtonFixedNumberOfRows = new System.Windows.Forms.RadioButton();
            this.radioButtonRowHeight = new System.Windows.Forms.RadioButton();
            this.textBoxFirstRow = new System.Windows.Forms.TextBox();
            this.comboBoxRowNumberingScheme = new System.Windows.Forms.ComboBox();
            this.numericUpDownNumberOfRows = new System.Windows.Forms.NumericUpDown();
            this.checkBoxDescendingOrder = new System.Windows.Forms.CheckBox();
            this.labelRowsFirstItem = new System.Windows.Forms.Label();
            this.labelRowNumberingScheme = new System.Windows.Forms.Label();
            this.checkBoxShowPageDivision = new System.Windows.Forms.CheckBox();
            this.checkBoxSkipIO = new System.Windows.Forms.CheckBox();
            this.groupBoxColumnDivider.SuspendLayout();
            this.groupBoxRowDivider.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBoxColumnDivider
            //
            this.groupBoxColumnDivider.AutoSize = true;
            this.groupBoxColumnDivider.Controls.Add(this.comboBoxUnitColumnsWidth);
            this.groupBoxColumnDivider.Controls.Add(this.textBoxFirstColumn);
            this.groupBoxColumnDivider.Controls.Add(this.textBoxColumnsWidthDim);
            this.groupBoxColumnDivider.Controls.Add(this.comboBoxColumnNumberingScheme);
            this.groupBoxColumnDivider.Controls.Add(this.radioButtonFixedNumberOfColumns);
            this.groupBoxColumnDivider.Controls.Add(this.numericUpDownNumberOfColumns);
            this.groupBoxColumnDivider.Controls.Add(this.radioButtonColumnWidth);
            this.groupBoxColumnDivider.Controls.Add(this.checkBoxDescendingOrderColumns);
            this.groupBoxColumnDivider.Controls.Add(this.labelColumnsFirstItem);
            this.groupBoxColumnDivider.Controls.Add(this.labelColumnNumberingScheme);
            this.groupBoxColumnDivider.Location = new System.Drawing.Point(3, 211);
            this.groupBoxColumnDivider.Name = "groupBoxColumnDivider";
            this.groupBoxColumnDivider.Size = new System.Drawing.Size(400, 170);
            this.groupBoxColumnDivider.TabIndex = 10;
            this.groupBoxColumnDivider.TabStop = false;
            this.groupBoxColumnDivider.Text = "~LabelPageDividerColumns";
            //
            // comboBoxUnitColumnsWidth
            //
            this.comboBoxUnitColumnsWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnitColumnsWidth.FormattingEnabled = true;
            this.comboBoxUnitColumnsWidth.Location = new System.Drawing.Point(284, 23);
            this.comboBoxUnitColumnsWidth.Name = "comboBoxUnitColumnsWidth";
            this.comboBoxUnitColumnsWidth.Size = new System.Drawing.Size(61, 21);
            this.comboBoxUnitColumnsWidth.TabIndex = 15;
            //
            // textBoxFirstColumn
            //
            this.textBoxFirstColumn.Location = new System.Drawing.Point(205, 104);
            this.textBoxFirstColumn.Name = "textBoxFirstColumn";
            this.textBoxFirstColumn.Size = new System.Drawing.Size(73, 20);
            this.textBoxFirstColumn.TabIndex = 7;
            this.textBoxFirstColumn.Text = "A";
            //
            // textBoxColumnsWidthDim
            //
            this.textBoxColumnsWidthDim.Location = new System.Drawing.Point(205, 24);
            this.textBoxColumnsWidthDim.Name = "textBoxColumnsWidthDim";
            this.textBoxColumnsWidthDim.Size = new System.Drawing.Size(73, 20);
            this.textBoxColumnsWidthDim.TabIndex = 14;
            this.textBoxColumnsWidthDim.Text = "50";
            //
            // comboBoxColumnNumberingScheme
            //
            this.comboBoxColumnNumberingScheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColumnNumberingScheme.FormattingEnabled = true;
            this.comboBoxColumnNumberingScheme.Location = new System.Drawing.Point(205, 77);
            this.comboBoxColumnNumberingScheme.Name = "comboBoxColumnNumberingScheme";
            this.comboBoxColumnNumberingScheme.Size = new System.Drawing.Size(73, 21);
            this.comboBoxColumnNumberingScheme.TabIndex = 6;
            //
            // radioButtonFixedNumberOfColumns
            //
            this.radioButtonFixedNumberOfColumns.AutoSize = true;
            this.radioButtonFixedNumberOfColumns.Location = new System.Drawing.Point(19, 50);
            this.radioButtonFixedNumberOfColumns.Name = "radioButtonFixedNumberOfColumns";
            this.radioButtonFixedNumberOfColumns.Size = new System.Drawing.Size(176, 17);
            this.radioButtonFixedNumberOfColumns.TabIndex = 13;
            this.radioButtonFixedNumberOfColumns.Text = "~OptionFixedNumberOfColumns";
            this.radioButtonFixedNumberOfColumns.UseVisualStyleBackColor = true;
            //
            // numericUpDownNumberOfColumns
            //
            this.numericUpDownNumberOfColumns.Location = new System.Drawing.Point(205, 50);
            this.numericUpDownNumberOfColumns.Name = "numericUpDownNumberOfColumns";
            this.numericUpDownNumberOfColumns.Size = new System.Drawing.Size(73, 20);
            this.numericUpDownNumberOfColumns.TabIndex = 5;
            //
            // radioButtonColumnWidth
            //
            this.radioButtonColumnWidth.AutoSize = true;
            this.radioButtonColumnWidth.Checked = true;
            this.radioButtonColumnWidth.Location = new System.Drawing.Point(19, 25);
            this.radioButtonColumnWidth.Name = "radioButtonColumnWidth";
            this.radioButtonColumnWidth.Size = new System.Drawing.Size(126, 17);
            this.radioButtonColumnWidth.TabIndex = 12;
            this.radioButtonColumnWidth.TabStop = true;
            this.radioButtonColumnWidth.Text = "~OptionColumnWidth";
            this.radioButtonColumnWidth.UseVisualStyleBackColor = true;
            //
            // checkBoxDescendingOrderColumns
            //
            this.checkBoxDescendingOrderColumns.AutoSize = true;
            this.checkBoxDescendingOrderColumns.Location = new System.Drawing.Point(19, 134);
            this.checkBoxDescendingOrderColumns.Name = "checkBoxDescendingOrderColumns";
            this.checkBoxDescendingOrderColumns.Size = new System.Drawing.Size(147, 17);
            this.checkBoxDescendingOrderColumns.TabIndex = 3;
            this.checkBoxDescendingOrderColumns.Text = "~OptionDescendingOrder";
            this.checkBoxDescendingOrderColumns.UseVisualStyleBackColor = true;
            //
            // labelColumnsFirstItem
            //
            this.labelColumnsFirstItem.AutoSize = true;
            this.labelColumnsFirstItem.Location = new System.Drawing.Point(16, 108);
            this.labelColumnsFirstItem.Name = "labelColumnsFirstItem";
            this.labelColumnsFirstItem.Size = new System.Drawing.Size(79, 13);
            this.labelColumnsFirstItem.TabIndex = 2;
            this.labelColumnsFirstItem.Text = "~LabelFirstItem";
            //
            // labelColumnNumberingScheme
            //
            this.labelColumnNumberingScheme.AutoSize = true;
            this.labelColumnNumberingScheme.Location = new System.Drawing.Point(16, 80);
            this.labelColumnNumberingScheme.Name = "labelColumnNumberingScheme";
            this.labelColumnNumberingScheme.Size = new System.Drawing.Size(91, 13);
            this.labelColumnNumberingScheme.TabIndex = 1;
            this.labelColumnNumberingScheme.Text = "~LabelNumbering";
            //
            // groupBoxRowDivider
            //
            this.groupBoxRowDivider.AutoSize = true;
            this.groupBoxRowDivider.Controls.Add(this.comboBoxUnitRowHeight);
            this.groupBoxRowDivider.Controls.Add(this.textBoxRowHeightDim);
            this.groupBoxRowDivider.Controls.Add(this.radioButtonFixedNumberOfRows);
            this.groupBoxRowDivider.Controls.Add(this.radioButtonRowHeight);
            this.groupBoxRowDivider.Controls.Add(this.textBoxFirstRow);
            this.groupBoxRowDivider.Controls.Add(this.comboBoxRowNumberingScheme);
            this.groupBoxRowDivider.Controls.Add(this.numericUpDownNumberOfRows);
            this.groupBoxRowDivider.Controls.Add(this.checkBoxDescendingOrder);
            this.groupBoxRowDivider.Controls.Add(this.labelRowsFirstItem);
            this.groupBoxRowDivider.Controls.Add(this.labelRowNumberingScheme);
            this.groupBoxRowDivider.Location = new System.Drawing.Point(3, 33);
            this.groupBoxRowDivider.Name = "groupBoxRowDivider";
            this.groupBoxRowDivider.Size = new System.Drawing.Size(400, 171);
            this.groupBoxRowDivider.TabIndex = 9;
            this.groupBoxRowDivider.TabStop = false;
            this.groupBoxRowDivider.Text = "~LabelPageDividerRows";
            //
            // comboBoxUnitRowHeight
            //
            this.comboBoxUnitRowHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnitRowHeight.FormattingEnabled = true;
            this.comboBoxUnitRowHeight.Location = new System.Drawing.Point(284, 23);
            this.comboBoxUnitRowHeight.Name = "comboBoxUnitRowHeight";
            this.comboBoxUnitRowHeight.Size = new System.Drawing.Size(61, 21);
            this.comboBoxUnitRowHeight.TabIndex = 11;
            //
            // textBoxRowHeigltDim
            //
            this.textBoxRowHeightDim.Location = new System.Drawing.Point(205, 24);
            this.textBoxRowHeightDim.Name = "textBoxRowHeigltDim";
            this.textBoxRowHeightDim.Size = new System.Drawing.Size(73, 20);
            this.textBoxRowHeightDim.TabIndex = 10;
            this.textBoxRowHeightDim.Text = "50";
            //
            // radioButtonFixedNumberOfRows
            //
            this.radioButtonFixedNumberOfRows.AutoSize = true;
            this.radioButtonFixedNumberOfRows.Location = new System.Drawing.Point(19, 50);
            this.radioButtonFixedNumberOfRows.Name = "radioButtonFixedNumberOfRows";
            this.radioButtonFixedNumberOfRows.Size = new System.Drawing.Size(163, 17);
            this.radioButtonFixedNumberOfRows.TabIndex = 9;
            this.radioButtonFixedNumberOfRows.Text = "~OptionFixedNumberOfRows";
            this.radioButtonFixedNumberOfRows.UseVisualStyleBackColor = true;
            //
            // radioButtonRowHeight
            //
            this.radioButtonRowHeight.AutoSize = true;
            this.radioButtonRowHeight.Checked = true;
            this.radioButtonRowHeight.Location = new System.Drawing.Point(19, 25);
            this.radioButtonRowHeight.Name = "radioButtonRowHeight";
            this.radioButtonRowHeight.Size = new System.Drawing.Size(116, 17);
            this.radioButtonRowHeight.TabIndex = 8;
            this.radioButtonRowHeight.TabStop = true;
            this.radioButtonRowHeight.Text = "~OptionRowHeight";
            this.radioButtonRowHeight.UseVisualStyleBackColor = true;
            //
            // textBoxFirstRow
            //
            this.textBoxFirstRow.Location = new System.Drawing.Point(205, 104);
            this.textBoxFirstRow.Name = "textBoxFirstRow";
            this.textBoxFirstRow.Size = new System.Drawing.Size(73, 20);
            this.textBoxFirstRow.TabIndex = 7;
            this.textBoxFirstRow.Text = "A";
            //
            // comboBoxRowNumberingScheme
            //
            this.comboBoxRowNumberingScheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRowNumberingScheme.FormattingEnabled = true;
            this.comboBoxRowNumberingScheme.Location = new System.Drawing.Point(205, 77);
            this.comboBoxRowNumberingScheme.Name = "comboBoxRowNumberingScheme";
            this.comboBoxRowNumberingScheme.Size = new System.Drawing.Size(73, 21);
            this.comboBoxRowNumberingScheme.TabIndex = 6;
            //
            // numericUpDownNumberOfRows
            //
            this.numericUpDownNumberOfRows.Location = new System.Drawing.Point(205, 50);
            this.numericUpDownNumberOfRows.Name = "numericUpDownNumberOfRows";
            this.numericUpDownNumberOfRows.Size = new System.Drawing.Size(73, 20);
            this.numericUpDownNumberOfRows.TabIndex = 5;
            //
            // checkBoxDescendingOrder
            //
            this.checkBoxDescendingOrder.AutoSize = true;
            this.checkBoxDescendingOrder.Location = new System.Drawing.Point(19, 135);
            this.checkBoxDescendingOrder.Name = "checkBoxDescendingOrder";
            this.checkBoxDescendingOrder.Size = new System.Drawing.Size(147, 17);
            this.checkBoxDescendingOrder.TabIndex = 3;
            this.checkBoxDescendingOrder.Text = "~OptionDescendingOrder";
            this.checkBoxDescendingOrder.UseVisualStyleBackColor = true;
            //
            // labelRowsFirstItem
            //
            this.labelRowsFirstItem.AutoSize = true;
            this.labelRowsFirstItem.Location = new System.Drawing.Point(16, 108);
            this.labelRowsFirstItem.Name = "labelRowsFirstItem";
            this.labelRowsFirstItem.Size = new System.Drawing.Size(79, 13);
            this.labelRowsFirstItem.TabIndex = 2;
            this.labelRowsFirstItem.Text = "~LabelFirstItem";
            //
            // labelRowNumberingScheme
            //
            this.labelRowNumberingScheme.AutoSize = true;
            this.labelRowNumberingScheme.Location = new System.Drawing.Point(16, 80);
            this.labelRowNumberingScheme.Name = "labelRowNumberingScheme";
            this.labelRowNumberingScheme.Size = new System.Drawing.Size(91, 13);
            this.labelRowNumberingScheme.TabIndex = 1;
            this.labelRowNumberingScheme.Text = "~LabelNumbering";
            //
            // checkBoxShowPageDivision
            //
            this.checkBoxShowPageDivision.AutoSize = true;
            this.checkBoxShowPageDivision.Checked = true;
            this.checkBoxShowPageDivision.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowPageDivision.Location = new System.Drawing.Point(4, 6);
            this.checkBoxShowPageDivision.Name = "checkBoxShowPageDivision";
            this.checkBoxShowPageDivision.Size = new System.Drawing.Size(153, 17);
            this.checkBoxShowPageDivision.TabIndex = 11;
            this.checkBoxShowPageDivision.Text = "~OptionShowPageDivision";
            this.checkBoxShowPageDivision.UseVisualStyleBackColor = true;
            //
            // checkBoxSkipIO
            //
            this.checkBoxSkipIO.AutoSize = true;
            this.checkBoxSkipIO.Location = new System.Drawing.Point(22, 387);
            this.checkBoxSkipIO.Name = "checkBoxSkipIO";
            this.checkBoxSkipIO.Size = new System.Drawing.Size(146, 17);
            this.checkBoxSkipIO.TabIndex = 12;
            this.checkBoxSkipIO.Text = "~OptionSkipLettersIandO";
            this.checkBoxSkipIO.UseVisualStyleBackColor = true;
            //
            // TabPageDividerControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxSkipIO);
            this.Controls.Add(this.checkBoxShowPageDivision);
            this.Controls.Add(this.groupBoxColumnDivider);
            this.Controls.Add(this.groupBoxRowDivider);
            this.Name = "TabPageDividerControl";
            this.Size = new System.Drawing.Size(406, 407);
            this.Load += new System.EventHandler(this.TabPageDividerControl_Load);
            this.groupBoxColumnDivider.ResumeLayout(false);
            this.groupBoxColumnDivider.PerformLayout();
            this.groupBoxRowDivider.ResumeLayout(false);
            this.groupBoxRowDivider.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GroupBox groupBoxColumnDivider;
        private ComboBox comboBoxUnitColumnsWidth;
        private TextBox textBoxFirstColumn;
        private TextBox textBoxColumnsWidthDim;
        private ComboBox comboBoxColumnNumberingScheme;
        private RadioButton radioButtonFixedNumberOfColumns;
        private NumericUpDown numericUpDownNumberOfColumns;
        private RadioButton radioButtonColumnWidth;
        private CheckBox checkBoxDescendingOrderColumns;
        private Label labelColumnsFirstItem;
        private Label labelColumnNumberingScheme;
        private GroupBox groupBoxRowDivider;
        private ComboBox comboBoxUnitRowHeight;
        private TextBox textBoxRowHeightDim;
        private RadioButton radioButtonFixedNumberOfRows;
        private RadioButton radioButtonRowHeight;
        private TextBox textBoxFirstRow;
        private ComboBox comboBoxRowNumberingScheme;
        private NumericUpDown numericUpDownNumberOfRows;
        private CheckBox checkBoxDescendingOrder;
        private Label labelRowsFirstItem;
        private Label labelRowNumberingScheme;
        private CheckBox checkBoxShowPageDivision;
        private CheckBox checkBoxSkipIO;
    }
}
