using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The object browser (ObjectBrowserForm, FluidTools/ObjectBrowserForm.cs) calls this tree by the obfuscated names of its members.
	/// </summary>
	public partial class ProjectTreeView
	{
		public GalriVia.FTTreeNode _f244e_ { get { return SelectedProjectNode; } }
		public GalriVia.FTCircuit _f244f_ { get { return SelectedCircuit; } }
		public long _f2450_ { get { return SelectedObjectID; } }
		public bool _f1d74_(GalriVia.FTProject project, GalriVia.ComponentKinds types, string filter, ObjectBrowserForm.SearchFlags search_options) { return Refill(project, types, filter, search_options); }

		public partial class TreeItem
		{
			public GalriVia.FTObject.ObjectType _f240a_ { get { return object_type; } }
		}
	}
}
