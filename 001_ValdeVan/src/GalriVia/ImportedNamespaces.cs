// Namespaces that files of this folder import and from which they use no type: declared so that the imports resolve.
namespace FTDrawing { }
namespace FTGauge { }
namespace FTVectors { }
namespace TBN { }
namespace TBND { }
namespace fdexport { }
namespace GalriVia.DocExporters { }
namespace GalriVia.Export { }
namespace GalriVia.GUI { }
namespace GalriVia.Properties { }
namespace GalriVia.Protection { }
namespace GalriVia.Xml { }
