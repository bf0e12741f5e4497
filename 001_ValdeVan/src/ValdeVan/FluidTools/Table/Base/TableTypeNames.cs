// Names some Table files use for the types given.
global using UniformCellStyle = ValdeVan.FluidTools.Table.Base.TableStyleChangeParams;
global using RowColumnBase = ValdeVan.FluidTools.Table.Base.IRowProperties;
