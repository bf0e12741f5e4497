using System;

namespace FluidTools
{
	/// <summary>
	/// The handler names the properties window's designer (ObjectPropertiesDialog.Designer.cs) attaches, for the handlers its pieces hold
	/// under another name: OK is _f92_ in the other dialogs too (ProjectNodePropertiesDialog), Cancel is the button's handler of
	/// AttribEditForm.cs, _f365_ the cylinder page's preview (called plain by the body selector and attached to the
	/// cylinder option boxes).
	/// </summary>
	public partial class ObjectPropertiesDialog
	{
		private void _f92_(object sender, EventArgs e) { ButtonOK_Click(sender, e); }
		private void _f365_() { CylinderPreview(); }
		private void _f365_(object sender, EventArgs e) { CylinderPreview(); }
	}
}
