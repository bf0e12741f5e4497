using System;

namespace FluidTools
{
	/// <summary>
	/// The handler names the properties window's designer (_caa_.Designer.cs) attaches, for the handlers its pieces hold
	/// under another name: OK is _f92_ in the other dialogs too (_c13c_), Cancel and Select are the buttons' handlers
	/// of AttribEditForm.cs, _f365_ the preview refresh (called plain and attached to the option boxes).
	/// </summary>
	public partial class _caa_
	{
		private void _f92_(object sender, EventArgs e) { ButtonOK_Click(sender, e); }
		private void _f253_(object sender, EventArgs e) { ButtonCancel_Click(sender, e); }
		private void _f255_(object sender, EventArgs e) { ButtonSelect_Click(sender, e); }
		private void _f365_() { RefreshPreview(); }
		private void _f365_(object sender, EventArgs e) { OnOptionChanged(sender, e); }
	}
}
