using DevAge.ComponentModel;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// The grid helpers of the flex list controls under the name the column selection uses
    /// (CellDisplayHelper of the sort criteria control).
    /// </summary>
    internal static class AbstractControlTable
    {
        /// <summary>Shows a "~" text id translated into the program language.</summary>
        internal static void DisplayValueInProgramLanguage(object sender, ConvertingObjectEventArgs e)
            => CellDisplayHelper.DisplayValueInProgramLanguage(sender, e);

        /// <summary>The view of an editable grid cell that marks a changed value.</summary>
        internal class LayeredCellView : CellDisplayHelper.ChangedValueView
        {
            public LayeredCellView(SourceGrid.Cells.Cell parentCell) : base(parentCell) { }
        }
    }

    /// <summary>
    /// The sorting dialog of a single list view (FlexListSortingSimpleDialog) under the name the
    /// column selection opens it by for groupable lists.
    /// </summary>
    public class FlexListSortingDialog : FlexListSortingSimpleDialog
    {
        public FlexListSortingDialog(FlexListView flexListView) : base(flexListView) { }
    }

    /// <summary>
    /// The sorting dialog the column selection opens for lists that are not grouped. This version's evaluator
    /// sorts a list by the criteria of level 0 only (FlexListEvaluator), so it is the single-view dialog on the
    /// definition's view.
    /// </summary>
    public class FlexListSortingMultiLevelDialog : FlexListSortingSimpleDialog
    {
        public FlexListSortingMultiLevelDialog(FlexListDefinition listDefinition, IFlexListObject rootObject) : base(listDefinition?.View) { }
    }
}
