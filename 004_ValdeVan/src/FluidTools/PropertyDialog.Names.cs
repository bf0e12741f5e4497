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
		public DsgnCtrl.DetailedDesignationControl _f11f9_ { get { return designation_ctrl; } set { designation_ctrl = value; } }
		public CheckedListBox _f11fb_ { get { return option_list; } set { option_list = value; } }
	
		// The controller's names for the dialog's state, matched by what it does with them: the T-connector and
		// terminator controls it creates, the option it clears for other designating systems, the designation values
		// it shows (-1 = mixed), the line part options it fills from a chosen part, the part numbers / symbol names
		// of the selection, the T-connector counts, the chosen parts and the two helpers.
		public CompCtrls._c59_ _f11f8_ { get { return tricon_ctrl; } set { tricon_ctrl = value; } }
		public SymCtrl.SymbolComboBox _f11fa_ { get { return terminator_ctrl; } set { terminator_ctrl = value; } }
		public BooleanOption _f11fe_ { get { return OptionSkipFittingsForLineDesignation; } }
		public GalriVia.FTComponent.DesignatingSystem _f1202_ { get { return DesignatingSystemValue; } set { DesignatingSystemValue = value; } }
		public bool _f1203_ { get { return DesignatingSystemDefined; } set { DesignatingSystemDefined = value; } }
		public int _f1204_ { get { return FreeArea_c; } set { FreeArea_c = value; } }
		public int _f1205_ { get { return DesignationA_c; } set { DesignationA_c = value; } }
		public string _f1206_ { get { return FreeArea_x; } set { FreeArea_x = value; } }
		public string _f1207_ { get { return FreeArea_y; } set { FreeArea_y = value; } }
		public int _f1208_ { get { return AutoTag_X_c; } set { AutoTag_X_c = value; } }
		public int _f1209_ { get { return AutoTag_Y_c; } set { AutoTag_Y_c = value; } }
		public int _f120a_ { get { return AutoTag_Z_c; } set { AutoTag_Z_c = value; } }
		public string _f120b_ { get { return DesignationTag_X; } set { DesignationTag_X = value; } }
		public string _f120c_ { get { return DesignationTag_Y; } set { DesignationTag_Y = value; } }
		public string _f120d_ { get { return DesignationTag_Z; } set { DesignationTag_Z = value; } }
		public StringOption _f120e_ { get { return TubeLength; } }
		public StringOption _f120f_ { get { return TubeCrossSection; } }
		public StringOption _f1210_ { get { return CableLength; } }
		public StringOption _f1211_ { get { return CableCrossSection; } }
		public StringOption _f1212_ { get { return CableType; } }
		public System.Collections.Generic.HashSet<string> _f1215_ { get { return terminator_part_nrs; } }
		public System.Collections.Generic.HashSet<string> _f1216_ { get { return tube_part_nrs; } }
		public System.Collections.Generic.HashSet<string> _f1217_ { get { return cable_part_nrs; } }
		public System.Collections.Generic.HashSet<string> _f1218_ { get { return tricon_part_nrs; } }
		public System.Collections.Generic.HashSet<string> _f1219_ { get { return tricon_part_nrs_used; } }
		public System.Collections.Generic.HashSet<string> _f121a_ { get { return tube_part_nrs_used; } }
		public System.Collections.Generic.HashSet<string> _f121b_ { get { return cable_part_nrs_used; } }
		public int _f1223_ { get { return numberOfTriConnectors; } }
		public int _f1224_ { get { return numberOfElectricTriConnectors; } }
		public int _f1225_ { get { return numberOfTriConnectorsMarked; } }
		public GalriVia.XMLInOut.DkiDbStruct _f122e_ { get { return TerminatorDki; } set { TerminatorDki = value; } }
		public GalriVia.XMLInOut.DkiDbStruct _f122f_ { get { return TubeDki; } set { TubeDki = value; } }
		public GalriVia.XMLInOut.DkiDbStruct _f1230_ { get { return CableDki; } set { CableDki = value; } }
		public GalriVia.XMLInOut.DkiDbStruct _f1231_ { get { return TriconnectorDki; } set { TriconnectorDki = value; } }
	}
}
