// Stand-in for CefSharp, the embedded Chromium browser (served by no registry). A browser engine is
// a renderer that cannot be had here; files of part 004 import its namespaces (using directives)
// but use none of its types, so each namespace holds only an internal marker type that lets the
// imports resolve.
namespace CefSharp { internal static class NamespaceMarker { } }
namespace CefSharp.WinForms { internal static class NamespaceMarker { } }
