/*
 * Shows the columns of a DataTable in a two-column grid (name and data type) and writes the user's
 * edits back into that same table when OK is clicked. The constructor stores the table and
 * switches the captions for the language-table mode, and the Load handler builds one grid row per
 * column, tagging both cells with the DataColumn they describe. ButtonOK_Click then reads the grid
 * in order: it renames columns, rebuilds columns whose type changed, and finally removes any table
 * column with no grid row left. CanDeleteAttribute is shared by the Load styling, the delete
 * button and its enabled state, so protected columns can neither be edited nor removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace ManageDataBase
{
    public class AttributePropertiesForm : Form
    {
        /// <summary>
        /// The caller's table, changed in place by ButtonOK_Click; Load does nothing when it is
        /// null.
        /// </summary>
        DataTable table;
        /// <summary>
        /// Selects the language-table captions, the hidden type column and the help topic.
        /// </summary>
        private bool isTransTable;

        private IContainer components;
        private DataGridView dataGridViewAttributes;
        public Button ButtonHelp;
        public Button ButtonCancel;
        public Button ButtonOK;
        private Button buttonDeleteAttribute;
        private DataGridViewTextBoxColumn Attrib;
        private DataGridViewComboBoxColumn AttribType;

        public AttributePropertiesForm(DataTable Table, bool is_trans_table)
        {
            InitializeComponent();

            // The "~" captions below are assigned before SharedResources.TranslateControls runs,
            // so it sees the mode-specific keys rather than the designer ones.
            SharedResources.ReplaceHelpButton(this, ButtonHelp, Form_HelpButtonClicked);

            isTransTable = is_trans_table;
            if (isTransTable)
            {
                // Language table
                Text = "~ButtonEditLanguageProperties";
                buttonDeleteAttribute.Text = "~ButtonDeleteLanguage";
                dataGridViewAttributes.Columns["Attrib"].HeaderText = "~LabelLanguage";
                dataGridViewAttributes.Columns["AttribType"].Visible = false;
            }

            table = Table;
            SharedResources.TranslateControls(this);
            // Trims '.' characters from both ends of the translated title.
            Text = Text.Trim(".".ToCharArray());
        }

        /// <summary>
        /// Returns false for null, for the first primary key column and for the three FTConst
        /// columns; an exception during these checks is swallowed and the method returns true.
        /// </summary>
        private bool CanDeleteAttribute(DataColumn attrib)
        {
            try
            {
                // PrimaryKey[0] is read only when the table has a primary key.
                if (attrib == null ||
                    (table.PrimaryKey.Length > 0 && (object)table.PrimaryKey[0] == (object)attrib) ||
                    attrib.ColumnName == FTConst.DKIPartNumber ||
                    attrib.ColumnName == FTConst.DKISupplier ||
                    attrib.ColumnName == FTConst.DKISymbolName)
                {
                    return false;
                }
            }
            catch { }

            return true;
        }

        /// <summary>
        /// A column is read-only when it cannot be deleted or its string form starts with "~"; only
        /// an exception returns false from the final line.
        /// </summary>
        private bool IsReadOnlyAttribute(DataColumn attrib)
        {
            try
            {
                return attrib == null || !CanDeleteAttribute(attrib) || attrib.ToString().StartsWith("~");
            }
            catch { }

            return false;
        }

        private void AttributePropertiesForm_Load(object sender, EventArgs e)
        {
            if (table != null)
            {
                // Grid rows follow table column order, and each cell's Tag keeps the DataColumn so
                // later handlers can find it even after the shown name is edited.
                foreach (DataColumn Attrib in table.Columns)
                {
                    DataGridViewRow Row = new DataGridViewRow();

                    DataGridViewTextBoxCell NameCell = new DataGridViewTextBoxCell();
                    NameCell.Tag = Attrib;
                    NameCell.Value = SharedResources.TransProg(Attrib.ToString());
                    Row.Cells.Add(NameCell);

                    DataGridViewComboBoxCell Combo = new DataGridViewComboBoxCell();
                    // The file-link choice is offered only when SharedResources._f3369_ returns
                    // true for FluidDrawV6.
                    if (!SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
                    { Combo.Items.AddRange(new object[] { SharedResources.TransProg("~DataTypeString"), SharedResources.TransProg("~DataTypeNumber"), SharedResources.TransProg("~DataTypeInteger") }); }
                    else
                    { Combo.Items.AddRange(new object[] { SharedResources.TransProg("~DataTypeString"), SharedResources.TransProg("~DataTypeNumber"), SharedResources.TransProg("~DataTypeInteger"), SharedResources.TransProg("~DataTypeFileLink") }); }
                    Combo.Tag = Attrib;
                    // String is the default choice, so any DataType other than double or int, or
                    // an unmarked string, shows as String.
                    Combo.Value = SharedResources.TransProg("~DataTypeString");
                    if (Attrib.DataType == typeof(double))
                    {
                        Combo.Value = SharedResources.TransProg("~DataTypeNumber");
                    }
                    else if (Attrib.DataType == typeof(int))
                    {
                        Combo.Value = SharedResources.TransProg("~DataTypeInteger");
                    }
                    else if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6) && (Attrib.DataType == typeof(string)) && Attrib.ExtendedProperties.ContainsKey("link-type"))
                    {
                        Combo.Value = SharedResources.TransProg("~DataTypeFileLink");
                    }
                    // Read-only rows get the Control background and cannot be edited, so their
                    // name and type stay as loaded.
                    if (IsReadOnlyAttribute(Attrib))
                    {
                        Row.DefaultCellStyle.BackColor = Color.FromKnownColor(KnownColor.Control);
                        Row.ReadOnly = true;
                    }
                    Row.Cells.Add(Combo);

                    dataGridViewAttributes.Rows.Add(Row);
                }

                SharedResources.TransProg(dataGridViewAttributes.Columns);
            }
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // Collects the names of every column that still has a grid row; any table column
            // missing from this list is removed at the end.
            List<string> Attribs = new List<string>(dataGridViewAttributes.Rows.Count);
            foreach (DataGridViewRow Row in dataGridViewAttributes.Rows)
            {
                DataColumn Attrib = (DataColumn)Row.Cells[0].Tag;

                try
                {
                    // The grid shows the translated name, so a column is renamed only when the
                    // cell differs from that translation; a rename the table rejects, such as a
                    // duplicate name, is ignored and the old name is kept.
                    if (SharedResources.TransProg(Attrib.ColumnName) != (string)Row.Cells[0].Value)
                    {
                        try
                        {
                            Attrib.ColumnName = (string)Row.Cells[0].Value;
                        }
                        catch { }
                    }
                    // The name is read after the rename attempt, so the list holds the name the
                    // column really has.
                    if (!Attribs.Contains(Attrib.ColumnName))
                    {
                        Attribs.Add(Attrib.ColumnName);
                    }

                    if ((string)Row.Cells[1].Value == SharedResources.TransProg("~DataTypeString"))
                    {
                        // When the file-link type is offered, a string column marked with "link-type"
                        // still counts as a change of type here. It is rebuilt as a plain string
                        // column without the marker.
                        if (Attrib.DataType != typeof(string) ||
                            (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6) && Attrib.ExtendedProperties.ContainsKey("link-type")))
                        {
                            // Type changes copy every value as text, drop the column and add a new
                            // one with the same name; the new column is appended, so its Ordinal
                            // moves to the end of the table.
                            string[] Values = new string[table.Rows.Count];

                            int i = 0;
                            foreach (DataRow Row1 in table.Rows)
                            {
                                Values[i++] = Row1[Attrib.Ordinal].ToString();
                            }

                            table.Columns.Remove(Attrib.ColumnName);

                            DataColumn NewAttrib = table.Columns.Add(Attrib.ColumnName, typeof(string));
                            for (i = 0; i < Values.Length; i++)
                            {
                                table.Rows[i][NewAttrib.Ordinal] = Values[i];
                            }
                        }
                    }
                    else if ((string)Row.Cells[1].Value == SharedResources.TransProg("~DataTypeNumber"))
                    {
                        // Values that fail double.TryParse under the current culture stay empty:
                        // for example "3.5" becomes 3.5 while "" and "abc" are left unset.
                        if (Attrib.DataType != typeof(double))
                        {
                            string[] Values = new string[table.Rows.Count];

                            int i = 0;
                            foreach (DataRow Row1 in table.Rows)
                            {
                                Values[i++] = Row1[Attrib.Ordinal].ToString();
                            }

                            table.Columns.Remove(Attrib.ColumnName);

                            DataColumn NewAttrib = table.Columns.Add(Attrib.ColumnName, typeof(double));
                            for (i = 0; i < Values.Length; i++)
                            {
                                double d;
                                if (double.TryParse(Values[i], out d))
                                {
                                    table.Rows[i][NewAttrib.Ordinal] = d;
                                }
                            }
                        }
                    }
                    else if ((string)Row.Cells[1].Value == SharedResources.TransProg("~DataTypeInteger"))
                    {
                        // int.TryParse rejects fractional text, so converting a Number column
                        // holding 2.5 leaves that cell empty, while "7" becomes 7.
                        if (Attrib.DataType != typeof(int))
                        {
                            string[] Values = new string[table.Rows.Count];

                            int i = 0;
                            foreach (DataRow Row1 in table.Rows)
                            {
                                Values[i++] = Row1[Attrib.Ordinal].ToString();
                            }

                            table.Columns.Remove(Attrib.ColumnName);

                            DataColumn NewAttrib = table.Columns.Add(Attrib.ColumnName, typeof(int));
                            for (i = 0; i < Values.Length; i++)
                            {
                                int j;
                                if (int.TryParse(Values[i], out j))
                                {
                                    table.Rows[i][NewAttrib.Ordinal] = j;
                                }
                            }
                        }
                    }
                    else if ((string)Row.Cells[1].Value == SharedResources.TransProg("~DataTypeFileLink"))
                    {
                        // A rebuild is needed when the column is not a string or lacks the
                        // "link-type" marker; the new column carries the marker with the value
                        // "uri".
                        if (Attrib.DataType != typeof(string) ||
                            !Attrib.ExtendedProperties.ContainsKey("link-type"))
                        {
                            string[] Values = new string[table.Rows.Count];

                            int i = 0;
                            foreach (DataRow Row1 in table.Rows)
                            {
                                Values[i++] = Row1[Attrib.Ordinal].ToString();
                            }

                            table.Columns.Remove(Attrib.ColumnName);

                            DataColumn NewAttrib = table.Columns.Add(Attrib.ColumnName, typeof(string));
                            NewAttrib.ExtendedProperties.Add("link-type", "uri");
                            for (i = 0; i < Values.Length; i++)
                            {
                                table.Rows[i][NewAttrib.Ordinal] = Values[i];
                            }
                        }
                    }
                }
                catch { }
            }

            try
            {
                // Columns are gathered first and removed afterwards, because removing from
                // table.Columns inside its own foreach would break the enumeration.
                List<DataColumn> AttribsToDelete = new List<DataColumn>();

                foreach (DataColumn Attrib in table.Columns)
                {
                    if (!Attribs.Contains(Attrib.ColumnName))
                    {
                        AttribsToDelete.Add(Attrib);
                    }
                }

                foreach (DataColumn Attrib in AttribsToDelete)
                {
                    try
                    {
                        table.Columns.Remove(Attrib);
                    }
                    catch { }
                }
            }
            catch { }
        }

        void buttonDeleteAttribute_Click(object sender, EventArgs e)
        {
            // Protected columns stay in the grid even if selected, so their names reach Attribs in
            // ButtonOK_Click.
            foreach (DataGridViewRow Element in dataGridViewAttributes.SelectedRows)
            {
                if (CanDeleteAttribute((DataColumn)Element.Cells[0].Tag))
                {
                    dataGridViewAttributes.Rows.Remove(Element);
                }
            }
        }

        void dataGridViewAttributes_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                int Count = 0;
                foreach (DataGridViewRow Element in dataGridViewAttributes.SelectedRows)
                {
                    if (CanDeleteAttribute((DataColumn)Element.Cells[0].Tag))
                    {
                        Count++;
                    }
                }

                // The button is enabled when at least one selected row can be deleted.
                buttonDeleteAttribute.Enabled = Count > 0;
            }
            catch { }
        }

        void buttonHelp_Click(object sender, EventArgs e)
        {
            if (isTransTable)
            {
                SharedResources.OpenHelp(this, "dlg-translation-table-edit-lang");
            }
            else
            {
                SharedResources.OpenHelp(this, "dlg-product-db-edit-attr");
            }
        }

        void Form_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling stops the form from entering its built-in context-help mode; the topic is
            // opened through buttonHelp_Click instead.
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: OK and Cancel carry DialogResult values and are the Accept and Cancel
        /// buttons, so OK closes the form after ButtonOK_Click runs; AllowUserToAddRows is false,
        /// so grid rows only come from the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridViewAttributes = new DataGridView();
            this.Attrib = new DataGridViewTextBoxColumn();
            this.AttribType = new DataGridViewComboBoxColumn();
            this.ButtonHelp = new Button();
            this.ButtonCancel = new Button();
            this.ButtonOK = new Button();
            this.buttonDeleteAttribute = new Button();
            ((ISupportInitialize)(this.dataGridViewAttributes)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewAttributes
            // 
            this.dataGridViewAttributes.AllowUserToAddRows = false;
            this.dataGridViewAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewAttributes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewAttributes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAttributes.Columns.AddRange(new DataGridViewColumn[] { this.Attrib, this.AttribType });
            this.dataGridViewAttributes.Location = new Point(12, 12);
            this.dataGridViewAttributes.Name = "dataGridViewAttributes";
            this.dataGridViewAttributes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewAttributes.Size = new Size(420, 222);
            this.dataGridViewAttributes.TabIndex = 0;
            this.dataGridViewAttributes.SelectionChanged += new EventHandler(this.dataGridViewAttributes_SelectionChanged);
            // 
            // Attrib
            // 
            this.Attrib.HeaderText = "~LabelAttribute";
            this.Attrib.Name = "Attrib";
            // 
            // AttribType
            // 
            this.AttribType.HeaderText = "~LabelDataType";
            this.AttribType.Name = "AttribType";
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonHelp.Location = new Point(357, 277);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new Size(75, 23);
            this.ButtonHelp.TabIndex = 16;
            this.ButtonHelp.Text = "~ButtonHelp";
            this.ButtonHelp.UseVisualStyleBackColor = true;
            this.ButtonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Location = new Point(276, 277);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new Size(75, 23);
            this.ButtonCancel.TabIndex = 15;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonOK.DialogResult = DialogResult.OK;
            this.ButtonOK.Location = new Point(195, 277);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 23);
            this.ButtonOK.TabIndex = 14;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
            // 
            // buttonDeleteAttribute
            // 
            this.buttonDeleteAttribute.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonDeleteAttribute.Location = new Point(12, 240);
            this.buttonDeleteAttribute.Name = "buttonDeleteAttribute";
            this.buttonDeleteAttribute.Size = new Size(129, 23);
            this.buttonDeleteAttribute.TabIndex = 17;
            this.buttonDeleteAttribute.Text = "~ButtonDeleteAttribute";
            this.buttonDeleteAttribute.UseVisualStyleBackColor = true;
            this.buttonDeleteAttribute.Click += new EventHandler(this.buttonDeleteAttribute_Click);
            // 
            // AttributePropertiesForm
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new Size(444, 312);
            this.Controls.Add(this.buttonDeleteAttribute);
            this.Controls.Add(this.ButtonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.dataGridViewAttributes);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 350);
            this.Name = "AttributePropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "~TitleAttributeProperties";
            this.Load += new EventHandler(this.AttributePropertiesForm_Load);
            ((ISupportInitialize)(this.dataGridViewAttributes)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
