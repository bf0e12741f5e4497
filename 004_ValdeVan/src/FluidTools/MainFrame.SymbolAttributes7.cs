using System.Collections.Generic;
using GalriVia;

namespace FluidTools
{
    public partial class MainFrame
    {
        /// <summary>
        /// One product of a list to insert: its symbol, part and article number, identifiers,
        /// count, designations and attributes, and the products clustered with it.
        /// </summary>
        public class _SymbolAttributes7
        {
            public string sym_name;
            public string part_nr;
            public string _ArticleNr;
            public string CompOriginNr;
            public string ident1;
            public string ident2;
            public uint count;
            public string designation;
            public List<string> designations;
            public List<FTComponent.ComponentAttribute> attribs;
            public List<FTComponent.ComponentAttribute> additional_attribs;
            public List<_SymbolAttributes7> ClusterItems;
        }
    }
}
