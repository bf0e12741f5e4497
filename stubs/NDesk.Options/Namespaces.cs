// Stand-in for NDesk.Options, a command-line option parser (served by no registry under this name).
// A file of part 004 imports the namespace (using directive) but uses none of its types, so it holds
// only an internal marker type that lets the import resolve.
namespace NDesk.Options { internal static class NamespaceMarker { } }
