using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The project window (ProjectForm) calls its project tree (FluidTools/TreeViewEx2.cs) by these names.
	/// </summary>
	public partial class TreeViewEx2
	{
		public void SetImageList(ImageList image_list) { SetSymbolList(image_list); }
		public GalriVia.FTTreeNode SelectedFolder { get { return SelectedTreeNode; } }
		public long SelectedBoxId { get { return SelectedComponentId; } }
		public void SelectBox(long id) { SelectComponent(id); }
	}
}
