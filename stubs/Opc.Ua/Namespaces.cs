// Stand-in for the OPC UA client libraries (Opc.Ua, served by no registry under these names). OPC
// UA servers are devices that cannot be had here; a file of part 004 imports these namespaces
// (using directives) but uses none of their types, so each namespace holds only an internal marker
// type that lets the imports resolve.
namespace Opc.Ua { internal static class NamespaceMarker { } }
namespace Opc.Ua.Client { internal static class NamespaceMarker { } }
namespace Opc.Ua.Configuration { internal static class NamespaceMarker { } }
