using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Choosing among catalogue parts and their symbols. Two uses:
	/// - the part for a component (MainFrame, extended part number mapping): the parts of the chosen catalogue list,
	///   filtered by the typed part number (preset with the component's); the selected parts are <see cref="res_list"/>
	///   after OK; <see cref="mapping"/> is the part number mapping chosen with them (none here);
	/// - the symbols of a part (insert dialog, when assembling found more symbols than before): the symbol sets of the
	///   part, all checked; <see cref="GetCheckedSymbolSets"/> gives the checked ones.
	/// </summary>
	public class SelectPartDialog : Form
	{
		public List<XMLInOut.PartWithSymbols> res_list = new List<XMLInOut.PartWithSymbols>();
		public SharedResources.PartNoRemap.PartNoRemapEntry mapping;

		private readonly ListView parts = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false };
		private readonly TextBox filter = new TextBox();
		private readonly CheckedListBox symbols = new CheckedListBox { CheckOnClick = true };
		private readonly List<XMLInOut.DkiDbStruct> catalogue = new List<XMLInOut.DkiDbStruct>();
		private readonly List<XMLInOut.PartWithSymbols.PartSymbol> symbol_sets = new List<XMLInOut.PartWithSymbols.PartSymbol>();

		public SelectPartDialog(bool connect_to_reference, bool link_to_reference, string designation, XMLInOut.CatalogueFile[] lists, int list_index, string symbol_name, int ports, string part_nr, string symbol_type, LibraryWindow parent, string language, MainFrame main, string[] accessory_part_nos, FTCircuit circ, bool show_cart_lst)
		{
			Setup("~TitleSelectPart", string.IsNullOrEmpty(designation) ? null : designation);
			if (lists != null && list_index >= 0 && list_index < lists.Length && lists[list_index].list != null)
				catalogue.AddRange(lists[list_index].list);
			parts.Columns.Add("~ColumnPartNumber", 120);
			parts.Columns.Add("~ColumnType", 180);
			parts.Columns.Add("~ColumnDescription", 180);
			parts.SetBounds(12, 40, 496, 250);
			filter.SetBounds(12, 12, 496, 20);
			filter.TextChanged += (s, e) => Fill();
			filter.Text = part_nr ?? "";
			parts.DoubleClick += (s, e) => { if (parts.SelectedItems.Count > 0) { DialogResult = DialogResult.OK; Close(); } };
			Controls.AddRange(new Control[] { filter, parts });
			Fill();
			SharedResources.TranslateControls(this);
		}

		public SelectPartDialog(XMLInOut.PartWithSymbols part, XMLInOut.CatalogueFile[] lists, LibraryWindow parent, string language, MainFrame main, int previous_count)
		{
			Setup("~TitleSelectSymbols", part != null && part.DkiDbStruct != null ? part.DkiDbStruct.partno : null);
			symbols.SetBounds(12, 12, 496, 278);
			if (part != null && part.Symbols != null)
				foreach (XMLInOut.PartWithSymbols.PartSymbol set in part.Symbols)
				{
					symbol_sets.Add(set);
					List<string> names = new List<string>();
					if (set.circuit != null)
						foreach (FTComponent c in set.circuit)
							names.Add(c.DKI != null && !string.IsNullOrEmpty(c.DKI.sym_name) ? c.DKI.sym_name : c.designation);
					symbols.Items.Add(string.Join(", ", names), true);
				}
			Controls.Add(symbols);
			SharedResources.TranslateControls(this);
		}

		private void Setup(string title, string subject)
		{
			Text = SharedResources.TransProg(title) + (subject != null ? " - " + subject : "");
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(520, 330);
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(352, 298), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(433, 298), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>The catalogue parts whose part number, type or description contains the filter text.</summary>
		private void Fill()
		{
			string f = filter.Text.Trim().ToUpperInvariant();
			parts.BeginUpdate();
			parts.Items.Clear();
			foreach (XMLInOut.DkiDbStruct d in catalogue)
			{
				string[] cells = { d.partno ?? "", d.type ?? "", d.info_text ?? "" };
				if (f.Length > 0 && !cells[0].ToUpperInvariant().Contains(f) && !cells[1].ToUpperInvariant().Contains(f) && !cells[2].ToUpperInvariant().Contains(f))
					continue;
				parts.Items.Add(new ListViewItem(cells) { Tag = d });
			}
			parts.EndUpdate();
		}

		/// <summary>The checked symbol sets of the part.</summary>
		public List<XMLInOut.PartWithSymbols.PartSymbol> GetCheckedSymbolSets()
		{
			List<XMLInOut.PartWithSymbols.PartSymbol> chosen = new List<XMLInOut.PartWithSymbols.PartSymbol>();
			foreach (int i in symbols.CheckedIndices)
				chosen.Add(symbol_sets[i]);
			return chosen;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				res_list.Clear();
				foreach (ListViewItem item in parts.SelectedItems)
					res_list.Add(new XMLInOut.PartWithSymbols((XMLInOut.DkiDbStruct)item.Tag));
			}
			base.OnFormClosing(e);
		}
	}
}
