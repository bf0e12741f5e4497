// Other files name the settings IO factory (Settings) by these names too.
global using _c35a_ = ValdeVan.FluidTools.Config.Base.IO.Settings;
global using SettingsReaderWriterFactory = ValdeVan.FluidTools.Config.Base.IO.Settings;
