using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The closable tab control under the names the library window and the object browser use for its members
	/// (the obfuscated numbers follow the declaration order: close image, close delegate, SetTabTitle).
	/// </summary>
	public partial class TabControlX
	{
		public Image _f29b3_ { get { return CloseButtonImage; } set { CloseButtonImage = value; } }
		public void _f29b5_(TabPage tp, string title, bool canClose = true) { SetTabTitle(tp, title, canClose); }
	}
}
