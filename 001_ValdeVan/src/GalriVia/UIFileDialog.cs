namespace GalriVia
{
	using System;
	using System.Windows.Forms;
	using System.Drawing.Imaging;
	using System.IO;

	using GalriVia.OS;
	using GalriVia.Controls;

	/// <summary>
	/// Holds either an open or a save dialog, never both when built by the constructor, and sends
	/// showing and disposal to whichever one exists.
	/// </summary>
	public class UIFileDialog : IDisposable
	{
		/// <summary>
		/// Thin pass-through over an OpenFileDialog: every property reads or writes Dialog
		/// directly, so Dialog must be assigned before any property is touched.
		/// </summary>
		public class OpenFileWrapper
		{
			public OpenFileDialog Dialog;

			public String FileName
			{
				get { return Dialog.FileName; }
				set { Dialog.FileName = value; }
			}
			public String[] FileNames	{
				get {
					return Dialog.FileNames;
				}
			}
			public bool AddExtension {
				get {
					return Dialog.AddExtension;
				}
				set {
					Dialog.AddExtension = value;
				}
			}
			public bool Multiselect {
				get {
					return Dialog.Multiselect;
				}
				set {
					Dialog.Multiselect = value;
				}
			}
			public String DefaultExt {
				get {
					return Dialog.DefaultExt;
				}
				set {
					Dialog.DefaultExt = value;
				}
			}
			public String Filter {
				get {
					return Dialog.Filter;
				}
				set {
					Dialog.Filter = value;
				}
			}
			public String InitialDirectory {
				get {
					return Dialog.InitialDirectory;
				}
				set {
					Dialog.InitialDirectory = value;
				}
			}
		};
		/// <summary>
		/// Same pass-through for a SaveFileDialog, without Multiselect.
		/// </summary>
		public class SaveFileWrapper
		{
			public SaveFileDialog Dialog;

			public String FileName
			{
				get {
					return Dialog.FileName;
				}
				set {
					Dialog.FileName = value;
				}
			}
			public String[] FileNames {
				get {
					return Dialog.FileNames;
				}
			}
			public bool AddExtension {
				get {
					return Dialog.AddExtension;
				}
				set {
					Dialog.AddExtension = value;
				}
			}
			public String DefaultExt {
				get {
					return Dialog.DefaultExt;
				}
				set {
					Dialog.DefaultExt = value;
				}
			}
			public String Filter {
				get {
					return Dialog.Filter;
				}
				set {
					Dialog.Filter = value;
				}
			}
			public String InitialDirectory {
				get {
					return Dialog.InitialDirectory;
				}
				set {
					Dialog.InitialDirectory = value;
				}
			}
		};

		/// <summary>
		/// At most one of these is non-null after construction, and ShowDialog and Dispose test
		/// them in this order.
		/// </summary>
		public OpenFileWrapper OpenFile;		// OpenFile
		public SaveFileWrapper SaveFile;		// SaveFile

		/// <summary>
		/// Plain stored settings that the alias properties below read and write.
		/// </summary>
		public OptionControlPosition PreviewControl		{ get; set; }
		public FileDialogExViewMode Platform		{ get; set; }

		// The names the callers (database manager, main window, dialogs) use: the open and save
		// wrappers, the preview placement and the view mode.
		public OpenFileWrapper _f3c7d_ { get { return OpenFile; } }
		// The same under the names the main window's project dialogs use (004 MainFrame.MoveAndDelete.cs, MainFrame.ProjectFiles.cs
		// as _f2370_, like the setting they copy it from; MainFrame.OpenDocuments.cs with the other
		// version's names ControlStartPage, ControlScrollBarStyle, OpenFileDlg).
		public FileDialogExViewMode _f2370_ { get { return Platform; } set { Platform = value; } }
		public FileDialogExViewMode ControlStartPage { get { return Platform; } set { Platform = value; } }
		public OptionControlPosition ControlScrollBarStyle { get { return PreviewControl; } set { PreviewControl = value; } }
		public OpenFileWrapper OpenFileDlg { get { return OpenFile; } }

		/// <summary>
		/// Shows the open dialog if present, else the save dialog, else returns Cancel without
		/// showing anything, as happens when the constructor's try block failed.
		/// </summary>
		public DialogResult ShowDialog(Control parent)
		{
			if (OpenFile != null)	{
				return OpenFile.Dialog.ShowDialog(parent);
			}
			if (SaveFile != null)	{
				try {
					// Strips the folder from a preset save name when it matches,
					// case-insensitively, the folder the dialog will start in anyway: FileName
					// "C:\Docs\a.txt" with InitialDirectory "c:\docs" becomes "a.txt". With no
					// InitialDirectory, the current directory is compared instead.
					if(!String.IsNullOrEmpty(SaveFile.Dialog.FileName) &&
						String.Compare(Path.GetDirectoryName(SaveFile.Dialog.FileName), SaveFile.Dialog.InitialDirectory, true) == 0)
						{
							SaveFile.Dialog.FileName = Path.GetFileName(SaveFile.Dialog.FileName); // ignore directory path
						}
					else if(String.IsNullOrEmpty(SaveFile.Dialog.InitialDirectory) &&
						String.Compare(Path.GetDirectoryName(SaveFile.Dialog.FileName), Directory.GetCurrentDirectory(), true) == 0)
						{
							SaveFile.Dialog.FileName = Path.GetFileName(SaveFile.Dialog.FileName); // ignore directory path
						}
				} catch {}
				return SaveFile.Dialog.ShowDialog(parent);
			}
			return DialogResult.Cancel;
		}

		/// <summary>
		/// Disposes whichever dialog exists and clears both fields, so a second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if (OpenFile!=null)	{
				OpenFile.Dialog.Dispose();
			}
			OpenFile = null;
			if (SaveFile!=null)	{
				SaveFile.Dialog.Dispose();
			}
			SaveFile = null;
		}
		/// <summary>
		/// Same steps as the public Dispose, reached when the object is disposed through
		/// IDisposable, as by a using block.
		/// </summary>
		void IDisposable.Dispose() { // implements IDisposable
			if (OpenFile!=null)	{
				OpenFile.Dialog.Dispose();
			}
			OpenFile = null;
			if (SaveFile!=null)	{
				SaveFile.Dialog.Dispose();
			}
			SaveFile = null;
		}

		/// <summary>
		/// is_save_box picks which wrapper is built, and an empty title keeps the dialog's default
		/// caption.
		/// </summary>
		public UIFileDialog(XMLInOut.GetBitmapFromFileDelegate PreviewCallback, bool is_save_box, String title= "")
		{
			// A failure here is swallowed. If it happens before a wrapper is assigned, both fields
			// stay null, so ShowDialog returns Cancel and Dispose does nothing.
			try {
				if(is_save_box)	{
					SaveFile = new SaveFileWrapper();
					SaveFile.Dialog = new SaveFileDialog();
					if(!String.IsNullOrEmpty(title)) {
						SaveFile.Dialog.Title = title;
					}
				}
				else {
					OpenFile = new OpenFileWrapper();
					OpenFile.Dialog = new OpenFileDialog();
					if(!String.IsNullOrEmpty(title)) {
						OpenFile.Dialog.Title = title;
					}
				}
			}
			catch
			{}
		}
	}
}
