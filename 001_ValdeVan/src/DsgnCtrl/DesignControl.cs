/*
 * Presents an editable grid of naming elements, where each row holds a prefix, an aspect, a
 * postfix, a numbering style, a value and a variable flag. On load, the control gathers the
 * attribute names of every component in the circuits returned by project.GetAllCircuits, then adds
 * three default rows. Adding rows fires the RowsAdded handler, which fills each row's aspect and
 * numbering lists from fixed entries plus those attribute names. The editing and validation
 * handlers let the blank first aspect entry be replaced by typed text, so a row can carry an
 * aspect that is not in the list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using GalriVia;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using static GalriVia.SharedResources;

namespace DsgnCtrl
{
    public partial class DesignControl : UserControl
    {
        FTProject project;
        public DesignControl(FTProject prj)
        {
            InitializeComponent();
            project = prj;
        }

        /// <summary>
        /// Holds distinct attribute names collected in Load. dgvDesign_RowsAdded reads it, so it
        /// must be filled before any rows are added.
        /// </summary>
        HashSet<string> attribs = new HashSet<string>();

        void dgvDesign_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Column 1 is the aspect combo column. The handler is removed before it is added
            // because the grid reuses its editing control, and adding it each time would stack
            // duplicate subscriptions.
            if(dgvDesign.CurrentCell.ColumnIndex == 1)
            {
                ComboBox cb = e.Control as ComboBox;
                if(cb!=null)
                {
                    cb.SelectedIndexChanged -= new EventHandler(ComboBox_SelectedIndexChanged);
                    // Index 0 is the blank entry added in dgvDesign_RowsAdded. Only while it is
                    // selected can the user type free text; the other entries can only be picked.
                    cb.DropDownStyle = (cb.SelectedIndex == 0) ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                    cb.SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
                }
            }
        }

        void dgvDesign_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if(e.ColumnIndex == 1)
            {
                DataGridViewComboBoxCell cc = dgvDesign.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCell;
                // Typed aspect text that is not yet in the list replaces entry 0, so a cell's list
                // holds at most one custom value. The edit is committed before the cell value is
                // set to that text.
                if (cc!=null && e.FormattedValue.ToString() != string.Empty && !cc.Items.Contains(e.FormattedValue))
                {
                    cc.Items[0] = e.FormattedValue;
                    if(dgvDesign.IsCurrentCellDirty)
                    {
                        dgvDesign.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    }
                    cc.Value = e.FormattedValue;
                }
            }
        }

        void dgvDesign_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if(e.ColumnIndex == 1)
            {
                // Cancelling suppresses the grid's default error handling when an aspect value
                // does not match the cell's list.
                e.Cancel = true;
            }
        }

        void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(dgvDesign.CurrentCell.ColumnIndex == 1)
            {
                (sender as ComboBox).DropDownStyle = ((sender as ComboBox).SelectedIndex == 0) ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            }
        }


        /// <summary>
        /// The cell order must match the designer's column order, because Load and
        /// dgvDesign_RowsAdded address cells by index: 1 is aspect, 3 is numbering and 5 is the
        /// variable flag.
        /// </summary>
        private DataGridViewRow NewRow() {
            DataGridViewRow new_row = new DataGridViewRow();
            DataGridViewTextBoxCell prefixCell = new DataGridViewTextBoxCell();
            DataGridViewComboBoxCell aspectCell = new DataGridViewComboBoxCell();
            DataGridViewTextBoxCell postfixCell = new DataGridViewTextBoxCell();
            DataGridViewComboBoxCell numberingCell = new DataGridViewComboBoxCell();
            DataGridViewTextBoxCell valueCell = new DataGridViewTextBoxCell();
            DataGridViewDisableCheckBoxCell variableCell = new DataGridViewDisableCheckBoxCell();
            new_row.Cells.AddRange(prefixCell, aspectCell, postfixCell, numberingCell, valueCell, variableCell);
            return new_row;
        }

        void DesignControl_Load(object sender, EventArgs e)
        {
           
            foreach (FTCircuit circuit in project.GetAllCircuits())
            {
                foreach (FTComponent comp in circuit.Components)
                {
                    foreach (FTComponent.ComponentAttribute attr in comp.AllAttributes)
                    {
                        attribs.Add(attr.name);
                    }
                }
            }

             
            {
                List<DataGridViewRow> rows = new List<DataGridViewRow>();

                DataGridViewRow rowComponent = NewRow();                
                rows.Add(rowComponent);
                DataGridViewRow rowLocation = NewRow();                
                rows.Add(rowLocation);
                DataGridViewRow rowSheet = NewRow();                
                rows.Add(rowSheet);

                dgvDesign.Rows.Clear();
                // Adding the rows fires dgvDesign_RowsAdded, which fills the combo lists and sets
                // numbering to "Automatisch". The values below are set afterwards and overwrite
                // that default; for example, the component row ends with "1,2,3,...".
                dgvDesign.Rows.AddRange(rows.ToArray());

                rowComponent.Cells[0].Value = "=";
                rowComponent.Cells[1].Value = "Komponente";
                rowComponent.Cells[3].Value = "1,2,3,...";
                rowComponent.Cells[5].Value = false;
                rowLocation.Cells[0].Value = "+";
                rowLocation.Cells[1].Value = "Ort";
                rowLocation.Cells[3].Value = "Konstant";
                rowLocation.Cells[5].Value = false;
                rowSheet.Cells[0].Value = ":";
                rowSheet.Cells[1].Value = "Blattnummer";
                rowSheet.Cells[3].Value = "Automatisch";
                rowSheet.Cells[5].Value = true;
            }

        }

        private void dgvDesign_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                // Visits every row reported by the event; for example, RowIndex 0 with RowCount 3
                // visits rows 0, 1 and 2. Any exception ends the filling for the remaining rows.
                for (int j = e.RowIndex; j < e.RowIndex + e.RowCount; j++)
                {
                    DataGridViewComboBoxCell aspectCell = (DataGridViewComboBoxCell)dgvDesign.Rows[j].Cells[1];

                    // This blank first entry is the slot that dgvDesign_CellValidating overwrites
                    // with typed text.
                    aspectCell.Items.Add("");
                    aspectCell.Items.Add("Komponente");
                    aspectCell.Items.Add("Anlage");
                    aspectCell.Items.Add("Schaltkreis");
                    aspectCell.Items.Add("Ort");
                    aspectCell.Items.Add("Blattnummer");

                    foreach (string attrName in attribs)
                    {
                        // The collected attribute names follow the six fixed aspects, each passed
                        // through TransProg.
                        aspectCell.Items.Add(TransProg(attrName));
                    }

                    DataGridViewComboBoxCell numberingCell = (DataGridViewComboBoxCell)dgvDesign.Rows[j].Cells[3];

                    numberingCell.Items.Add("Konstant");
                    numberingCell.Items.Add("Automatisch");
                    numberingCell.Items.Add("1,2,3,...");
                    numberingCell.Items.Add("10,20,30,...");
                    numberingCell.Items.Add("a,b,c,...");
                    numberingCell.Value = "Automatisch";

                }
            }
            catch { }

        }
    }
}
