using System.Drawing;
using System.Windows.Forms;

using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The window of a parts list object (_f10f0_ opens it for a component whose text box carries parts list
	/// settings): it shows the parts list control partsListCtrl filled in, and like the other object windows it stands
	/// in the main window's list of open object windows (minorForms) while it is open, under the object's ID _f23e_.
	/// </summary>
	public class PartsListWindow : Form
	{
		private readonly MainFrame mainFrame;
		private readonly FTCircuit circ;
		public readonly long _f23e_;
		public readonly PartsListCtrl.PartsListControl partsListCtrl;

		public PartsListWindow(MainFrame parent, FTCircuit ref_circ, long id, PartsListCtrl.PartsListControl parts_list_ctrl)
		{
			mainFrame = parent;
			circ = ref_circ;
			_f23e_ = id;
			partsListCtrl = parts_list_ctrl;
			Text = SharedResources.TransProg("~MenuItemDrawPartsList");
			ClientSize = new Size(800, 500);
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			Owner = parent;
			parts_list_ctrl.Dock = DockStyle.Fill;
			Controls.Add(parts_list_ctrl);
			mainFrame.minorForms.Add(this);
			FormClosed += (sender, e) => mainFrame.minorForms.Remove(this);
		}
	}
}
