// Stand-in for the desktop add-on of the Microsoft sign-in library (Microsoft.Identity.Client.Desktop
// is not served; Microsoft.Identity.Client itself is, and part 004 references that package). Files
// of part 004 import this namespace (using directive) but use none of its types, so it holds only an
// internal marker type that lets the import resolve.
namespace Microsoft.Identity.Client.Desktop { internal static class NamespaceMarker { } }
