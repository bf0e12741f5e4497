using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.Options;

namespace FluidTools
{
	/// <summary>
	/// The property dialog's controls under the names its controller (PropertyDialogController) uses for them.
	/// </summary>
	public partial class PropertyDialog
	{
		public MainFrame _f23f_ { get { return ParentFrame; } }
		/// <summary>The other drawings whose objects the dialog changed (each gets its own undo step after OK; DrawingView.SelectionCommands.cs).</summary>
		public System.Collections.Generic.List<GalriVia.FTCircuit> _f663_ { get { return changed_parents; } }
	
		// The controller's names for the dialog's state, matched by what it does with them: the T-connector and
		// terminator controls it creates, the option it clears for other designating systems, the designation values
		// it shows (-1 = mixed), the line part options it fills from a chosen part, the part numbers / symbol names
		// of the selection, the T-connector counts, the chosen parts and the two helpers.
		public CompCtrls._c59_ _f11f8_ { get { return tricon_ctrl; } set { tricon_ctrl = value; } }
		public int _f1205_ { get { return DesignationA_c; } set { DesignationA_c = value; } }
	}
}
