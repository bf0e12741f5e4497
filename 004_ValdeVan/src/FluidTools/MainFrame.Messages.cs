using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The main window's message boxes. The pieces ask for them under several names (_fd00_, ShowMessage,
	/// TitledMessageBox, ShowProblemMessageAnonymous, FluidDrawMessageBox) with the argument shapes of
	/// MessageBox.Show; each shows the standard message box and returns the button the user chose.
	/// </summary>
	public partial class MainFrame
	{
		internal DialogResult _fd00_(string text) { return MessageBox.Show(text); }
		internal DialogResult _fd00_(string text, string caption) { return MessageBox.Show(text, caption); }
		internal DialogResult _fd00_(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
		internal DialogResult _fd00_(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
		internal DialogResult _fd00_(IWin32Window owner, string text) { return MessageBox.Show(owner, text); }
		internal DialogResult _fd00_(IWin32Window owner, string text, string caption) { return MessageBox.Show(owner, text, caption); }
		internal DialogResult _fd00_(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(owner, text, caption, buttons); }
		internal DialogResult _fd00_(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
		internal DialogResult _fd00_(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton); }
		internal DialogResult _fd00_(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }

		internal DialogResult ShowMessage(string text) { return _fd00_(text); }
		internal DialogResult ShowMessage(string text, string caption) { return _fd00_(text, caption); }
		internal DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return _fd00_(text, caption, buttons, icon); }
		internal DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return _fd00_(text, caption, buttons, icon, defaultButton); }
		internal DialogResult ShowMessage(IWin32Window owner, string text) { return _fd00_(owner, text); }
		internal DialogResult ShowMessage(IWin32Window owner, string text, string caption) { return _fd00_(owner, text, caption); }
		internal DialogResult ShowMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return _fd00_(owner, text, caption, buttons); }
		internal DialogResult ShowMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return _fd00_(owner, text, caption, buttons, icon); }
		internal DialogResult ShowMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return _fd00_(owner, text, caption, buttons, icon, defaultButton); }
		internal DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons) { return _fd00_(text, caption, buttons); }
		internal DialogResult TitledMessageBox(string text) { return _fd00_(text); }
		internal DialogResult TitledMessageBox(string text, string caption) { return _fd00_(text, caption); }
		internal DialogResult TitledMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return _fd00_(text, caption, buttons, icon); }
		internal DialogResult TitledMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return _fd00_(text, caption, buttons, icon, defaultButton); }
		internal DialogResult TitledMessageBox(IWin32Window owner, string text) { return _fd00_(owner, text); }
		internal DialogResult TitledMessageBox(IWin32Window owner, string text, string caption) { return _fd00_(owner, text, caption); }
		internal DialogResult TitledMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return _fd00_(owner, text, caption, buttons); }
		internal DialogResult TitledMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return _fd00_(owner, text, caption, buttons, icon); }
		internal DialogResult TitledMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return _fd00_(owner, text, caption, buttons, icon, defaultButton); }
		internal DialogResult TitledMessageBox(string text, string caption, MessageBoxButtons buttons) { return _fd00_(text, caption, buttons); }
		internal DialogResult ShowProblemMessageAnonymous(string text) { return _fd00_(text); }
		internal DialogResult ShowProblemMessageAnonymous(string text, string caption) { return _fd00_(text, caption); }
		internal DialogResult ShowProblemMessageAnonymous(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return _fd00_(text, caption, buttons, icon); }
		internal DialogResult ShowProblemMessageAnonymous(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return _fd00_(text, caption, buttons, icon, defaultButton); }
		internal DialogResult ShowProblemMessageAnonymous(IWin32Window owner, string text) { return _fd00_(owner, text); }
		internal DialogResult ShowProblemMessageAnonymous(IWin32Window owner, string text, string caption) { return _fd00_(owner, text, caption); }
		internal DialogResult ShowProblemMessageAnonymous(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return _fd00_(owner, text, caption, buttons); }
		internal DialogResult ShowProblemMessageAnonymous(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return _fd00_(owner, text, caption, buttons, icon); }
		internal DialogResult ShowProblemMessageAnonymous(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return _fd00_(owner, text, caption, buttons, icon, defaultButton); }
		internal DialogResult ShowProblemMessageAnonymous(string text, string caption, MessageBoxButtons buttons) { return _fd00_(text, caption, buttons); }
		internal DialogResult FluidDrawMessageBox(string text) { return _fd00_(text); }
		internal DialogResult FluidDrawMessageBox(string text, string caption) { return _fd00_(text, caption); }
		internal DialogResult FluidDrawMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return _fd00_(text, caption, buttons, icon); }
		internal DialogResult FluidDrawMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return _fd00_(text, caption, buttons, icon, defaultButton); }
		internal DialogResult FluidDrawMessageBox(IWin32Window owner, string text) { return _fd00_(owner, text); }
		internal DialogResult FluidDrawMessageBox(IWin32Window owner, string text, string caption) { return _fd00_(owner, text, caption); }
		internal DialogResult FluidDrawMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return _fd00_(owner, text, caption, buttons); }
		internal DialogResult FluidDrawMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return _fd00_(owner, text, caption, buttons, icon); }
		internal DialogResult FluidDrawMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return _fd00_(owner, text, caption, buttons, icon, defaultButton); }
		internal DialogResult FluidDrawMessageBox(string text, string caption, MessageBoxButtons buttons) { return _fd00_(text, caption, buttons); }
	}
}
