/*
 * Holds one named attribute of a component, line, tree node or circuit: a name, an optional id, a
 * value, a comment and an inherited flag. It also moves attribute rows between a DataGridView and
 * the clipboard. An attribute is shown by its id when it has one and by its name otherwise, and
 * the grid code uses the same rule, reading the attribute from a row's Tag, both to label copied
 * rows and to match pasted lines to existing rows. Copying writes two formats at once: plain text
 * holding only the value column, and a tab-delimited format named by _f3974_, which PasteGridRows
 * reads first. Clone links a source and its copy to each other through _f358d_, and
 * CollectObjectIDs registers an attribute and its container in a shared Hashtable keyed by ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO.Compression;
using System.Runtime.Caching;
using System.Data;
using System.Net.Http;

namespace GalriVia
{
	//Encapsulates the functionality of a component as part of a schematic.
    public partial class FTComponent
    {    
        //Stores name/value pairs representing the data loaded for a component from the file.
        public partial class ComponentAttribute
        {
            public string name;
            /// <summary>
            /// Backing field for id. Only the four-argument constructor sets it, so attributes
            /// built with three arguments have a null id and fall back to name in ToString and in
            /// the grid code.
            /// </summary>
            private string _f1503_ = null;
            public string id { get { return _f1503_; } }
            public string _f396d_;
            public string _f396e_;
            public string _f396f_;
            public string value;
            public string comment;
            public bool inherited;
            public FTComponent _f3970_;
            public FTComponent.ComponentAttribute _f358d_ = null;

            public bool _f3971_ = false;

            /// <summary>
            /// Example: an attribute with no id, name Gain and value 2 prints as "Gain = 2". Once
            /// an id is set, only the id is printed.
            /// </summary>
            public override string ToString()
            {
                if (string.IsNullOrEmpty(this.id))
                {
                    return this.name + " = " + this.value;
                }
                else
                {
                    return this.id;
                }
            }

            /// <summary>
            /// True only when name begins with FTConst.NameValueSeparator and comment begins with
            /// FTConst.ParamMarker. A null name or comment gives false rather than throwing.
            /// </summary>
            public bool _f3972_
            {
                get
                {
                    return this.name != null && this.comment != null && this.name.StartsWith(FTConst.NameValueSeparator) && this.comment.StartsWith(FTConst.ParamMarker);
                }
            }
            /// <summary>
            /// Tests only the comment prefix FTConst.UriPrefixUpper, but still needs a non-null
            /// name. StartsWith is called without a comparison argument, so the test is
            /// case-sensitive.
            /// </summary>
            public bool _f3973_
            {
                get
                {
                    return this.name != null && this.comment != null && this.comment.StartsWith(FTConst.UriPrefixUpper);
                }
            }
            /// <summary>
            /// Every new instance takes its ID from SharedResources.NewObjectId when it is initialised.
            /// </summary>
            public long ID = SharedResources.NewObjectId;
            /// <summary>
            /// Clipboard format name under which CopyGridRows stores the tab-delimited rows, and
            /// which PasteGridRows checks before plain text.
            /// </summary>
            public const string _f3974_ = "FluidToolsAttributeData";          
            /// <summary>
            /// The copy is shallow. When new_ids is true, the copy takes a fresh ID from
            /// SharedResources.NewObjectId; when it is false, the copy keeps the source ID, so both
            /// share it. Either way the source and the copy are linked to each other through
            /// _f358d_, which replaces any earlier link on the source.
            /// </summary>
            public FTComponent.ComponentAttribute Clone(bool new_ids)
            {
                FTComponent.ComponentAttribute copy = (FTComponent.ComponentAttribute)this.MemberwiseClone();
                if (new_ids)
                {
                    copy.ID = SharedResources.NewObjectId;
                }
                this._f358d_ = copy;
                copy._f358d_ = this;
                return copy;
            }
            /// <summary>
            /// Leaves id null, so the attribute is identified by name. inherited, _f3971_ and the
            /// link fields keep their defaults, and ID is drawn from SharedResources.NewObjectId by
            /// its field initialiser.
            /// </summary>
            public ComponentAttribute(string name_str, string _f3a15_, string _f4f4c_)
            {
                this.name = name_str;
                this.value = _f3a15_;
                this.comment = _f4f4c_;
            }
            /// <summary>
            /// Same as the three-argument constructor, but also sets the id that ToString and the
            /// grid copy and paste code prefer over name.
            /// </summary>
            public ComponentAttribute(string _f531_, string name_str, string _f3a15_, string _f4f4c_)
            {
                this._f1503_ = _f531_;
                this.name = name_str;
                this.value = _f3a15_;
                this.comment = _f4f4c_;
            }
            /// <summary>
            /// Registers the attribute under its ID and its container under the negated ID, so a
            /// lookup by -ID finds the owner of an attribute found by ID. An existing entry under
            /// either key is overwritten. The other overloads differ only in the container type.
            /// </summary>
            public void CollectObjectIDs(System.Collections.Hashtable object_table, FTComponent containing_comp)
            {
                object_table[this.ID] = this;
                object_table[-this.ID] = containing_comp;
            }
            public void CollectObjectIDs(System.Collections.Hashtable object_table, FTLine containing_line)
            {
                object_table[this.ID] = this;
                object_table[-this.ID] = containing_line;
            }
            public void CollectObjectIDs(System.Collections.Hashtable object_table, FTTreeNode containing_node)
            {
                object_table[this.ID] = this;
                object_table[-this.ID] = containing_node;
            }
            public void CollectObjectIDs(System.Collections.Hashtable object_table, GalriVia.FTCircuit containing_circ)
            {
                object_table[this.ID] = this;
                object_table[-this.ID] = containing_circ;
            }
            /// <summary>
            /// Copies the selected rows of dataGridAttribs to the clipboard when do_copy is set,
            /// then removes them when do_cut is set. The two steps are independent, so a cut
            /// without a copy just deletes the rows. Every failure, including clipboard access
            /// errors, is swallowed by the outer catch, so the caller gets no signal.
            /// </summary>
            public static void CopyGridRows(DataGridView dataGridAttribs, bool do_copy, bool do_cut)
            {
                try
                {
                    if (do_copy)
                    {
                        // Sized to the whole grid and indexed by row index, so rows keep grid
                        // order in the output whatever the selection order was. Entries for
                        // unselected rows stay null, which marks them for skipping below.
                        string[,] cells = new string[dataGridAttribs.RowCount, dataGridAttribs.ColumnCount];
                        StringBuilder sb = new StringBuilder();
                        List<string> values = new List<string>();
                        foreach (System.Windows.Forms.DataGridViewRow selRow in dataGridAttribs.SelectedRows)
                        {
                            for (int col = 0; col < selRow.Cells.Count; col++)
                            {
                                System.Windows.Forms.DataGridViewCell cell = selRow.Cells[col];
                                // A read-only first cell on a row tagged with an attribute is
                                // written as the attribute's id, or its name when id is empty. The
                                // name column then holds the same key that PasteGridRows matches
                                // on.
                                if (col == 0 && cell.ReadOnly && selRow.Tag != null && selRow.Tag is FTComponent.ComponentAttribute)
                                {
                                    FTComponent.ComponentAttribute attr = (FTComponent.ComponentAttribute)selRow.Tag;
                                    if (!string.IsNullOrEmpty(attr.id))
                                    {
                                        cells[selRow.Index, col] = attr.id;
                                    }
                                    else
                                    {
                                        cells[selRow.Index, col] = attr.name;
                                    }
                                }
                                else
                                {
                                    if (cell.Value != null)
                                    {
                                        // A string Tag on the cell wins over its displayed Value.
                                        // A null Value gives an empty string even when a Tag is
                                        // set.
                                        if (cell.Tag != null && cell.Tag is string)
                                        {
                                            cells[selRow.Index, col] = cell.Tag.ToString();
                                        }
                                        else
                                        {
                                            cells[selRow.Index, col] = cell.Value.ToString();
                                        }
                                    }
                                    else
                                    {
                                        cells[selRow.Index, col] = "";
                                    }
                                }
                            }
                        }
                        // Only rows whose every column was filled are emitted, which in practice
                        // means the selected rows. Example: a selected row Gain, 2, True, note in
                        // a four-column grid becomes "Gain\t2\tTrue\tnote\t" plus a newline, with
                        // a tab after every column including the last, and adds 2 to values.
                        for (int rowIndex = 0; rowIndex < dataGridAttribs.RowCount; rowIndex++)
                        {
                            bool complete = true;
                            for (int col = 0; col < dataGridAttribs.ColumnCount; col++)
                            {
                                if (cells[rowIndex, col] == null)
                                {
                                    complete = false;
                                    break;
                                }
                            }
                            if (complete)
                            {
                                values.Add(cells[rowIndex, 1]);
                                for (int col = 0; col < dataGridAttribs.ColumnCount; col++)
                                {
                                    if (cells[rowIndex, col] != null)
                                    {
                                        sb.Append(cells[rowIndex, col]);
                                    }
                                    sb.Append("\t");
                                }
                                sb.Append(Environment.NewLine);
                            }
                        }
                        // Plain text gets only the value column, one value per line, while the
                        // named format gets full rows. Each format is set in its own try, so a
                        // failure in one does not stop the other or the clipboard write.
                        if (sb.Length > 0)
                        {
                            DataObject dataObject = new DataObject();
                            try
                            {
                                string text = string.Join(Environment.NewLine, values.ToArray());
                                if (!string.IsNullOrEmpty(text))
                                {
                                    dataObject.SetText(text);
                                }
                            }
                            catch
                            {
                            }
                            // the attribute table tab delimited data
                            try
                            {
                                dataObject.SetData(ComponentAttribute._f3974_, sb.ToString());
                            }
                            catch
                            {
                            }
                            // Copy both data formats to the clipboard
                            try
                            {
                                System.Windows.Forms.Clipboard.Clear();
                                // Passing true keeps the data on the clipboard after the
                                // application exits.
                                System.Windows.Forms.Clipboard.SetDataObject(dataObject, true);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Remove from source grid, if a cut was requested ...
                    if (do_cut)
                    {
                        if (dataGridAttribs.SelectedRows.Count > 0)
                        {
                            // The selection is copied to an array first because removing a row
                            // changes SelectedRows, which would break enumeration over it
                            // directly. The grid's new-row placeholder is skipped, since it cannot
                            // be removed.
                            System.Windows.Forms.DataGridViewRow[] seRows = new System.Windows.Forms.DataGridViewRow[dataGridAttribs.SelectedRows.Count];
                            dataGridAttribs.SelectedRows.CopyTo(seRows, 0);
                            foreach (System.Windows.Forms.DataGridViewRow row in seRows)
                            {
                                if (!row.IsNewRow)
                                {
                                    dataGridAttribs.Rows.Remove(row);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            /// <summary>
            /// Reads rows from the clipboard and merges them into the grid, taking the _f3974_
            /// format first and plain text otherwise. A line whose first field matches an existing
            /// row updates that row, and any other line adds a new row tagged with a fresh
            /// attribute. All exceptions are swallowed.
            /// </summary>
            public static void PasteGridRows(System.Windows.Forms.DataGridView dataGridViewUserAttributes)
            {
                try
                {
                    string data = "";
                    if (Clipboard.ContainsData(ComponentAttribute._f3974_))
                    {
                        data = (string)Clipboard.GetData(ComponentAttribute._f3974_);
                    }
                    if (string.IsNullOrEmpty(data) && Clipboard.ContainsText())
                    {
                        // Switching formats back to original string data will break old attribute copy/paste sessions.
                        // So still require a foreknowledge of the intended dataset to make sense of it ;)
                        data = Clipboard.GetText();
                    }
                    if (!string.IsNullOrEmpty(data))
                    {
                        // Grids with fewer than four columns have no checkbox column. In them the
                        // third field is skipped and the fourth goes into column 2 instead of
                        // column 3.
                        bool fewColumns = dataGridViewUserAttributes.ColumnCount < 4;
                        if (data.Length > 0)
                        {
                            // Lines are split on the platform newline, and empty lines are
                            // dropped.
                            string[] lines = data.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var line in lines)
                            {
                                // Leading tabs are trimmed, and a line needs at least a name and a
                                // value field. The trailing tab written by CopyGridRows only adds
                                // an empty last field, which is ignored. Example:
                                // "Gain\t2\tTrue\tnote\t" splits into Gain, 2, True, note and an
                                // empty string.
                                string[] fields = line.TrimStart('\t').Split('\t');
                                if (fields.Length > 1)
                                {
                                    bool found = false;
                                    foreach (System.Windows.Forms.DataGridViewRow row in dataGridViewUserAttributes.Rows)
                                    {
                                        // Rows whose first cell does not hold a string are never
                                        // matched. The key compared is the row's attribute id, or
                                        // its name when id is empty, and the cell text is used
                                        // only when the row has no attribute Tag. The first
                                        // matching row wins.
                                        if (row.Cells[0].Value is string)
                                        {
                                            string rowName = row.Cells[0].Value.ToString();
                                            if (row.Tag != null && row.Tag is FTComponent.ComponentAttribute)
                                            {
                                                FTComponent.ComponentAttribute attr = (FTComponent.ComponentAttribute)row.Tag;
                                                if (!string.IsNullOrEmpty(attr.id))
                                                {
                                                    rowName = attr.id;
                                                }
                                                else
                                                {
                                                    rowName = attr.name;
                                                }
                                            }
                                            string fieldName = fields[0];
                                            if (rowName == fieldName)
                                            {
                                                found = true;
                                                // Value cells are assigned directly. A string Tag on
                                                // the value cell is kept in step with the pasted text.
                                                row.Cells[1].Value = fields[1];
                                                if (row.Cells[1].Tag is string)
                                                {
                                                    row.Cells[1].Tag = fields[1];
                                                }
                                                if (fields.Length > 2)
                                                {
                                                    if (!fewColumns)
                                                    {
                                                        // Case is ignored here, so True, true and TRUE all
                                                        // tick the checkbox. Any other text leaves the
                                                        // checkbox as it was.
                                                        if (fields[2].ToLower() == "true")
                                                        {
                                                            row.Cells[2].Value = true;
                                                        }
                                                        else if (fields[2].ToLower() == "false")
                                                        {
                                                            row.Cells[2].Value = false;
                                                        }
                                                        if (fields.Length > 3)
                                                        {
                                                            row.Cells[3].Value = fields[3];
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (fields.Length > 3)
                                                        {
                                                            row.Cells[2].Value = fields[3];
                                                        }
                                                    }
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    // A later line with the same name matches the row added here,
                                    // since that row is already in Rows with a string first cell.
                                    // The last such line therefore wins.
                                    if (!found)
                                    {
                                        // Add a new var
                                        System.Windows.Forms.DataGridViewRow newRow = new System.Windows.Forms.DataGridViewRow();
                                        // The Tag attribute takes the pasted name, with an empty
                                        // value and comment, so later pastes match the new row by
                                        // name.
                                        newRow.Tag = new FTComponent.ComponentAttribute(fields[0], "", "");
                                        if (fewColumns)
                                        {
                                            System.Windows.Forms.DataGridViewCell[] cells = { new System.Windows.Forms.DataGridViewTextBoxCell(), new System.Windows.Forms.DataGridViewTextBoxCell(), new System.Windows.Forms.DataGridViewTextBoxCell() };
                                            newRow.Cells.AddRange(cells);
                                            cells[0].Tag = fields[0];
                                            cells[0].Value = fields[0];
                                            cells[1].Tag = fields[1];
                                            cells[1].Value = fields[1];
                                            if (fields.Length > 3)
                                            {
                                                cells[2].Value = fields[3];
                                            }
                                        }
                                        else
                                        {
                                            // The cells follow the four-column layout of name,
                                            // value, checkbox and text. The Tags of the name and
                                            // value cells hold the pasted text, so CopyGridRows
                                            // reads that text back from them.
                                            System.Windows.Forms.DataGridViewCell[] cells = { new System.Windows.Forms.DataGridViewTextBoxCell(), new System.Windows.Forms.DataGridViewTextBoxCell(), new System.Windows.Forms.DataGridViewCheckBoxCell(), new System.Windows.Forms.DataGridViewTextBoxCell() };
                                            newRow.Cells.AddRange(cells);
                                            cells[0].Tag = fields[0];
                                            cells[0].Value = fields[0];
                                            cells[1].Tag = fields[1];
                                            cells[1].Value = fields[1];
                                            if (fields.Length > 2)
                                            {
                                                // Unlike the update path, only the exact text True
                                                // ticks the box here.
                                                if (fields[2] == "True")
                                                {
                                                    cells[2].Value = true;
                                                }
                                                if (fields.Length > 3)
                                                {
                                                    cells[3].Value = fields[3];
                                                }
                                            }
                                        }

                                        dataGridViewUserAttributes.Rows.Add(newRow);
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
        }
    }
}
