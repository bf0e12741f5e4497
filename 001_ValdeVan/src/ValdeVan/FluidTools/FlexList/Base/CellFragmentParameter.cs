/*
 * Bundles the inputs for evaluating cell fragments: a row's objects, its index, the view columns,
 * a labels-only flag and a language.
 */
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.FlexList.Base
{
  internal class CellFragmentParameter
  {
    public IFlexListObject[] Objects { get; set; }
    public int CurrentRowIndex { get; set; }
    public ColumnCollection Columns { get; set; }
    public bool LabelsOnly { get; set; }
    public string Language { get; set; } = null;
  }
}
