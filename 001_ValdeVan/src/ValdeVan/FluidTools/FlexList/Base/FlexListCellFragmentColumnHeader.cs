/*
 * Produces a column's heading as a cell value, picking the column from a 1-based number in square
 * brackets in the fragment's text.
 */
using System;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.FlexList.Base
{
  internal class FlexListCellFragmentColumnHeader : FlexListCellFragmentSimpleProperty
  {
    public int ColumnIndex { get; private set; }

    public FlexListCellFragmentColumnHeader(string header) : base (header)
    {
      IdentifyColumnIndex();
    }

    protected override IPropertyValue GetPropertyValue(
      IFlexListObject[] currentRowObjectList,
      int currentObjectIndex,
      ColumnCollection viewColumns,
      string dkiLanguage)
    {
      if (string.IsNullOrEmpty(PropertyName))
        return FlexListPropertyValue.Empty;
      if (viewColumns == null || !viewColumns.IsValidIndex(ColumnIndex))
        return FlexListPropertyValue.Empty;
      try
      {
        // A column that is not FlexListColumnProperties fails the cast and results in an empty
        // value.
        var flexListCol = (FlexListColumnProperties)viewColumns[ColumnIndex];
        return FlexListPropertyValue.Create(flexListCol.Heading);
      }
      catch (Exception) { }
      return FlexListPropertyValue.Empty;
    }

    private void IdentifyColumnIndex()
    {
      try
      {
        ColumnIndex = -1;
        int pos1 = PropertyName.IndexOf("[");
        int pos2 = PropertyName.IndexOf("]");
        // Reads the text between the first '[' and the first ']', so 'Header[3]' gives ColumnIndex
        // 2. Missing brackets make Substring throw and non-numeric text fails TryParse; both leave
        // -1, which later yields an empty value.
        if (int.TryParse(PropertyName.Substring(pos1 + 1, pos2 - pos1 - 1), out int res))
          ColumnIndex = res - 1;
      }
      catch (Exception) { }
    }
  }
}
