namespace FluidTools
{
	/// <summary>
	/// The DXF import dialog's choices under the names the main window reads
	/// (FluidTools/MainFrame.OpenDocuments.cs): the three switches handed to the DXF reader in its order
	/// (paper space, model space, hidden layers); the defaults (on, on, off) need no re-read.
	/// </summary>
	public partial class ImportDXFDlg
	{
		public bool bth_symbol { get { return includeObjsPaperSpace; } set { includeObjsPaperSpace = value; } }
		public bool bth_line_symbol { get { return includeObjsModelSpace; } set { includeObjsModelSpace = value; } }
		public bool bth_text_symbol { get { return includeObjsHidden; } set { includeObjsHidden = value; } }
	}
}
