using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The properties of a digital, Grafcet or contact line (MainFrame.OpenLineProperties opens it for those three kinds, all
	/// other lines get LinePropertiesDialog): the line properties dialog with the line's model and no product database, opened on
	/// its first page. The main window finds an open one by <see cref="LinePropertiesDialog._f23e_"/> (the line id).
	/// </summary>
	public class SignalLinePropertiesDialog : LinePropertiesDialog
	{
		public SignalLinePropertiesDialog(FTCircuit circ, long id, FTKB.KBClass mo, MainFrame parent_wnd)
			: base(circ, id, mo, parent_wnd, DialogTab._e5b_, null)
		{
		}
	}
}
