using System.Collections;
using System.Windows.Forms;

namespace FTSearchListCtrl
{
	/// <summary>
	/// One background search of the search list: the text and index going in, the matching row
	/// indices and the grid rows built from them coming back to the UI thread.
	/// </summary>
	public class CSearchArgs
	{
		public string SearchForText;
		public Hashtable HashedPartLengths;
		public string[][] Rows;
		/// <summary>The row the search starts from; the search reads all rows.</summary>
		public int SearchActiveInCols;
		public int[] SearchResult;
		public DataGridViewRow[] LoadRows;
	}
}
