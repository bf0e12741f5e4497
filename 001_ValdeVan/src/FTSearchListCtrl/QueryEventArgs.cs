using System;
using System.Windows.Forms;
using System.Collections;

namespace FTSearchListCtrl
{
	/// <summary>
	/// The fields serve two requests: a search, where Count holds the number of hits, or a fill of
	/// TargetRows, where Count holds the number of requested values.
	/// </summary>
	public class QueryEventArgs : EventArgs
	{
		public string Query = "";
		public Hashtable Data;        // all data belonging to the columns OR the row to be filled
		public string[][] ColumnValues;           // each item is an array of data belonging to one column for the displayed rows
		public int[] RowNumbers;            // row numbers of the rows to be displayed as requested
		public int Count;              // number of items found by the query OR number of requested values
		public DataGridViewRow[] TargetRows;    // the target rows to be filled
		public int[] RequestedIndexes;            // the indexes of the requested values
	}
}
