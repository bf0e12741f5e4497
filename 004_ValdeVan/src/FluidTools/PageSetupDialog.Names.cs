using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The print dialog (MainFrame creates it as _c111_) under the names MainFrame reads its results by.
	/// </summary>
	public partial class PageSetupDialog
	{
		public long _fdd4_ { get { return print_id; } }
		public bool onlyCountPrinted { get { return only_count_printed; } }
		/// <summary>True when the project's pages are printed (not only the one drawing).</summary>
		public bool _f26a5_ { get { return checkBox_prjfiles_checked.Checked; } }
	}
}
