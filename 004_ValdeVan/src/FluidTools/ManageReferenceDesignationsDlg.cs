using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The user's own designations (letter codes) of the symbols (MainFrame.ManageCustomDesignations): every symbol of the symbol
	/// specification that has a designation, with that designation and the user's own one, which may be edited;
	/// <see cref="custom_designations"/> holds the non-empty ones after OK (symbol name -> designation).
	/// </summary>
	public class ManageReferenceDesignationsDlg : Form
	{
		private readonly DataGridView grid = new DataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

		public Dictionary<string, string> custom_designations;

		public ManageReferenceDesignationsDlg(Dictionary<string, SymbolSpec> specs, Dictionary<string, string> custom, Func<string, FTTreeNode, bool, FTCircuit> get_symbol, bool en81346_2)
		{
			custom_designations = new Dictionary<string, string>(custom ?? new Dictionary<string, string>());
			Text = "~MenuItemManageReferenceDesignations";
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(460, 400);
			grid.SetBounds(12, 12, 436, 346);
			grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid.Columns.Add("symbol", "~ColumnSymbol");
			grid.Columns.Add("designation", "~ColumnDesignation");
			grid.Columns.Add("custom", "~ColumnCustomDesignation");
			grid.Columns[0].ReadOnly = grid.Columns[1].ReadOnly = true;
			if (specs != null)
			{
				List<string> names = new List<string>(specs.Keys);
				names.Sort(StringComparer.OrdinalIgnoreCase);
				foreach (string name in names)
				{
					SymbolSpec s = specs[name];
					// The standard designation as the symbol file gives it (the US one where the file has it and the
					// program runs in US English).
					string standard = SharedResources._f346e_ && !string.IsNullOrEmpty(s._designation_2) ? s._designation_2 : s._designation_1;
					if (string.IsNullOrEmpty(standard)) continue;
					string own;
					custom_designations.TryGetValue(name, out own);
					grid.Rows.Add(name, standard, own ?? "");
				}
			}
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(292, 368), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(373, 368), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Controls.AddRange(new Control[] { grid, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			SharedResources.TranslateControls(this);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				grid.EndEdit();
				foreach (DataGridViewRow row in grid.Rows)
				{
					string name = (string)row.Cells[0].Value;
					string own = ((row.Cells[2].Value as string) ?? "").Trim();
					if (own.Length > 0) custom_designations[name] = own;
					else custom_designations.Remove(name);
				}
			}
			base.OnFormClosing(e);
		}
	}
}
