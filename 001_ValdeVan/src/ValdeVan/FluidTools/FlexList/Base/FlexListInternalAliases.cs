// Names of internal FlexList types (kept out of the *TypeNames.cs files, which part 004 links: their types are not
// reachable from there). Each name is the same type as the one it stands for.
global using ICellFragment = ValdeVan.FluidTools.FlexList.Base.IFlexListCellFragment;
global using FlexListFormulaFragment = ValdeVan.FluidTools.FlexList.Base.IFlexListCellFragment;
global using FlexListCellEvaluationContext = ValdeVan.FluidTools.FlexList.Base.FlexListRowEvaluationContext;
global using ItemProperties = ValdeVan.FluidTools.FlexList.Base.FlexListRowEvaluationContext;
global using FragmentParser = ValdeVan.FluidTools.FlexList.Base.FlexListCellFragmentParser;
global using FunctionParserBase = ValdeVan.FluidTools.FlexList.Base.FlexListCellFragmentParser;
global using FlexListCompositeFormulaFragment = ValdeVan.FluidTools.FlexList.Base.FlexListCellFragmentCombine;
global using FlexListConcatFormulaFragment = ValdeVan.FluidTools.FlexList.Base.FlexListCellFragmentConcat;
global using MelleLin = ValdeVan.FluidTools.FlexList.Base.NullFragment;
