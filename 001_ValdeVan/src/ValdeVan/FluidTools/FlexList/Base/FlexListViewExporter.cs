namespace ValdeVan.FluidTools.FlexList.Base
{
	using ValdeVan.FluidTools.Table.Base;

	/// <summary>
	/// Represents an exporter used to export <see cref="ValdeVan.FluidTools.FlexList.Base.FlexListView"/> instances to text files, etc.
	/// </summary>
	internal class FlexListViewExporter
		: TableExporter
	{
		public FlexListView FlexListView
		{
			get
			{
				return this.Table as FlexListView;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FlexListViewExporter"/> class.
		/// </summary>
		/// <param name="flexListView">The block.</param>
		public FlexListViewExporter(FlexListView flexListView)
			: base(flexListView)
		{ }

		/// <summary>
		/// Determines the start row for CSV export.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		/// <returns><c>0</c> if the FlexListView was not found, otherwise the start row
		/// of the result table.
		/// The result is dependent whether or not to include the header
		/// from the parameters (as headers are rows with a specific cell-style)</returns>
		protected override int DetermineStartRowForCsvExport(CsvExportParams parameters)
		{
			if (this.FlexListView == null)
			{
				return 0;
			}
			// Without the header, export starts at the position row, which comes after all header
			// rows; if there is none this is -1.
			if (!parameters.ExportHeaderNames)
			{
				// this is also the case if the table only has the position row
				return this.FlexListView.GetPositionRowIndex();
			}
			return 0;
		}
	}
}
