using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using System.Data.SqlClient;
using ManageDataBase;
using DevExpress.XtraEditors;
using System.Linq;


namespace FluidTools
{
    public partial class ObjectPropertiesDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Finds the single connector linked to src_con. When the circuit belongs to the loaded
        /// project, the search is project-wide and _f2814_ is set to the owning circuit. Zero
        /// matches, several matches or any exception all give null.
        /// </summary>
        private FTConnector FindTargetCon(FTConnector src_con, ref FTCircuit _f2814_)
        {
            try
            {
                FTConnector[] cons = null;
                if (prj != null && prj.circuit_tree != null && prj._f2e71_(circ))
                {
                    cons = prj._f2fe0_(src_con.ID, out _f2814_);
                }
                else
                {
                    cons = circ._f2fe0_(src_con.ID);
                }
                // An ambiguous result with more than one match is treated as no target.
                if (cons != null && cons.Length == 1)
                {
                    return cons[0];
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Collects position sensor labels from the project if there is one, otherwise from the
        /// circuit. Duplicates are removed while first-seen order is kept. Any failure returns what
        /// was gathered so far.
        /// </summary>
        string[] GetPositionSensorLabels()
        {
            List<string> svals = new List<string>();
            try
            {
                List<string> vals;
                if (prj != null)
                {
                    vals = prj.GetPositionSensorLabels();
                }
                else
                {
                    vals = circ.GetPositionSensorLabels();
                }
                foreach (string s in vals)
                {
                    if (!svals.Contains(s))
                    {
                        svals.Add(s);
                    }
                }
            }
            catch
            {
            }
            return svals.ToArray();
        }

        /// <summary>
        /// Applies the dialog first, so edits are saved before another dialog opens on the
        /// connector's target component. The dialog closes if its component no longer exists.
        /// </summary>
        private void buttonSourceConnector_Click(object sender, EventArgs e)
        {
            ButtonApply_Click(sender, e);
            try
            {
                FTComponent c1 = circ.FindComponent(_f23d_);
                if (c1 == null)
                {
                    Close();
                    return;
                }
                FTConnector con = c1.GetVirtualConnector();
                if (con != null)
                {
                    FTCircuit circ1 = circ;
                    FTConnector con1 = FindTargetCon(con, ref circ1);
                    if (con1 != null && con1.component != null)
                    {
                        // Opening an object in another circuit first calls ShowCircuit on that circuit.
                        if (!object.ReferenceEquals(circ1, circ))
                        {
                            _f23f_.ShowCircuit(circ1);
                        }
                        _f23f_.OpenCompPropsDlg(circ1, con1.component, this);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Text links are refreshed after the apply, so the IDs read from the text box match the
        /// current references.
        /// </summary>
        private void buttonSourceRefComp_Click(object sender, EventArgs e)
        {
            ButtonApply_Click(sender, e);
            FTCircuit.UpdateTextLinks(circ, prj, _f23f_._f132f_);
            try
            {
                FTComponent c1 = circ.FindComponent(_f23d_);
                if (c1 == null)
                {
                    Close();
                    return;
                }
                if (c1.GraphProps.text_box != null && c1.GraphProps.text_box.LinkIds != null && c1.GraphProps.text_box.LinkIds.Length != 0)
                {
                    for (int i = 0; i < c1.GraphProps.text_box.LinkIds.Length; i++)
                    {
                        long ID;
                        // Only positive IDs are resolved. Lookup order: _f2fe1_ then _f15a0_ in
                        // this circuit, then both at project level, which also gives the owning
                        // circuit.
                        if ((ID = c1.GraphProps.text_box.LinkIds[i]) > 0)
                        {
                            // Each ID has its own try, so one unresolvable link does not stop the
                            // remaining links from opening.
                            try
                            {
                                FTCircuit circ1 = circ;

                                FTObject obj;
                                if ((obj = circ._f2fe1_(ID)) == null)
                                {
                                    circ._f15a0_(ID, out obj);
                                }
                                if (obj == null && prj != null)
                                {
                                    if ((obj = prj._f2fe1_(ID, out circ1)) == null)
                                    {
                                        prj._f15a0_(ID, out obj, out circ1);
                                    }
                                }
                                if (obj != null)
                                {
                                    if (!object.ReferenceEquals(circ1, circ))
                                    {
                                        _f23f_.ShowCircuit(circ1);
                                    }

                                    if (obj is FTComponent)
                                    {
                                        _f23f_.OpenCompPropsDlg(circ1, (FTComponent)obj, this);
                                    }
                                    if (obj is FTLine)
                                    {
                                        FTLine l1 = (FTLine)obj;
                                        _f23f_.OpenLineProperties(circ1, l1, LinePropertiesDialog.DialogTab._e5b_);
                                    }
                                    else if (obj is FTConnector)
                                    {
                                        FTConnector c2 = (FTConnector)obj;
                                        // A visible connector whose _f3a98_ is absent or has
                                        // _f3a79_ unset goes to _f1067_. Otherwise the properties
                                        // dialog of the owning component opens.
                                        if (c2.GraphProps.visible && (c2._f3a98_ == null || !c2._f3a98_._f3a79_))
                                        {
                                            _f23f_._f1067_(circ1, (FTConnector)obj);
                                        }
                                        else
                                        {
                                            _f23f_.OpenCompPropsDlg(circ1, c2.component, this);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void buttonSourceName_Click(object sender, EventArgs e)
        {
            try
            {
                FTComponent c1 = circ.FindComponent(_f23d_);
                if (c1 == null)
                {
                    Close();
                    return;
                }
                // The box is ticked only when this field has a complete value without '?' and the
                // component's own designation is empty or still contains '?'.
                if (_f9e1_.Text.Length > 0 && !_f9e1_.Text.Contains("?"))
                {
                    if (c1.designation == null || c1.designation.Length < 1 || c1.designation.Contains("?"))
                    {
                        if (!c1._f35fc_)
                        {
                            _f1676_.Checked = true;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resolves the inherit source for index 1 or 2 of comboBoxSymbolType. With no ID yet, it matches by
        /// the designation typed in comboBoxParentDesignation, first in this circuit and then across the project.
        /// Returns true when the resolved ID differs from the component's stored _f9de_.
        /// </summary>
        bool UpdateParentOrReferenceObject(FTComponent c1)
        {
            try
            {
                if (comboBoxSymbolType.SelectedIndex > 0)
                {
                    FTCircuit circ1 = circ;
                    FTComponent c2 = null;

                    designationControl._f9e7_ = comboBoxSymbolType.SelectedIndex == 1 ? "~OptionInheritFromPrimarySymbol" : "~OptionInheritFromParentObject";

                    if (_f14d8_ < 1)
                    {
                        if (!string.IsNullOrEmpty(comboBoxParentDesignation.Text))
                        {
                            string designation2 = comboBoxParentDesignation.Text;

                            foreach (FTComponent c in circ.Components)
                            {
                                // A candidate must be a different component that passes every flag
                                // test and has exactly the typed designation. The first match
                                // wins.
                                if (!c.is_move_packed && c._f34d7_._f39ce_ && c._f34d7_._f14d8_ <= 0 && c.ID != c1.ID && !c._f3965_ && !c._f35fc_ && designation2 == c.designation)
                                {
                                    _f14d8_ = c.ID;
                                    // If the match equals one of the component's own stored
                                    // designations, the designating system is left unchanged.
                                    if (c1._f1d2c_ == designation2 || c1._f34d7_._f1d2b_ == designation2)
                                    {
                                        break;
                                    }
                                    designationControl.DesignatingSystem = c._f34d7_.designating_system;
                                    break;
                                }
                            }

                            // The project is searched only when the current circuit gave no match.
                            if (_f14d8_ < 1 && prj != null)
                            {
                                foreach (FTCircuit circ2 in prj.circuit_tree)
                                {
                                    foreach (FTComponent c in circ2.Components)
                                    {
                                        if (!c.is_move_packed && c._f34d7_._f39ce_ && c._f34d7_._f14d8_ <= 0 && c.ID != c1.ID && !c._f3965_ && !c._f35fc_ && designation2 == c.designation)
                                        {
                                            _f14d8_ = c.ID;
                                            if (c1._f1d2c_ == designation2 || c1._f34d7_._f1d2b_ == designation2)
                                            {
                                                break;
                                            }
                                            designationControl.DesignatingSystem = c._f34d7_.designating_system;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        c2 = circ.FindComponent(_f14d8_);
                        if (c2 == null && prj != null)
                        {
                            c2 = prj.FindComponent(_f14d8_, out circ1);
                        }
                        if (c2 != null)
                        {
                            comboBoxParentDesignation.Text = c2.designation;
                        }
                    }

                    // Index 2 stores the ID in _f9e8_ and index 1 stores it in _f9e9_, so only one
                    // link field holds the ID.
                    if (comboBoxSymbolType.SelectedIndex == 2)
                    {
                        designationControl._f9e8_ = _f14d8_;
                    }
                    if (comboBoxSymbolType.SelectedIndex == 1)
                    {
                        designationControl._f9e9_ = _f14d8_;
                    }

                    if (comboBoxSymbolType.SelectedIndex == 1)
                    {
                        if (c2 == null)
                        {
                            c2 = circ.FindComponent(_f14d8_);
                        }
                        if (c2 == null && prj != null)
                        {
                            c2 = prj.FindComponent(_f14d8_, out circ1);
                        }
                        if (c2 != null)
                        {
                            // Inheriting from the primary copies _f39c9_ when the source has
                            // _f39ce_ set, otherwise its designation, and also copies _f127b_.
                            if (c2._f34d7_._f39ce_)
                            {
                                _f9e1_.Text = c2._f34d7_._f39c9_;
                            }
                            else
                            {
                                _f9e1_.Text = c2.designation;
                            }
                            checkBoxDisplayInPartsLists.Checked = c2._f127b_;
                        }
                    }
                }
                else
                {
                    // Index 0 means no inheritance, so both link IDs are reset.
                    designationControl._f9e8_ = 0;
                    designationControl._f9e9_ = 0;
                }
                return (!(c1._f9de_ == _f14d8_));
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the terminal grid so that column 0 holds consecutive positions 1..n in the
        /// current row order. It keeps the selection and scroll position, and raises the count
        /// spinner's minimum to the last numbered row whose cell 5 carries a Tag.
        /// </summary>
        void RenumberTerminalPos()
        {
            try
            {
                int fvci = dataGridViewTerminals.FirstDisplayedScrollingRowIndex;

                int max_num = 0;

                if (dataGridViewTerminals.Rows.Count > 1)
                {
                    List<DataGridViewRow> rows = new List<DataGridViewRow>(dataGridViewTerminals.Rows.Count);
                    List<DataGridViewRow> sel_rows = new List<DataGridViewRow>(dataGridViewTerminals.SelectedRows.Count);

                    foreach (DataGridViewRow row in dataGridViewTerminals.Rows)
                    {
                        if (!row.IsNewRow)
                        {
                            rows.Add(row);
                        }
                    }
                    foreach (DataGridViewRow row in dataGridViewTerminals.SelectedRows)
                    {
                        if (!row.IsNewRow)
                        {
                            sel_rows.Add(row);
                        }
                    }

                    // The rows have to leave the grid before their position values are rewritten
                    // and they are added back. The DataGridViewRow objects are reused, so their
                    // cells and tags survive.
                    dataGridViewTerminals.Rows.Clear();
                    int num = 1;
                    foreach (DataGridViewRow row in rows)
                    {
                        if (!row.IsNewRow)
                        {
                            if (row.Cells[5].Tag != null)
                            {
                                // max_num ends as the 1-based position of the last row with a cell
                                // 5 Tag. With tags on rows 2 and 4 of five, it is 4, so the
                                // spinner cannot drop below 4.
                                max_num = num;
                            }
                            row.Cells[0].Value = (num++).ToString();
                        }
                    }
                    dataGridViewTerminals.Rows.AddRange(rows.ToArray());
                    try
                    {
                        // AddRange can leave the first row selected by default. It is deselected
                        // first so that only the rows selected before the rebuild end up selected.
                        dataGridViewTerminals.Rows[0].Selected = false;
                        foreach (DataGridViewRow row in sel_rows)
                        {
                            row.Selected = true;
                        }
                    }
                    catch
                    {
                    }
                }

                // If the grid has fewer rows than before, setting this can throw. The outer catch
                // then also skips the spinner updates below.
                dataGridViewTerminals.FirstDisplayedScrollingRowIndex = fvci;

                numericUpDownTerminalCount.Minimum = max_num;
                // The grid's new row counts as one, so the spinner holds the number of real rows.
                numericUpDownTerminalCount.Value = dataGridViewTerminals.Rows.Count - 1;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves each selected terminal row up by one position and renumbers column 0 from 1. It
        /// does nothing when the first row is selected, because that row has nowhere to go.
        /// </summary>
        private void toolStripButtonTerminalUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewTerminals.Rows.Count > 1)
                {
                    if (!dataGridViewTerminals.Rows[0].Selected)
                    {
                        int fvci = dataGridViewTerminals.FirstDisplayedScrollingRowIndex;

                        // The array size leaves out the grid's trailing new row, and the loop
                        // breaks before reaching it.
                        DataGridViewRow[] rows = new DataGridViewRow[dataGridViewTerminals.Rows.Count - 1];

                        List<DataGridViewRow> sel_rows = new List<DataGridViewRow>(dataGridViewTerminals.SelectedRows.Count);

                        int i = 0;
                        foreach (DataGridViewRow row in dataGridViewTerminals.Rows)
                        {
                            if (dataGridViewTerminals.SelectedRows.Contains(row))
                            {
                                // A selected row swaps with the slot before it. Row 0 is never
                                // selected here, so i is at least 1 whenever this branch runs.
                                rows[i] = rows[i - 1];
                                rows[i - 1] = row;
                                sel_rows.Add(row);
                            }
                            else
                            {
                                rows[i] = row;
                            }
                            if (++i >= rows.Length)
                            {
                                break;
                            }
                        }

                        dataGridViewTerminals.SuspendLayout();
                        dataGridViewTerminals.Rows.Clear();
                        try
                        {
                            for (i = 0; i < rows.Length; i++)
                            {
                                rows[i].Cells[0].Value = (i + 1).ToString();
                            }
                            dataGridViewTerminals.Rows.AddRange(rows);
                            // AddRange leaves row 0 selected, so it is cleared before the moved
                            // rows are selected again.
                            dataGridViewTerminals.Rows[0].Selected = false;
                            foreach (DataGridViewRow row in sel_rows)
                            {
                                row.Selected = true;
                            }
                        }
                        catch
                        {
                        }
                        dataGridViewTerminals.FirstDisplayedScrollingRowIndex = fvci;
                        dataGridViewTerminals.ResumeLayout();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors the Up handler. It walks from the last real row at count - 2 down to 0, so a
        /// selected row swaps with the slot after it. The guard ensures the last real row is not
        /// selected, so i + 1 always stays inside the array.
        /// </summary>
        private void toolStripButtonTerminalDown_Click(object sender, EventArgs e)
        {
            try
            {
                int count = dataGridViewTerminals.Rows.Count;
                if (count > 1)
                {
                    if (!dataGridViewTerminals.Rows[count - 2].Selected)
                    {
                        int fvci = dataGridViewTerminals.FirstDisplayedScrollingRowIndex;

                        DataGridViewRow[] rows = new DataGridViewRow[dataGridViewTerminals.Rows.Count - 1];

                        List<DataGridViewRow> sel_rows = new List<DataGridViewRow>(dataGridViewTerminals.SelectedRows.Count);

                        for (int i = count - 2; i >= 0; i--)
                        {
                            DataGridViewRow row = dataGridViewTerminals.Rows[i];
                            if (dataGridViewTerminals.SelectedRows.Contains(row))
                            {
                                // Going backwards means rows[i + 1] is already filled when a
                                // selected row claims it. For rows A, B(selected), C the result is
                                // A, C, B.
                                rows[i] = rows[i + 1];
                                rows[i + 1] = row;
                                sel_rows.Add(row);
                            }
                            else
                            {
                                rows[i] = row;
                            }
                        }

                        dataGridViewTerminals.SuspendLayout();
                        dataGridViewTerminals.Rows.Clear();
                        try
                        {
                            for (int i = 0; i < rows.Length; i++)
                            {
                                rows[i].Cells[0].Value = (i + 1).ToString();
                            }
                            dataGridViewTerminals.Rows.AddRange(rows);
                            dataGridViewTerminals.Rows[0].Selected = false;
                            foreach (DataGridViewRow row in sel_rows)
                            {
                                row.Selected = true;
                            }
                        }
                        catch
                        {
                        }
                        dataGridViewTerminals.FirstDisplayedScrollingRowIndex = fvci;
                        dataGridViewTerminals.ResumeLayout();
                    }
                }
            }
            catch
            {
            }
        }

        private void dataGridViewCables_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void dataGridViewTerminals_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            numericUpDownTerminalCount.Value = dataGridViewTerminals.Rows.Count - 1;
            RenumberTerminalPos();
        }

        /// <summary>
        /// A multi-row delete raises this event once per row. The counter is seeded only on the
        /// first event, with the full selection size.
        /// </summary>
        private void dataGridViewTerminals_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if (_fd45_ == 0)
            {
                _fd45_ = dataGridViewTerminals.SelectedRows.Count;
            }
        }

        private void dataGridViewTerminals_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Renumbering waits until the last row of the batch has been deleted. Doing it between
            // deletes would clear and rebuild the grid while the deletion is still running.
            if (--_fd45_ < 1)
            {
                RenumberTerminalPos();
            }
        }

        /// <summary>
        /// Position and name columns compare their FTConvert._f418a_ forms instead of raw text.
        /// Null cells compare as empty strings. Other columns fall back to the default comparison.
        /// </summary>
        private void dataGridViewTerminals_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.Column.Index == 0 || e.Column.Index == 1)
            {
                try
                {
                    string x = e.CellValue1 == null ? "" : e.CellValue1.ToString();
                    string y = e.CellValue2 == null ? "" : e.CellValue2.ToString();
                    x = FTConvert._f418a_(x);
                    y = FTConvert._f418a_(y);
                    e.SortResult = string.Compare(x, y);
                    e.Handled = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Detaches the selected terminal rows without removing them. The Tag becomes 0L, cells 2–5
        /// are cleared and made read-only with a grey background, and the spinner minimum is
        /// recalculated.
        /// </summary>
        private void toolStripButtonTerminalDelete_Click(object sender, EventArgs e)
        {
            try
            {
                dataGridViewTerminals.SuspendLayout();

                DataGridViewCellStyle ro_cs = new DataGridViewCellStyle();
                ro_cs.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

                foreach (DataGridViewRow row in dataGridViewTerminals.SelectedRows)
                {
                    if (row.Tag != null && !row.IsNewRow)
                    {
                        // The Tag is set to 0L, not null, so the cell-click handler can still cast
                        // it to long. That handler then finds no component for ID 0.
                        row.Tag = 0L;

                        DataGridViewTextBoxCell c1 = (DataGridViewTextBoxCell)row.Cells[1];

                        DataGridViewComboBoxCell c2 = (DataGridViewComboBoxCell)row.Cells[2];
                        c2.Value = null;
                        c2.Items.Clear();
                        c2.Tag = null;
                        c2.ReadOnly = true;
                        c2.Style = ro_cs;

                        DataGridViewComboBoxCell c3 = (DataGridViewComboBoxCell)row.Cells[3];
                        c3.Value = null;
                        c3.Items.Clear();
                        c3.Tag = null;
                        c3.ReadOnly = true;
                        c3.Style = ro_cs;

                        DataGridViewComboBoxCell c4 = (DataGridViewComboBoxCell)row.Cells[4];
                        c4.Value = null;
                        c4.Items.Clear();
                        c4.Tag = null;
                        c4.ReadOnly = true;
                        c4.Style = ro_cs;
                        
                        DataGridViewButtonCell c5 = (DataGridViewButtonCell)row.Cells[5];
                        c5.Value = null;
                        c5.Tag = null;
                        c5.ReadOnly = true;
                        c5.FlatStyle = FlatStyle.Flat;
                        c5.Style = ro_cs;
                    }
                }

                int max_num = 0;
                int num = 1;
                foreach (DataGridViewRow row in dataGridViewTerminals.Rows)
                {
                    // Same rule as RenumberTerminalPos. The minimum is the 1-based index of the
                    // last row whose cell 5 still has a Tag.
                    if (!row.IsNewRow && row.Cells[5].Tag != null)
                    {
                        max_num = num;
                    }
                    num++;
                }
                numericUpDownTerminalCount.Minimum = max_num;

                dataGridViewTerminals.ResumeLayout();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Brings the number of real rows in line with the spinner. Shrinking keeps the first Value
        /// rows. Growing appends new read-only rows numbered from the current grid row count.
        /// </summary>
        private void numericUpDownTerminalCount_ValueChanged(object sender, EventArgs e)
        {
            dataGridViewTerminals.SuspendLayout();
            try
            {
                // The trailing new row is left out of the count. With a Value of 5 and 4 real rows
                // (Rows.Count 5), delt_rows is 1.
                int delt_rows = (int)numericUpDownTerminalCount.Value - (dataGridViewTerminals.Rows.Count - 1);
                if (delt_rows < 0)
                {
                    DataGridViewRow[] rows = new DataGridViewRow[(int)numericUpDownTerminalCount.Value];
                    for (int i = 0; i < rows.Length; i++)
                    {
                        rows[i] = dataGridViewTerminals.Rows[i];
                    }
                    dataGridViewTerminals.Rows.Clear();
                    dataGridViewTerminals.Rows.AddRange(rows);
                }

                DataGridViewCellStyle ro_cs = new DataGridViewCellStyle();
                ro_cs.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

                if (delt_rows > 0)
                {
                    List<DataGridViewRow> rows = new List<DataGridViewRow>(delt_rows);
                    // Rows.Count includes the new row, so it already equals the next 1-based
                    // position. With 4 real rows, the first added row is numbered 5.
                    int num = dataGridViewTerminals.Rows.Count;
                    for (int i = 0; i < delt_rows; i++)
                    {
                        DataGridViewRow row = new DataGridViewRow();
                        rows.Add(row);

                        DataGridViewTextBoxCell c0 = new DataGridViewTextBoxCell();
                        DataGridViewTextBoxCell c1 = new DataGridViewTextBoxCell();
                        DataGridViewComboBoxCell c2 = new DataGridViewComboBoxCell();
                        DataGridViewComboBoxCell c3 = new DataGridViewComboBoxCell();
                        DataGridViewComboBoxCell c4 = new DataGridViewComboBoxCell();
                        DataGridViewButtonCell c5 = new DataGridViewButtonCell();

                        row.Cells.AddRange(new DataGridViewCell[] { c0, c1, c2, c3, c4, c5 });

                        c0.Value = num;
                        // Column 0 holds the position and column 1 starts as the same number. They
                        // are stored as ints here, while the renumbering code writes strings.
                        c1.Value = num++;

                        c2.ReadOnly = true;
                        c2.Style = ro_cs;

                        c3.ReadOnly = true;
                        c3.Style = ro_cs;

                        c4.ReadOnly = true;
                        c4.Style = ro_cs;

                        c5.ReadOnly = true;
                        c5.FlatStyle = FlatStyle.Flat;
                        c5.Style = ro_cs;
                    }
                    dataGridViewTerminals.Rows.AddRange(rows.ToArray());
                }
            }
            catch
            {
            }
            dataGridViewTerminals.ResumeLayout();
        }

        /// <summary>
        /// For a row linked to a component of the terminal's object type, this clears all
        /// highlights and repaints. It starts the animated highlight on the linked object, which
        /// may sit in another circuit of the project.
        /// </summary>
        private void dataGridViewTerminals_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int ri = e.RowIndex;
                int ci = e.ColumnIndex;

                if (ri < 0 || ci < 0)
                {
                    return;
                }
                DataGridViewRow row = dataGridViewTerminals.Rows[ri];
                if (row.Tag != null && !row.IsNewRow)
                {
                    long ID = (long)row.Tag;
                    FTCircuit circ_found = circ;

                    FTComponent c1 = circ.FindComponent(ID);
                    if (c1 == null && prj != null)
                    {
                        c1 = prj.FindComponent(ID, out circ_found);
                    }
                    if (c1 != null)
                    {
                        if (c1.ClassType == FTObject.ObjectType._e165_)
                        {
                            circ_found._f2f44_(false);
                            foreach (FTComponent fc in circ_found.Components)
                            {
                                fc.GraphProps._f3532_();
                            }
                            _f23f_.InvalidateAllViews(circ_found, false);

                            // A click on the button cell first applies the pending edits, then
                            // calls ShowCircuit on the circuit that holds the component.
                            if (dataGridViewTerminals.Rows[ri].Cells[ci] is DataGridViewButtonCell)
                            {
                                ButtonApply_Click(sender, e);
                                _f23f_.ShowCircuit(circ_found);
                            }

                            if (c1.GraphProps.visible)
                            {
                                c1.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);

                                // These fields hold the circuit, the object ID and a counter of 10
                                // for timer _f249_.
                                _f161d_ = circ_found;
                                _f161f_ = c1.ID;
                                _f161e_ = 10;
                                _f249_.Start();
                            }

                            circ_found.SetChangedFlag();

                            circ_found._f2f46_();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same flow as the terminal click, but for cable rows. It only acts when the linked
        /// component is of type Cable.
        /// </summary>
        private void dataGridViewCables_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int ri = e.RowIndex;
                int ci = e.ColumnIndex;

                if (ri < 0 || ci < 0)
                {
                    return;
                }
                DataGridViewRow row = dataGridViewCables.Rows[ri];
                if (row.Tag != null && !row.IsNewRow)
                {
                    long ID = (long)row.Tag;
                    FTCircuit circ_found = circ;

                    FTComponent c1 = circ.FindComponent(ID);
                    if (c1 == null && prj != null)
                    {
                        c1 = prj.FindComponent(ID, out circ_found);
                    }
                    if (c1 != null)
                    {
                        if (c1.ClassType == FTObject.ObjectType.Cable)
                        {
                            circ_found._f2f44_(false);
                            foreach (FTComponent fc in circ_found.Components)
                            {
                                fc.GraphProps._f3532_();
                            }
                            _f23f_.InvalidateAllViews(circ_found, false);

                            if (dataGridViewCables.Rows[ri].Cells[ci] is DataGridViewButtonCell)
                            {
                                ButtonApply_Click(sender, e);
                                _f23f_.ShowCircuit(circ_found);
                            }

                            if (c1.GraphProps.visible)
                            {
                                c1.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);

                                _f161d_ = circ_found;
                                _f161f_ = c1.ID;
                                _f161e_ = 10;
                                _f249_.Start();
                            }

                            circ_found.SetChangedFlag();

                            circ_found._f2f46_();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void TriConStyleChanged(FTComponent.ComponentGraphics.TriConStyle style)
        {
            FTComponent context = circ.FindComponent(_f23d_);
            if (context == null)
            {
                Close();
                return;
            }

            UpdateExamplePreview(context);
        }

        private void LineColorChanged(object sender, EventArgs e)
        {
            try
            {
                FTComponent context = circ.FindComponent(_f23d_);
                if (context == null)
                {
                    Close();
                    return;
                }

                if (colorControlFill.Visible)
                {
                    if (checkBoxFillColor.Checked)
                    {
                        colorControlFill.color = colorControl.color;
                    }
                    colorControlFill.Enabled = checkBoxFillColor.Checked;
                }

                UpdateExamplePreview(context);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Before editing starts, a cell holding its untranslated source in Tag shows that source.
        /// This lets the user edit the original text instead of the translation.
        /// </summary>
        private void dataGridViewTable_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                if (dataGridViewUserAttributes.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag != null && dataGridViewUserAttributes.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag is string)
                {
                    dataGridViewUserAttributes.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = (string)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
                }
                toolStripButtonShowTranslationTable.Enabled = ButtonShowTranslationTable.Enabled;

                // The value column uses attribute-specific suggestions when that option is on. The
                // lookup is first by the lower-cased attribute name, then by the name stored in
                // the name cell's Tag. The comment column looks up by name only. Suggestions are
                // enabled only when the chosen list is not empty.
                List<string> d = GalriVia.SharedResources.text_buffer;
                if (e.ColumnIndex == 1)
                {
                    d = null;
                    if (dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Value != null)
                    {
                        if (GalriVia.Options.FTOptions.AttributeSpecificValuesTextBuffer.Value)
                        {
                            GalriVia.SharedResources.TextBufferAttribValue.TryGetValue(dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Value.ToString().ToLower(), out d);
                            if (d == null)
                            {
                                string s = dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Tag as string;
                                if (s != null && !string.IsNullOrEmpty(s))
                                {
                                    GalriVia.SharedResources.TextBufferAttribValue.TryGetValue(s.ToLower(), out d);
                                }
                            }
                        }
                        else
                        {
                            d = GalriVia.SharedResources._f3452_;
                        }
                    }
                }
                else if (e.ColumnIndex == 3)
                {
                    d = null;
                    if (dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Value != null)
                    {
                        if (GalriVia.Options.FTOptions.AttributeSpecificValuesTextBuffer.Value)
                        {
                            GalriVia.SharedResources.TextBufferAttribComment.TryGetValue(dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Value.ToString().ToLower(), out d);
                        }
                        else
                        {
                            d = GalriVia.SharedResources._f3453_;
                        }
                    }
                }

                toolStripButtonTextBuffer.Enabled = d != null && d.Count > 0;
            }
            catch
            {
            }

            // Clipboard copy is off during editing and is turned back on in CellEndEdit.
            dataGridViewUserAttributes.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
        }

        /// <summary>
        /// Translate using Translation Table if available
        /// </summary>
        /// <param name="cell"></param>
        void translate_cell(DataGridViewCell cell)
        {
            try
            {
                // The cell's Tag keeps the untranslated value and Value gets the translated text.
                // A changed cell is tinted with the Info colour.
                DataGridViewRow row = cell.OwningRow;
                bool changed = false;
                if (cell.Tag == null)
                {
                    cell.Tag = cell.Value;
                }
                if (cell.Tag != null && cell.Tag is string)
                {
                    cell.Tag = cell.Value;
                    {
                        if (dataGridViewUserAttributes.Tag != null && dataGridViewUserAttributes.Tag is GalriVia.SharedResources.LanguageTable)
                        {
                            GalriVia.SharedResources.LanguageTable tt = (GalriVia.SharedResources.LanguageTable)dataGridViewUserAttributes.Tag;

                            if (tt != null)
                            {
                                string s = (string)cell.Value;
                                string s2;
                                if ((s2 = FTCircuit._f2f0f_(tt, s, circ._f2f0d_(prj))) != s)
                                {
                                    changed = true;
                                    cell.Value = s2;
                                }
                            }
                        }
                    }
                }
                if (changed)
                {
                    cell.Style.BackColor = Color.FromKnownColor(KnownColor.Info);

                    //Update by default the description

                    if (row.Cells[0].Tag is string)
                    {
                        // _f14d5_ is set while the description fields are written and cleared in
                        // finally, so it is always reset.
                        _f14d5_ = true;
                        string s1 = (string)row.Cells[0].Tag;
                        // When the row is one of the two attributes matched by the FTConst fields,
                        // the raw untranslated value is copied into the matching text field.
                        if (s1 == FTConst.DKIDescription)
                        {
                            textBoxDescription.Text = (string)cell.Tag;
                        }
                        if (s1 == FTConst.DKIPartNumber)
                        {
                            textBoxPartNumber.Text = (string)cell.Tag;
                        }
                    }
                }
                else
                {
                    cell.Style.BackColor = dataGridViewUserAttributes.DefaultCellStyle.BackColor;
                }
            }
            catch
            {
            }
            finally
            {
                _f14d5_ = false;
            }
        }

        private void dataGridViewTable_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    translate_cell(dataGridViewUserAttributes.Rows[e.RowIndex].Cells[e.ColumnIndex]);
                }
                toolStripButtonShowTranslationTable.Enabled = false;
                toolStripButtonTextBuffer.Enabled = false;
            }
            catch
            {
            }
            dataGridViewUserAttributes.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText;
        }

        /// <summary>
        /// _f240_ stays set while the symbol picker is open. The caret position is saved before the
        /// modal dialog opens and put back afterwards.
        /// </summary>
        private void buttonAppendSymbol_Click(object sender, EventArgs e)
        {
            _f240_ = true;
            int pos = richTextBoxText.SelectionStart;

            PredefinedVariableDialog dlg = new PredefinedVariableDialog();

            if (dlg.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dlg.str))
            {
                richTextBoxText.SelectionStart = pos;
                AppendLine(dlg.str, circ != null ? circ.ID : -1);
            }
            _f240_ = false;
        }

        /// <summary>
        /// Inserts str into richTextBoxText. An empty current line is replaced. In separator mode, str is
        /// spliced at the caret and padded with _f4380_ where needed. Otherwise str goes in as a
        /// new line before the caret line, or after it when the caret is at the end. Any failure
        /// replaces the whole text with str.
        /// </summary>
        void AppendLine(string str, long ID)
        {
            try
            {
                if (!(GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV6)))
                {
                    richTextBoxText.Text = "";
                }

                if (ID > 0 && !string.IsNullOrEmpty(str))
                {
                    // A positive ID is recorded for this string, keyed by the inserted text.
                    AttribLinkIDs[str] = ID;
                }

                int sel_pos = richTextBoxText.SelectionStart;
                int sel_len = richTextBoxText.SelectionLength;
                if (sel_pos >= 0)
                {
                    int line_idx = richTextBoxText.GetLineFromCharIndex(sel_pos);

                    // Splitting on the whole NewLine sequence gives one entry per line, so joining
                    // with NewLine afterwards keeps the line breaks as they were.
                    List<string> lines = new List<string>(richTextBoxText.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None));

                    if (lines[line_idx].Length < 1)
                    {
                        // The temporary assignment to Text is overwritten by the join on the next
                        // line.
                        lines[line_idx] = richTextBoxText.Text = str;
                        richTextBoxText.Text = string.Join(Environment.NewLine, lines.ToArray());
                    }
                    else if (prj != null && prj._f4381_)
                    {
                        if (sel_pos > 0)
                        {
                            // A separator is added before str unless the character before the
                            // caret is already one. The same rule applies after str when more text
                            // follows the selection.
                            if (richTextBoxText.Text.Substring(sel_pos - 1, 1) != prj._f4380_.ToString())
                            {
                                str = prj._f4380_.ToString() + str;
                            }
                        }
                        string new_text = richTextBoxText.Text.Substring(0, sel_pos) + str;

                        if (sel_pos + sel_len < richTextBoxText.Text.Length)
                        {
                            if (richTextBoxText.Text.Substring(sel_pos, 1) != prj._f4380_.ToString())
                            {
                                new_text += prj._f4380_;
                            }
                            new_text += richTextBoxText.Text.Substring(sel_pos + sel_len);
                        }
                        richTextBoxText.Text = new_text;
                    }
                    else
                    {
                        if (sel_pos == richTextBoxText.Text.Length)
                        {
                            line_idx++;
                        }
                        lines.Insert(line_idx, richTextBoxText.Text = str);
                        richTextBoxText.Text = string.Join(Environment.NewLine, lines.ToArray());
                    }
                }
                else
                {
                    richTextBoxText.Text = str;
                }
            }
            catch
            {
                richTextBoxText.Text = str;
            }
        }

        /// <summary>
        /// Opens the database attribute picker for a clone of the component. The clone can point at
        /// the database chosen in comboBoxTranslationDatabase without changing the real component. The picked attribute
        /// is inserted at the saved caret, in quotes if checkBoxAttributeLink is checked.
        /// </summary>
        private void buttonAppendAttribute_Click(object sender, EventArgs e)
        {

            FTComponent context = circ.FindComponent(_f23d_);
            if (context == null)
            {
                Close();
                return;
            }
            _f240_ = true;

            string db_name = circ._f2efb_(prj);

            FTComponent tmp_c = context.Clone(true, true, true);
            if (tmp_c.GraphProps.text_box != null)
            {
                try
                {
                    if (comboBoxTranslationDatabase.SelectedItem != null && comboBoxTranslationDatabase.SelectedItem is AdoDb.LanguageDef)
                    {
                        AdoDb.LanguageDef c = (AdoDb.LanguageDef)comboBoxTranslationDatabase.SelectedItem;

                        // The selected database also becomes db_name for the picker. If this
                        // fails, the clone's database is cleared and db_name keeps its
                        // circuit-level value.
                        db_name = tmp_c.GraphProps.text_box._f22fc_ = c.name_id;
                    }
                }
                catch
                {
                    tmp_c.GraphProps.text_box._f22fc_ = null;
                }
            }

            GalriVia.SharedResources.LanguageTable TBNconfig = GalriVia.SharedResources.GetTranslationTable(tmp_c, circ, prj);
            if (TBNconfig != null)
            {
                int sel_pos = richTextBoxText.SelectionStart;

                FTSearchListCtrl.SearchListDialog subscribed_databases_dlg = new FTSearchListCtrl.SearchListDialog(TBNconfig, db_name, _f14f9_);

                if (subscribed_databases_dlg.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(subscribed_databases_dlg.str))
                {
                    if (checkBoxAttributeLink.Checked)
                    {
                        subscribed_databases_dlg.str = "\"" + subscribed_databases_dlg.str + "\"";
                    }
                    richTextBoxText.SelectionStart = sel_pos;
                    AppendLine(subscribed_databases_dlg.str, -1);
                }
            }
            else
            {
                // With no component-specific configuration, the local configuration is used
                // instead. If the picker reports _f52d2_, the owner is marked as changed.
                GalriVia.SharedResources.TranslationIdList Local_TBNconfig = GalriVia.SharedResources.GetTranslationIdList(circ, prj);
                if (Local_TBNconfig != null)
                {
                    int sel_pos = richTextBoxText.SelectionStart;

                    FTSearchListCtrl.SearchListDialog subscribed_databases_dlg = new FTSearchListCtrl.SearchListDialog(Local_TBNconfig, _f14f9_, (string)null);

                    if (subscribed_databases_dlg.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(subscribed_databases_dlg.str))
                    {
                        richTextBoxText.SelectionStart = sel_pos;
                        AppendLine(subscribed_databases_dlg.str, -1);
                    }

                    if (subscribed_databases_dlg._f52d2_)
                    {
                        _f23f_.SetChangedFlag();
                    }
                }
            }
            _f240_ = false;
        }
    }

}
