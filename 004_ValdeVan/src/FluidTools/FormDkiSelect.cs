/*
 * Shows an array of scan records in a grid for the user to pick from. Load restores the saved
 * window placement from the options and then calls FillControls, which builds the columns and one
 * row per record and per cluster member. Rows of one cluster share one list in Clusters, which the
 * select-all, invert and cell-click handlers use to keep the other members of a cluster unchecked.
 * On OK the placement is written back to the options, and the records of checked rows are appended
 * to SelectedItems.
 */
using System.ComponentModel;
using System.Windows.Forms;
using GalriVia;
using static FluidTools.MainFrame;
using System;
using System.Drawing;
using System.Collections.Generic;
using ValdeVan.FluidTools.Properties;
using static GalriVia.FTComponent;
using GalriVia.UserControls;
using GalriVia.FluidLib;
using ScanData = FluidTools.MainFrame._sc_;
using FormOptions = FluidTools.MainFrame.UserOptions;

namespace FluidTools
{
	public partial class FormDkiSelect : Form
	{
		/// <summary>
		/// A stored position or size component counts as set only when it is greater than this; for
		/// example, a saved WindowLocation.X of -65535 keeps the form's current X.
		/// </summary>
		private const int UNDEF_LIMIT = -65535;

		private ScanData[] list;
        private FormOptions options;
		private bool locked;
		private string lang;

		/// <summary>
		/// Filled by ButtonOK_Click with the records of checked rows, in row index order.
		/// </summary>
		public List<ScanData> SelectedItems = new List<ScanData>();
		/// <summary>
		/// Maps every record shown, top-level or cluster member, to its group's list; all members
		/// of one group map to the same list, whose first element is the top-level record, and a
		/// record without cluster_items maps to a one-element list.
		/// </summary>
		private Dictionary<ScanData, List<ScanData>> Clusters = new Dictionary<ScanData, List<ScanData>>();

		public FormDkiSelect(ScanData[] items, string language, FormOptions opts)
		{
            InitializeComponent();
            SharedResources.TranslateControls(this);
            SharedResources.ReplaceHelpButton(this, buttonHelp, FormDkiSelect_HelpButtonClicked);
			list = items;
			lang = language;
			options = opts;
		}


		private void FormDkiSelect_Load(
			object sender, EventArgs e)
		{
			Point p = Location;
			int x = p.X;
			int y = p.Y;
			Size s = Size;
			int w = s.Width;
			int h = s.Height;
			bool max = options != null && options.WindowMaximized;

            // Each saved value replaces the current one on its own, so a set width with an unset
            // height keeps the current height.
            if (options != null && options.WindowLocation.X > UNDEF_LIMIT)
                x = options.WindowLocation.X;
            if (options != null && options.WindowLocation.Y > UNDEF_LIMIT)
                y = options.WindowLocation.Y;
            if (options != null && options.WindowSize.Width > UNDEF_LIMIT)
                w = options.WindowSize.Width;
            if (options != null && options.WindowSize.Height > UNDEF_LIMIT)
                h = options.WindowSize.Height;

			Size = new Size(w, h);
			// Size is applied before the position, which goes through ForceToMainScreen;
			// maximizing comes last so the bounds set here become the restored bounds.
			Location = GalriVia.WindowPlacement.ForceToMainScreen(new Point(x, y));
            if (max)
                WindowState = FormWindowState.Maximized;

			FillControls();
		}

