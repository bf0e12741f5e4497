using System.Drawing;

namespace FTSearchListCtrl
{
	/// <summary>
	/// The search list as the database dialogs use it: titled columns, rows filled from values,
	/// and the search options (sorting, position, column layout) kept as text between dialogs.
	/// </summary>
	public class SearchListForFTDB : FTSearchListCtrl
	{
		public string[] ColTitles
		{
			get { return ColumnDescriptions; }
			set { ColumnDescriptions = value; }
		}

		public Color ColHeaderBackColor
		{
			get { return Grid.ColumnHeadersDefaultCellStyle.BackColor; }
			set { Grid.ColumnHeadersDefaultCellStyle.BackColor = value; }
		}

		public bool readOnly
		{
			get { return Grid.ReadOnly; }
			set { Grid.ReadOnly = value; }
		}

		/// <summary>Text shown above the search box.</summary>
		public string LabelTitle
		{
			get { return LblNumberOfFilesHintText; }
			set { LblNumberOfFilesHintText = value; }
		}

		// This list has no separate options panel; the flags are kept for the dialogs that set them.
		public bool ShowingSearchOptions { get; set; }
		public bool AutoHideOptionsAndFilterLabels { get; set; }
		public bool ShowOptionsHidden { get; set; }

		/// <summary>Shows the rows; searchCols names the columns the search looks in.</summary>
		public void FillSearchList(string[][] data, int[] searchCols)
		{
			SetData(data, searchCols);
		}

		public _DgvUserSettings getSearchOptions()
		{
			return GetUserSettings();
		}

		public void showSearchOptions(string settings)
		{
			SetUserSettings(settings);
		}
	}
}
