using System.Windows.Forms;
using System.IO.Compression;
using System.Runtime.Caching;
using System.Net.Http;

namespace GalriVia
{
	//Encapsulates the functionality of a component as part of a schematic.
    public partial class FTComponent
    {
        /// <summary>
        /// A plain record of a count and a symbol name with one extra string.
        /// </summary>
        public class _c1bd_
        {
            public int count;
            public string sym_name;
            public string _f396c_;
        }
    }
}
