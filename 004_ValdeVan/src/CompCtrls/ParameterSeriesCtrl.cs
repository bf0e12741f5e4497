/*
 * Shows a DataGridView with no border, docked to fill the control. Its columns are a reference
 * label, an interval start and end, a read-only range, a unit picked from a color list box column,
 * and a hidden display check box. Users cannot add or delete rows, and a cell goes into edit mode
 * as soon as it gets focus. The grid's CellEnter, CellEndEdit, CellValueChanged and
 * EditingControlShowing events are routed to the TableParData handlers below.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CompCtrls
{
    /// <summary>
    /// Grid control for a series of parameter intervals.
    /// </summary>
    public class ParameterSeriesCtrl : UserControl
    {
        private double minValue;
        private double maxValue;
        private bool isUpdating;
        private ComboBox editingComboBox;

        /// <summary>
        /// Built with useUserOverride false, so it keeps the plain en-US separators whatever the
        /// user's regional settings are.
        /// </summary>
        public static NumberFormatInfo NumberFormat = new CultureInfo("en-US", false).NumberFormat;

        public ParameterSeriesCtrl()
        {
            InitializeComponent();
        }

        private void TableParData_CellValueChanged(object sender,
                                                   DataGridViewCellEventArgs e)
        {
        }

        private void TableParData_CurrentCellDirtyStateChanged(object sender,
                                                               EventArgs e)
        {

        }

        private void TableParData_EditingControlShowing(object sender,
                                                        DataGridViewEditingControlShowingEventArgs e)
        {

        }

        private void TableParData_CellEndEdit(object sender,
                                              DataGridViewCellEventArgs e)
        {
        }

        private void TableParData_CellEnter(object sender,
                                            DataGridViewCellEventArgs e)
        {
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView TableParData;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnReferenceLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIntervalStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIntervalEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRange;
        private GalriVia.DataGridViewColorListBoxCell.DataGridViewColorListBoxColumn ColumnUnit;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnDisplay;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Users may drag columns to reorder them, so a column's DisplayIndex can differ from the
        /// order given in AddRange; the Name set on each column stays fixed. With the Fill mode,
        /// visible columns share the grid width.
        /// </summary>
        private void InitializeComponent()
        {
            this.TableParData = new System.Windows.Forms.DataGridView();
            this.ColumnReferenceLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIntervalStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIntervalEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRange = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUnit = new GalriVia.DataGridViewColorListBoxCell.DataGridViewColorListBoxColumn();
            this.ColumnDisplay = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.TableParData)).BeginInit();
            this.SuspendLayout();
            //
            // TableParData
            //
            this.TableParData.AllowUserToAddRows = false;
            this.TableParData.AllowUserToDeleteRows = false;
            this.TableParData.AllowUserToOrderColumns = true;
            this.TableParData.AllowUserToResizeRows = false;
            this.TableParData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.TableParData.BackgroundColor = System.Drawing.SystemColors.Control;
            this.TableParData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TableParData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TableParData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnReferenceLabel,
            this.ColumnIntervalStart,
            this.ColumnIntervalEnd,
            this.ColumnRange,
            this.ColumnUnit,
            this.ColumnDisplay});
            this.TableParData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableParData.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.TableParData.Location = new System.Drawing.Point(0, 0);
            this.TableParData.MultiSelect = false;
            this.TableParData.Name = "TableParData";
            this.TableParData.RowHeadersVisible = false;
            this.TableParData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TableParData.ShowCellToolTips = false;
            this.TableParData.ShowEditingIcon = false;
            this.TableParData.Size = new System.Drawing.Size(482, 282);
            this.TableParData.TabIndex = 2;
            this.TableParData.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.TableParData_CellEndEdit);
            this.TableParData.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.TableParData_CellEnter);
            this.TableParData.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.TableParData_CellValueChanged);
            this.TableParData.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.TableParData_EditingControlShowing);
            //
            // ColumnReferenceLabel
            //
            this.ColumnReferenceLabel.HeaderText = "~LabelReferenceLabel";
            this.ColumnReferenceLabel.Name = "ColumnReferenceLabel";
            //
            // ColumnIntervalStart
            //
            this.ColumnIntervalStart.HeaderText = "~LabelIntervalStart";
            this.ColumnIntervalStart.Name = "ColumnIntervalStart";
            //
            // ColumnIntervalEnd
            //
            this.ColumnIntervalEnd.HeaderText = "~LabelIntervalEnd";
            this.ColumnIntervalEnd.Name = "ColumnIntervalEnd";
            //
            // ColumnRange
            //
            this.ColumnRange.HeaderText = "~ColumnHeaderRange";
            this.ColumnRange.Name = "ColumnRange";
            this.ColumnRange.ReadOnly = true;
            //
            // ColumnUnit
            //
            this.ColumnUnit.HeaderText = "~LabelUnit";
            this.ColumnUnit.Name = "ColumnUnit";
            //
            // ColumnDisplay
            //
            this.ColumnDisplay.HeaderText = "~DoDisplay";
            this.ColumnDisplay.Name = "ColumnDisplay";
            this.ColumnDisplay.Visible = false;
            //
            // ParameterSeriesCtrl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TableParData);
            this.Name = "ParameterSeriesCtrl";
            this.Size = new System.Drawing.Size(482, 282);
            ((System.ComponentModel.ISupportInitialize)(this.TableParData)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
