using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The parts list dialog (obfuscated _c10c_) under the names the main window's caller
	/// (MainFrame.PropertiesDialogs.cs EditPartsListSettings) gives its fields and controls. The names
	/// pair up with the parts list settings (PartsListConfiguration) the caller copies in and out: _f241_ font
	/// size, _f242_ font style, _f243_ font colour, _f2638_/_f2639_ row/cell spacing, _f263a_ grid
	/// colour, header_bg_color header background, _f263c_ repeated column header, _f263d_ page header
	/// lines, _f1227_ rows per page, _f245_/_f246_ anchored right/bottom, _f247_/_f248_ scale.
	/// </summary>
	public partial class PartsListDialog
	{
		public double _f241_ { get { return font_size; } set { font_size = value; } }
		public FontStyle _f242_ { get { return plt_font_style; } set { plt_font_style = value; } }
		public Color _f243_ { get { return font_color; } set { font_color = value; } }
		public double _f2638_ { get { return line_spacing; } set { line_spacing = value; } }
		public double _f2639_ { get { return cell_spacing; } set { cell_spacing = value; } }
		public Color _f263a_ { get { return selected_color; } set { selected_color = value; } }
		public bool _f263c_ { get { return repeat_column_header; } set { repeat_column_header = value; } }
		public string[] _f263d_ { get { return page_header; } set { page_header = value; } }
		/// <summary>The language picked on the language page (null: inherited).</summary>
		public string _f263e_ { get { return selected_lang; } set { selected_lang = value; } }
		public int _f1227_ { get { return lines_per_page; } set { lines_per_page = value; } }
		public bool _f245_ { get { return align_right; } set { align_right = value; } }
		public bool _f246_ { get { return align_bottom; } set { align_bottom = value; } }
		public double _f247_ { get { return scale_x; } set { scale_x = value; } }
		public double _f248_ { get { return scale_y; } set { scale_y = value; } }
		/// <summary>Ids, names of the checked drawings; checked attribute keys.</summary>
		public List<long> checkedCircuitIds { get { return check_circ_ids; } set { check_circ_ids = value; } }

		/// <summary>"This drawing's components only" / "all drawings" (the third: selected drawings).</summary>
		public RadioButton radioButtonIncludeThisCircuit { get { return radioButtonCircuitsDoShowNone; } }
		public RadioButton radioButtonIncludeAllFiles { get { return radioButtonCircuitsAll; } }
		public RadioButton radioButtonIncludeSelectedFiles { get { return radioButtonCircuitsSelected; } }
		public TextBox textBoxPageHeader { get { return textBoxPartsListPageHeader; } }
		/// <summary>Page header taken from the description.</summary>
		public CheckBox checkBoxAdoptDescription { get { return checkBoxPartsListAdoptDescription; } }
	}
}
