// Other files name the settings IO factory (Settings) by these names too.
global using SettingsReaderWriterFactory = ValdeVan.FluidTools.Config.Base.IO.Settings;
