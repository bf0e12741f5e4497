// Namespaces the table files import; the types they held are now in FTTable and FTools.
namespace FTBase { }
namespace FTDC { }
namespace FTExtendedTable { }
