// Names under which the files of GalriVia use types that are declared under another name.
// Each alias points the callers at the one declaration (the fullest).
global using LineD = GalriVia.SegmentD;
global using LineSegment = GalriVia.SegmentD;
global using CalculateIntersectionPointsReturnValue = GalriVia.IntersectionResult;
global using SnapMode = GalriVia.FTCircuit.SnapMode;
global using GuidesMode = GalriVia.FTCircuit.SnapMode;
global using LayerInfo = GalriVia.FTComponent.ComponentGraphics.LayerInfo;
global using FTUnitValue = GalriVia.FTUnitAngle;
global using SymbolFileSpec = GalriVia.SymbolSpec;
global using MeasuringChannel = GalriVia.FTComponent.MeasuringChannelInfo.MeasuringChannel;
global using HatchingOutline = GalriVia.HatchingSymbol;
global using ExtentD = GalriVia.SizeD;
global using RelatedTerminalComparer = GalriVia.FTCircuit.RelatedTerminalComparer;
global using TableLinkInfo = GalriVia.FTCircuit.TableLinkInfo;
