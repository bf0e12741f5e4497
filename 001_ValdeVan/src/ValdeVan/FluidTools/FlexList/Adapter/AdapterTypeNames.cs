// The adapter files name their base classes in more than one way; each name below is the same
// class as the one it stands for.
global using CableObjectAdapter = ValdeVan.FluidTools.FlexList.Adapter.FTComponentToFlexListAdapter;
global using FlexListAdapterForMainComponent = ValdeVan.FluidTools.FlexList.Adapter.FTComponentToFlexListAdapter;
global using ComponentToFlexListAdapter = ValdeVan.FluidTools.FlexList.Adapter.FTComponentToFlexListAdapter;
global using ComponentWithPropertiesToFlexListAdapter = ValdeVan.FluidTools.FlexList.Adapter.FTComponentToFlexListAdapter;
global using FlexListAdapterForCableWire = ValdeVan.FluidTools.FlexList.Adapter.FTLineToFlexListAdapter;
global using FTLineToWireListAdapter = ValdeVan.FluidTools.FlexList.Adapter.FTLineToFlexListAdapter;
global using FTSignalPathToFlexListAdapter = ValdeVan.FluidTools.FlexList.Adapter.FTMultiLineToWireListGroupAdapter;
global using WireFunctionComponentToFlexListAdapter = ValdeVan.FluidTools.FlexList.Adapter.SecondarySymbolToFlexListAdapter;
global using ElectricalLineToFlexListAdapter = ValdeVan.FluidTools.FlexList.Adapter.LineToFlexListAdapter;
global using SignalPathToFlexListAdapter = ValdeVan.FluidTools.FlexList.Adapter.FTMultiLineToWireListGroupAdapter;
global using FTSignalToFlexListAdapter = ValdeVan.FluidTools.FlexList.Adapter.FTLineToFlexListAdapter;
