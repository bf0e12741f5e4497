// The option files name the converters' namespace and some types differently; each name below
// stands for the one given.
global using ConfOptions = ValdeVan.FluidTools.Config.Base;
global using WindowStateListTypeConverter = ValdeVan.FluidTools.Config.Base.WindowStatesTypeConverter;
global using IExtendedOptionValue = ValdeVan.FluidTools.Config.Base.Options.IValueRangeProvider;
global using StringArrayConverter = System.Web.UI.WebControls.StringArrayConverter;
global using ISelectionOption = ValdeVan.FluidTools.Config.Base.Options.IValueRangeProvider;
