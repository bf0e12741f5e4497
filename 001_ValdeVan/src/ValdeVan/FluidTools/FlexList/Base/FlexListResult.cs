/*
 * Wraps a FlexListView result table and exports it. It reports whether the table holds data and a
 * position row, and sets header repetition before export. It also builds the heading and position
 * lines for the online shopping basket export and appends extra rows. Column positions for the
 * basket export come from the FlexListDefinition rather than from the table, and data rows start
 * at the table's position row index. Most members swallow exceptions and report failure through
 * null, an empty result or an enum value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValdeVan.Common;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.FlexList.Base;


namespace ValdeVan.FluidTools.FlexList.Base
{
	public class FlexListResult
	{
        #region Properties
        public FlexListView Table { get; set; }
		/// <summary>
		/// A missing table, or one with no rows or no columns, counts as empty; an exception while
		/// checking falls through to false, meaning not empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				try
				{
					if(null == this.Table)
					{
						return true;
					}
					if(0 == this.Table.Rows.Count || 0 == this.Table.Columns.Count)
					{
						return true;
					}
				}
				catch (Exception)
				{
				}
				return false;
			}
		}
		public bool HasPositionData
		{
			get
			{
				try
				{
					// GetPositionRowIndex returns -1 when there is no position row. IsEmpty is
					// checked first, so the index is only requested on a table that has data.
					if((!this.IsEmpty) && (-1 != this.Table.GetPositionRowIndex()))
					{
						return true;
					}
				}
				catch (Exception)
				{
				}
				return false;
			}
		}
		#endregion
        #region Methods
        public System.IO.MemoryStream ToCirc(ref ToCircExportParams exportParams)
        {
            try
            {
                if (!this.IsEmpty)
                {
                    //Die Angabe der Anzahl der KopfZeilen ist wichtig. 
                    //Für zuviel wird auch eine CIRC erzeugt, die für alle Tags von diesem Typ leer bleibt
                    //Für zuwenig werden die Überschriften mit als Daten behandelt
                    Table.DisplayProperties.RepeatRows = this.Table.GetNumberOfHeaderRows();
                    return this.Table.ToCirc(ref exportParams);
                }
            }
			catch (Exception)
			{
			}
            // Reached for an empty table or when the export throws, so callers must handle a null
            // stream.
            return null;
        }
        #endregion
        #region Methods to support repetition of productive profile labels
        public int[] CalculateStartRowsForExportOf(int maxNumberOfProductiveLabels)
        {
            if (null == this.Table)
            {
                return new int[] { };
            }
            // Sets the header-row repetition before the calculation, as ToCirc does, so the start
            // rows account for repeated headings. This changes the table's display properties as a
            // side effect.
            this.Table.DisplayProperties.RepeatRows = this.Table.GetNumberOfHeaderRows();
            return this.Table.CalculateStartRowsForExportOf(maxNumberOfProductiveLabels);
        }
        #endregion
        #region Methods to support RAC integration
		public PartsOrderExportResult GetLinesForOnlineShoppingBasket(FlexListDefinition flexListDefinition, ValdeVan.Common.IContentTranslator translatorForHeaderLine, out List<string[]> lines, out int indexOfPartNumber, out int indexOfQuantityNumber, out int indexOfIdentCode1, out int indexOfIdentCode2, bool filterSupplier)
        {
            // The out values are set first so callers get -1 and null on every early return.
            indexOfPartNumber = -1;
			indexOfQuantityNumber = -1;
			indexOfIdentCode1 = -1;
			indexOfIdentCode2 = -1;
            lines = null;
            try
            {
                if (null == flexListDefinition)
                {
                    return PartsOrderExportResult.InvalidArgument;
                }
                if (null == this.Table)
                {
                    return PartsOrderExportResult.InvalidArgument;
                }
                //identify 
                int indexOfSupplierSapId;
                if (!flexListDefinition.IdentifyOnlineShoppingBasketColumns(out indexOfPartNumber, out indexOfSupplierSapId, out indexOfQuantityNumber, out indexOfIdentCode1, out indexOfIdentCode2))
                {
                    // When the column lookup fails, a missing part number column is reported
                    // before a missing supplier column; any other failure maps to Exception.
                    if (indexOfPartNumber == -1)
                    {
                        return PartsOrderExportResult.PartNumberMissing;
                    }
                    else if (indexOfSupplierSapId == -1)
                    {
                        return PartsOrderExportResult.SupplierMissing;
                    }
                    else
                    {
                        return PartsOrderExportResult.Exception;
                    }
                }
                //Heading
                int numberOfColumns = flexListDefinition.View.Columns.Count;
                lines = new List<string[]>();
                // Sized from the definition's view, so the heading and every data line have one
                // entry per defined column.
                string[] headingLine = new string[numberOfColumns];
                for (int col = 0; col < numberOfColumns; col++)
                {
                    FlexListColumnProperties headding = flexListDefinition.View.Columns[col] as FlexListColumnProperties;
                    if (headding != null)
                    {
                        headingLine[col] = headding.Heading;
                    }
                    // Translation runs on each heading cell, including cells left null because the
                    // column is not a FlexListColumnProperties.
                    if (translatorForHeaderLine != null)
                    {
                        headingLine[col] = translatorForHeaderLine.Translate(headingLine[col]);
                    }

                }
                lines.Add(headingLine);
                //Data
				for (int row = this.Table.GetPositionRowIndex(); row < this.Table.Rows.Count; row++)
                {
                    string[] wertzeile = new string[numberOfColumns];
                    for (int col = 0; col < numberOfColumns; col++)
                    {
                        CellBase _cell = this.Table.GetMainCell(row, col);
                        if (_cell != null)
                        {
                            // Content is turned into text; the entry stays null where the cell or
                            // its content is missing.
                            wertzeile[col] = (_cell.Content != null ? _cell.Content.ToString() : null);
                        }
                    }
                    if (IncludePositionLine(wertzeile, indexOfPartNumber, indexOfSupplierSapId, filterSupplier))
                    {
						lines.Add(wertzeile);
                    }
                }
                return PartsOrderExportResult.OK;
            }
            catch (Exception)
            {
            }
            // Any exception discards partly built lines, so an Exception result never comes with
            // an incomplete list.
            lines = null;
            return PartsOrderExportResult.Exception;
        }
		/// <summary>
		/// Keeps a line only if both column indexes lie inside it and the part number cell has
		/// text. With filterSupplier, the trimmed supplier cell must be empty or equal the fixed
		/// supplier code, ignoring case: "  " trims to empty and is kept, while any other code is
		/// dropped.
		/// </summary>
		private bool IncludePositionLine(string[] positionLine, int indexOfPartNumber, int indexOfSupplier, bool filterSupplier)
        {
            //Es muss ein Artikel 
            if (null == positionLine)
            {
                return false;
            }
            if ((indexOfPartNumber == -1) || (indexOfPartNumber >= positionLine.Length))
            {
                return false;
            }
            if ((indexOfSupplier == -1) || (indexOfSupplier >= positionLine.Length))
            {
                return false;
            }
            if (string.IsNullOrEmpty(positionLine[indexOfPartNumber]))
            {
                return false;
            }

            //und bei Angabe auch ZALLEVIA
			if(filterSupplier)
			{
				string value = (positionLine[indexOfSupplier] ?? string.Empty).Trim();
				if(!string.IsNullOrEmpty(value))
				{
					if(!string.Equals(value, "ZALLEVIA", StringComparison.CurrentCultureIgnoreCase))
					{
						return false;
					}
				}
			}
            return true;
        }
        public void AppendAdditionalRow(CellBase[] cells)
        {
            try
            {
                if (null == this.Table)
                {
                    return;
                }

                // Cells keyed by their target position in the new row, whose index is the current
                // row count. Columns beyond the cells array, or with null entries, are left out.
                Dictionary<Position, CellBase> values = new Dictionary<Position, CellBase>();

				int row = this.Table.Rows.Count;

				for(int col = 0; col < this.Table.Columns.Count; col++)
                {
                    if ((cells != null) && col < cells.Length && (cells[col] != null))
                    {
                        values.Add(new Position(row, col), cells[col]);
                    }
                }
                this.Table.Rows.Insert(this.Table.Rows.Count, null, values);
            }
			catch (Exception)
			{
			}
        }
        #endregion
        #region Types
        /// <summary>
        /// Success shares OK's value 0, so checks against either name behave the same.
        /// </summary>
        public enum PartsOrderExportResult
        {
            OK = 0,
            InvalidArgument = 1,
            Exception = 2,
            PartNumberMissing = 3,
            SupplierMissing = 4,
            // OK under the name the online shopping basket export checks.
            Success = OK,
        }
        #endregion
    }
}
