using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The object browser (ObjectBrowserForm, FluidTools/ObjectBrowserForm.cs) calls this tree by the obfuscated names of its members.
	/// </summary>
	public partial class ProjectTreeView
	{
		public void _f24bd_(ImageList image_list) { SetImageList(image_list); }
		public GalriVia.FTTreeNode _f244e_ { get { return SelectedProjectNode; } }
		public GalriVia.FTCircuit _f244f_ { get { return SelectedCircuit; } }
		public GalriVia.FTObject _f24bf_ { get { return SelectedObject; } }
		public long _f2450_ { get { return SelectedObjectID; } }
		public void _c11d_(GalriVia.FTCircuit circ) { SelectCircuit(circ); }
		public void _f24c2_(long id) { SelectObject(id); }
		public bool _f1d74_(GalriVia.FTProject project, GalriVia._f34cc_ types, string filter, ObjectBrowserForm.SearchFlags search_options) { return Refill(project, types, filter, search_options); }

		public partial class TreeItem
		{
			public GalriVia.FTObject.ObjectType _f240a_ { get { return object_type; } }
		}
	}
}