		private void FillControls() // fill the data
		{
			locked = true;

			dataGridView.Columns.Clear(); // odd bug where this would otherwise still contain colums sometimes

			int column = 0;

			// create the columns
            Dictionary<string, int> attributenames = new Dictionary<string, int>(); // attribute names / column mapping
			// attributenames maps each column key to its index, and cols holds the columns in the
			// same order: columns 0 to 3 are count, part number, database name and designation,
			// then attribute columns in first-seen order, and the checkbox column last. Example:
			// records with attribs {A, B} and {B, C} give A=4, B=5, C=6 and the checkbox at 7, so
			// numberofcols is 8.
			List<DataGridViewColumn> cols = new List<DataGridViewColumn>();

			DataGridViewTextBoxColumn col;
			col = new DataGridViewTextBoxColumn();
			col.HeaderText = SharedResources.TransLang("~DKIAmountOfItems", lang);
			col.Tag = "~DKIAmountOfItems";
			cols.Add(col);
			attributenames.Add("~DKIAmountOfItems", column++);

			col = new DataGridViewTextBoxColumn();
			col.HeaderText = SharedResources.TransLang(FTConst.PART_NR_KEY, lang);
			col.Tag = FTConst.PART_NR_KEY;
			cols.Add(col);
			attributenames.Add(FTConst.PART_NR_KEY, column++);

			col = new DataGridViewTextBoxColumn();
			col.HeaderText = SharedResources.TransLang("~LabelProductDataBase", lang);
			col.Tag = "~LabelProductDataBase";
			cols.Add(col);
			attributenames.Add("~LabelProductDataBase", column++);

			col = new DataGridViewTextBoxColumn();
			col.HeaderText = SharedResources.TransLang("~ObjectID", lang);
			col.Tag = "~ObjectID";
			cols.Add(col);
			attributenames.Add("~ObjectID", column++);

			// Only top-level records add attribute columns; cluster_items get rows but no new
			// columns.
			foreach (ScanData data in list)
			{
				if (data.attribs != null)
				{
					foreach (ComponentAttribute ct in data.attribs)
					{
						string attr_name = ct.id != null ? ct.id : ct.name; // for invalid xml text some attr/value data may be null
						if (!attributenames.ContainsKey(attr_name))
						{
							col = new DataGridViewTextBoxColumn();
							col.HeaderText = SharedResources.TransLang(attr_name, lang);
							col.Tag = attr_name;
							cols.Add(col);
							attributenames.Add(attr_name, column++);
						}
					}
				}
				if (data.additional_attribs != null)
				{
					foreach (ComponentAttribute ct in data.additional_attribs)
					{
						string attr_name = ct.id != null ? ct.id : ct.name; // for invalid xml text some attr/value data may be null
						if (!attributenames.ContainsKey(attr_name))
						{
							col = new DataGridViewTextBoxColumn();
							col.HeaderText = SharedResources.TransLang(attr_name, lang);
							col.Tag = attr_name;
							cols.Add(col);
							attributenames.Add(attr_name, column++);
						}
					}
				}
			}

			col = new DataGridViewTextBoxColumn();
			col.HeaderText = SharedResources.TransLang("~DKIItemSelection", lang);
			col.Tag = "~DKIItemSelection";
			cols.Add(col);
			attributenames.Add("~DKIItemSelection", column++);

            int numberofcols = column;

			dataGridView.Columns.AddRange(cols.ToArray());

			// Every column starts read-only and greyed, and only the checkbox column is then made
			// editable, so the selection is the only thing the user can change.
			for (int x = 0; x < dataGridView.Columns.Count; x++)
			{
				dataGridView.Columns[x].DefaultCellStyle.BackColor = SystemColors.ControlLight;
				dataGridView.Columns[x].ReadOnly = true;
			}
			// make checkbox column writeable
			dataGridView.Columns[numberofcols - 1].ReadOnly = false;
			dataGridView.Columns[numberofcols - 1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            
            
			// now fill the rows (describing the scan data)
			List<DataGridViewRow> datarows = new List<DataGridViewRow>(list.Length);

			foreach (ScanData data in list)
			{
				// The top-level record comes first in its group, which the select-all and invert
				// handlers test with Clusters[data][0].
				List<ScanData> innerdata = new List<ScanData> { data };
                if (data.cluster_items != null)
                    innerdata.AddRange(data.cluster_items);
				bool setCheck = true;
				foreach(ScanData d in innerdata)
				{
                    Clusters[d] = innerdata;
					// create row
					DataGridViewRow row = new DataGridViewRow();
					row.Tag = d;
                    if (innerdata.Count > 1) // a "cluster"
                    {
                        row.DefaultCellStyle.BackColor = Color.Orange;
                    }
					DataGridViewCell[] cells = new DataGridViewCell[numberofcols];
					// The columns were just added, so every cell but the last is a text cell; a
					// cell with no matching attribute keeps a null value.
					for (int x = 0; x < dataGridView.Columns.Count - 1; x++)
						cells[x] = new DataGridViewTextBoxCell();
					cells[numberofcols - 1] = new DataGridViewCheckBoxCell();

					cells[0].Value = d.count.ToString();
					cells[1].Value = d.part_nr;
					if (d.db_name != null)
						cells[2].Value = d.db_name;
					if (d.designation != null)
						cells[3].Value = d.designation;
					if (d.attribs != null)
					{
						foreach (ComponentAttribute ct in d.attribs)
						{
							string attr_name = ct.id != null ? ct.id : ct.name; // for invalid xml text some attr/value data may be null
							// Attribute names seen only on cluster members have no column and are
							// skipped.
							if (attributenames.ContainsKey(attr_name)) // attribute names column
							{
								int epos = attributenames[attr_name];
								cells[epos].Value = ct.value;
							}
						}
					}
					if (d.additional_attribs != null)
					{
						foreach (ComponentAttribute ct in d.additional_attribs)
						{
							string attr_name = ct.id != null ? ct.id : ct.name; // for invalid xml text some attr/value data may be null
							if (attributenames.ContainsKey(attr_name)) // attribute names field
							{
								int epos = attributenames[attr_name];
								cells[epos].Value = ct.value;
							}
						}
					}
                    // Only the first row of each group starts checked. Example: a record with two
                    // cluster_items yields three orange rows, and only the first is checked.
                    cells[numberofcols - 1].Value = setCheck;
                    setCheck = false;
					row.Cells.AddRange(cells);
					datarows.Add(row);
				}
			}
			dataGridView.Rows.AddRange(datarows.ToArray());

			locked = false;
		}

		private void buttonSelectAll_Click(object sender, EventArgs e)
		{
            try
            {
                // After FillControls, the last column is the checkbox column.
                if (dataGridView.ColumnCount > 1)
                {
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)row.Cells[dataGridView.ColumnCount - 1];
                        bool check = true; // cluster cells are only selected once
                        if (row.Tag != null && row.Tag is ScanData)
                        {
                            ScanData data = (ScanData)row.Tag;
                            // A row that belongs to a group larger than one but is not its first
                            // record is set to false, and every other row is set to true.
                            if (Clusters.ContainsKey(data) && Clusters[data].Count > 1)
                            {
                                if (!Clusters[data][0].Equals(data))
                                    check = false;
                            }
                        }
                        cell.Value = check;
                    }
                }
            }
            catch
            {
            }
		}

