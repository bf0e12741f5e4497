using System.Drawing;

namespace FluidTools
{
	/// <summary>
	/// The product picker's start text and centre under the names the main window sets
	/// (FluidTools/MainFrame.PrintAndZoom.cs): with a start text the picker searches it at once, opening
	/// off-screen; its wait box is centred on the given point.
	/// </summary>
	public partial class InsertFromDkiDlg
	{
		public string _f195d_ { get { return auto_search_text; } set { auto_search_text = value; } }
	}
}
