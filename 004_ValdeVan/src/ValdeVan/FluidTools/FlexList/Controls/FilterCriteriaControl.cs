using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ValdeVan.Common;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// The filter of an object selection of a list definition (the object selection control shows it for the
    /// selected object class): a row per criterion (property, first operator and value, second operator and value)
    /// and the logic that joins them (e.g. "1 AND (2 OR 3)"; empty joins all with AND). Each edit replaces the
    /// selection's Filter.
    /// </summary>
    public class FilterCriteriaControl : UserControl
    {
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = true,
            AllowUserToDeleteRows = true,
            AllowUserToResizeRows = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            BackgroundColor = System.Drawing.SystemColors.Window
        };
        readonly TextBox textBoxLogic = new TextBox { Dock = DockStyle.Fill };
        FlexListObjectSelection objectSelection;
        bool filling;

        public FilterCriteriaControl()
        {
            var logicPanel = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 26, ColumnCount = 2 };
            logicPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            logicPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            logicPanel.Controls.Add(new Label { Text = "~LabelLogic", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            logicPanel.Controls.Add(textBoxLogic, 1, 0);
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Property", HeaderText = "~ColumnHeaderProperty", FillWeight = 30 });
            grid.Columns.Add(OperatorColumn("Operator1", "~ColumnHeaderOperator"));
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value1", HeaderText = "~ColumnHeaderValue", FillWeight = 20 });
            grid.Columns.Add(OperatorColumn("Operator2", "~ColumnHeaderOperator"));
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value2", HeaderText = "~ColumnHeaderValue", FillWeight = 20 });
            Controls.Add(grid);
            Controls.Add(logicPanel);
            GalriVia.SharedResources.TranslateControls(this);
            grid.CellEndEdit += (s, e) => Store();
            grid.UserDeletedRow += (s, e) => Store();
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (grid.CurrentCell is DataGridViewComboBoxCell)
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            grid.CellValueChanged += (s, e) =>
            {
                if (e.RowIndex >= 0 && grid.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
                    Store();
            };
            textBoxLogic.Validated += (s, e) => Store();
        }

        static DataGridViewComboBoxColumn OperatorColumn(string name, string header)
        {
            var column = new DataGridViewComboBoxColumn { Name = name, HeaderText = header, FillWeight = 15 };
            foreach (CompareMethod method in CompareMethod.All)
                column.Items.Add(method.Symbol ?? string.Empty);
            return column;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlexListDefinition ListDefinition { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFlexListObject RootObject { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IContentTranslator Translator { get; set; }

        /// <summary>The selection whose filter is edited (null shows nothing).</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlexListObjectSelection ObjectSelection
        {
            get { return objectSelection; }
            set
            {
                objectSelection = value;
                Fill();
            }
        }

        void Fill()
        {
            filling = true;
            grid.Rows.Clear();
            textBoxLogic.Text = objectSelection?.Filter?.Logic ?? string.Empty;
            if (objectSelection?.Filter?.Criteria != null)
                foreach (FlexListFilterCriterion c in objectSelection.Filter.Criteria)
                    grid.Rows.Add(c.Property, ((CompareMethod)c.Operator1)?.Symbol, c.Value1, ((CompareMethod)c.Operator2)?.Symbol, c.Value2);
            Enabled = objectSelection != null;
            filling = false;
        }

        // the rows with a property are the criteria of the selection's new filter, numbered in their order
        void Store()
        {
            if (filling || objectSelection == null)
                return;
            var criteria = new List<FlexListFilterCriterion>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                string property = row.Cells["Property"].Value as string;
                if (row.IsNewRow || string.IsNullOrEmpty(property))
                    continue;
                criteria.Add(new FlexListFilterCriterion
                {
                    Ident = (criteria.Count + 1).ToString(),
                    Property = property,
                    Operator1 = CompareMethod.Parse(row.Cells["Operator1"].Value as string),
                    Value1 = row.Cells["Value1"].Value as string,
                    Operator2 = CompareMethod.Parse(row.Cells["Operator2"].Value as string),
                    Value2 = row.Cells["Value2"].Value as string
                });
            }
            objectSelection.Filter = new Filter(textBoxLogic.Text, criteria);
        }
    }
}