		private void buttonInvertSelection_Click(object sender, EventArgs e)
		{
            try
            {
                if (dataGridView.ColumnCount > 1)
                {

                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)row.Cells[dataGridView.ColumnCount - 1];
                        // Each box is flipped by casting its value to bool, but non-first members
                        // of a cluster are forced back to false. Example: a group of three with
                        // only its first row checked ends with all three unchecked.
                        bool check = !(bool)cell.Value; // cluster cells are only selected once
                        if (row.Tag != null && row.Tag is ScanData)
                        {
                            ScanData data = (ScanData)row.Tag;
                            if (Clusters.ContainsKey(data) && Clusters[data].Count > 1)
                            {
                                if (!Clusters[data][0].Equals(data))
                                    check = false;
                            }
                        }
                        cell.Value = check;
                    }
                }
            }
            catch
            {
            }
		}

		private void FormDkiSelect_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			// Cancelling the event stops the form's own help handling and opens the same topic as
			// the help button.
			e.Cancel = true;
			buttonHelp_Click(sender, new EventArgs());
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			SharedResources.OpenHelp(this, "dki-cart");
		}

		/// <summary>
		/// The button's DialogResult closes the form after this handler runs, so the placement and
		/// SelectedItems are set before the caller continues.
		/// </summary>
		private void ButtonOK_Click(object sender, EventArgs e)
		{
            try
            {
                if (options != null)
                {
                    options.WindowMaximized = WindowState == FormWindowState.Maximized;
                    options.WindowMinimized = WindowState == FormWindowState.Minimized;
                    options.WindowLocation = Location;
                    options.WindowSize = Size;
                }

                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    // A row is taken only if its checkbox value casts to true.
                    if(row.Tag != null && 
                        row.Tag is ScanData &&
                        (bool)row.Cells[dataGridView.ColumnCount - 1].Value)
                    {
                        ScanData data = (ScanData)row.Tag;
                        SelectedItems.Add(data);
                    }
                }
            }
            catch
            {
            }
		}

        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int row = e.RowIndex;
                int col = e.ColumnIndex;

                // Header clicks report an index of -1; they are ignored, as are clicks outside the
                // last column.
                if (row < 0 || col < 0 || col != dataGridView.ColumnCount - 1) // only clicks in selection checkbox column
                    return;

                DataGridViewRow tb_row = dataGridView.Rows[row];
                if (tb_row.Cells[col] is DataGridViewCheckBoxCell &&
                    tb_row.Tag != null &&
                    tb_row.Tag is ScanData)
                {
                    ScanData data = (ScanData)tb_row.Tag;
                    // When the clicked record is in a group of two or more, every row holding
                    // another member of that group is unchecked, and the clicked cell is left to
                    // the grid's own checkbox handling. Example: clicking the second member of a
                    // three-row group clears the first and the third.
                    if (Clusters.ContainsKey(data) && Clusters[data].Count > 1)
                    {
                        foreach (DataGridViewRow drow in dataGridView.Rows)
                        {
                            foreach (ScanData cd in Clusters[data])
                            {
                                if (!cd.Equals(data) && cd.Equals(drow.Tag))
                                    drow.Cells[dataGridView.ColumnCount - 1].Value = false;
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
