// The FlexList files name several of their types in more than one way; each name below is the
// same type as the one it stands for.
global using FlexListTestOperation = ValdeVan.FluidTools.FlexList.Base.CompareMethod;
global using FlexListFilterOperator = ValdeVan.FluidTools.FlexList.Base.CompareMethod;
global using FlexListSortOrder = ValdeVan.FluidTools.FlexList.Base.FlexListSortParameters;
global using FlexListCompareMode = ValdeVan.FluidTools.FlexList.Base.FlexListSortParameters;
global using SortColumnInfo = ValdeVan.FluidTools.FlexList.Base.FlexListSortInfo;
global using FlexListSortCriteria = ValdeVan.FluidTools.FlexList.Base.FlexListSortInfo;
global using IFlexListFilterElement = ValdeVan.FluidTools.FlexList.Base.IFlexListFilterCriteria;
global using IFlexListFilterCriterion = ValdeVan.FluidTools.FlexList.Base.IFlexListFilterCriteria;
global using ICollectionChangedNotifier = ValdeVan.FluidTools.FlexList.Base.IObservableList;
global using IFlexListSource = ValdeVan.FluidTools.FlexList.Base.IFlexScriptPropertyDirectory;
global using IIterateFlexListObject = ValdeVan.FluidTools.FlexList.Base.IFlexScriptPropertyDirectory;
global using FlexListDatabaseReader = ValdeVan.FluidTools.FlexList.Base.IFlexScriptPropertyDirectory;
global using FlexListSelectParam = ValdeVan.FluidTools.FlexList.Base.FlexListDataSourceSelection;
global using FlexListSelectParameter = ValdeVan.FluidTools.FlexList.Base.FlexListDataSourceSelection;
global using FlexListSubObjectSelector = ValdeVan.FluidTools.FlexList.Base.FlexListDataSourceSelection;
global using FlexListObjectClassSelect = ValdeVan.FluidTools.FlexList.Base.FlexListDataSourceSelection;
global using FlexListObjectSelectionCriteria = ValdeVan.FluidTools.FlexList.Base.FlexListDataSourceSelection;
global using FlexListObjectClassName = ValdeVan.FluidTools.FlexList.Base.FlexListDataSourceSelection;
global using TableModel = ValdeVan.FluidTools.Table.Base.Table2D;
global using IPosNoInitialIndexFactory = ValdeVan.FluidTools.FlexList.Base.IFlexListNumberer;
global using DataSheetEntryFrame = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.FrameShape;
global using CachedTableViewRow = ValdeVan.FluidTools.FlexList.Base.FlexListViewRow;
global using FilterOperator = ValdeVan.FluidTools.FlexList.Base.CompareMethod;
global using FlexListSortCriterion = ValdeVan.FluidTools.FlexList.Base.FlexListSortInfo;
global using FrameStyle = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.FrameShape;
