// Stand-in for the external diagram editor library (FluidEditorDLL, a native program part that is not available here).
namespace FluidEditorDLL
{
	/// <summary>
	/// The external function diagram editor the main window hands a diagram to (MainFrame.ImportExport.cs). Without the editor
	/// nothing is edited: it answers 0, which the caller takes as "cancelled" (the drawing stays as it is).
	/// </summary>
	public static class NativeMethods
	{
		public static int openDsdEditorW(string program_folder, string file_name, byte[] layer_names, string caller, int flags)
		{
			return 0;
		}
	}
}
