using System.Collections.Generic;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The part selection of the product-list insert (FluidDrawV7, MainFrame.Projects.cs). Its other version
	/// (InsertProductsFromListDlg.cs) stands on a catalog model this program lacks; here it is the part selection dialog
	/// FormDkiSelect, and each chosen part that has ident codes gets the symbols of the assembler's plan type (_f49cd_),
	/// which the insert then assembles; the other chosen parts are inserted part by part.
	/// </summary>
	public class ProductListPartSelectDialog : FormDkiSelect
	{
		private LibraryWindow library;

		public ProductListPartSelectDialog(MainFrame._sc_[] parts, string project_key, MainFrame main_frame, LibraryWindow library)
			: base(parts, project_key, main_frame._f1aa9_)
		{
			this.library = library;
		}

		/// <summary>The symbols chosen for each chosen part with ident codes.</summary>
		public Dictionary<MainFrame._sc_, List<XMLInOut.PartWithSymbols.PartSymbol>> _f49cd_
		{
			get
			{
				Dictionary<MainFrame._sc_, List<XMLInOut.PartWithSymbols.PartSymbol>> symbols = new Dictionary<MainFrame._sc_, List<XMLInOut.PartWithSymbols.PartSymbol>>();
				foreach (MainFrame._sc_ part in SelectedItems)
				{
					string part_no = part.part_nr;
					if (library == null || symbols.ContainsKey(part) || !library._f13f5_(part.ident1, part.ident2, ref part_no))
						continue;
					SharedResources.PartNoRemap.PartNoRemapEntry map = new SharedResources.PartNoRemap.PartNoRemapEntry(string.Empty, part.designation, false, string.Empty, string.Empty, null, PritaToCode.AssembledSymbolType);
					map.Selected = true;
					symbols[part] = new List<XMLInOut.PartWithSymbols.PartSymbol> { new XMLInOut.PartWithSymbols.PartSymbol(map) };
				}
				return symbols;
			}
		}
	}
}
