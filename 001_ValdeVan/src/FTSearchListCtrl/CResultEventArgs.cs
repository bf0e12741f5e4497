using System;

namespace FTSearchListCtrl
{
	/// <summary>
	/// The item the user picked in a search list: the first column's text of the selected row, or null.
	/// </summary>
	public class UserSelectedItemEventArgs : EventArgs
	{
		public string SelectedItem;
	}

	/// <summary>
	/// Selection of the search list: the source row indices and the first column's text of the
	/// selected rows; the first of those texts is the selected item.
	/// </summary>
	public class CResultEventArgs : UserSelectedItemEventArgs
	{
		public int[] SelectedIndexes;
		public string[] SelectedValues;

		public CResultEventArgs(int[] selectedIndexes, string[] selectedValues)
		{
			SelectedIndexes = selectedIndexes;
			SelectedValues = selectedValues;
			SelectedItem = selectedValues != null && selectedValues.Length > 0 ? selectedValues[0] : null;
		}
	}
}
