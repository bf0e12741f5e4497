// Part of the stand-in for the DevExpress UI library (served by no registry). The namespaces below are imported by files
// of part 004 (using directives) although none of their types is used there; each holds one internal
// marker type so that the imports resolve.
namespace DevExpress.Data.Mask { internal static class NamespaceMarker { } }
namespace DevExpress.Data.Helpers { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Win { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Design { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Formatting.Helpers { internal static class NamespaceMarker { } }
namespace DevExpress.XtraBars.Ribbon.Internal { internal static class NamespaceMarker { } }
namespace DevExpress.XtraBars.Ribbon.Gallery { internal static class NamespaceMarker { } }
namespace DevExpress.XtraBars.Docking { internal static class NamespaceMarker { } }
namespace DevExpress.XtraBars.Docking2010 { internal static class NamespaceMarker { } }
namespace DevExpress.XtraBars.Alerter { internal static class NamespaceMarker { } }
namespace DevExpress.XtraBars.Localization { internal static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.Drawing { internal static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.Registrator { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.BandedGrid { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Layout { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Card { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Menu { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Repository { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Registrator { internal static class NamespaceMarker { } }
namespace DevExpress.XtraTab { internal static class NamespaceMarker { } }
namespace DevExpress.XtraLayout { internal static class NamespaceMarker { } }

// Imported with "using static" by files of part 004; none of their members is used there.
namespace DevExpress.Utils.Svg { public static class CommonSvgImages { } }
namespace DevExpress.XtraGrid { public static class ColumnFilterPopupEnumDataSource { } public static class ColumnFilterPopupExcelDataSource { } }
