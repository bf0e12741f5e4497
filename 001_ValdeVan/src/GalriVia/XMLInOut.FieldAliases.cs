using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace GalriVia
{
    // The state of a reader/writer that the XMLInOut pieces share under their obfuscated names and
    // that no piece declares.
    public partial class XMLInOut
    {
        /// <summary>The highest format number (root element "fluidtools" + n) this program writes and reads.</summary>
        public static int max_file_version = 15;

        /// <summary>Knowledge base the components are read against (never null after construction).</summary>
        public FTKB _f132f_;
        /// <summary>Creator application and its version, as read from or written to the root element.</summary>
        public string creator_app;
        public string creator_version;
        /// <summary>The "version" attribute of the root element of the file being read.</summary>
        private string template_version;
        public CancellationToken _f2b95_ { get { return cancel; } set { cancel = value; } }
        public ShowValidationMessagesDelegate _f488b_ { get { return ShowValidationMessages; } set { ShowValidationMessages = value; } }
        public string[] ValidationMessages { get { return sts_output_validation_mesgs; } }

        /// <summary>Per-character hash table for the resource buckets (filled once in the constructor).</summary>
        private static int[] _f487c_ = new int[256];
        /// <summary>Set by ReadFileBytes when the file read was stored with best compression.</summary>
        private bool file_best_compression;

        // Reader and writer switches set by the callers: take over stored ids (_f4881_), map
        // old ids to new ones (_f4882_), clipboard/symbol mode (_f4884_), and the writer's
        // selective-output flags.
        public bool _f4880_;
        public bool _f4881_;
        public bool _f4882_;
        public bool _f4884_;
        public bool _f4885_;
        public bool _f4886_;
        public bool _f4887_;
        public bool _f4888_;
        public bool drawing_frame_only;
        private bool _f488d_;
        private bool round_read_values;
        /// <summary>Set while reading a file of an old version that needs links and text displays collected.</summary>
        public bool _f437d_;

        private static NumberFormatInfo _f138_ { get { return nfi; } }


        /// <summary>A symbol settings document: one row (standard flag, save flag, XML value) per setting.</summary>
        public class XMLSymbolDocument
        {
            public enum SettingType { }

            public class SettingRow
            {
                public bool standard;
                public bool save;
                public string value;
            }

            public Dictionary<SettingType, SettingRow> Settings = new Dictionary<SettingType, SettingRow>();
        }

        // The members the catalogue reader/writer (XMLInOut.LanguagesAndPartDb.cs) and the parts lists use under their
        // obfuscated names; where the readable declaration (XMLInOut.ThumbnailsAndTypes.cs) holds the same datum, the
        // name reaches it.
        public partial class DkiDbStruct
        {
            public List<CustomPartNumberEntry> _f1733_ { get { return entries; } set { entries = value; } }
            public List<string[]> _f1f2e_ { get { return rows; } set { rows = value; } }
            public System.Drawing.Color _f2e82_ { get { return detail_color; } set { detail_color = value; } }
            public double _f49b3_ { get { return value4; } set { value4 = value; } }

            /// <summary>designation, description, packing unit, unit ("STK" = pieces), stroke text.</summary>
            public string _f1f2a_;
            public string _f1f2b_;
            public double _f1f2c_ = 1.0;
            public string _f1f2d_;
            public string _f1918_;
            /// <summary>is-pcs (counted in pieces) and is-sym-kit.</summary>
            public bool _f1f26_ = true;
            public bool _f49c7_;
            public string _f49bc_;
            /// <summary>Quantity per use, search rank, default sub-part ids.</summary>
            public uint _f49c8_ = 1;
            public int _f49ca_;
            public List<int> _f49cb_;
            public string _f49cc_;
            public string _f3a00_;
            /// <summary>The entry is inserted with the catalogue's own symbol (the insert paths set it), and the number of
            /// entries a text stands for (1 for a single entry); nothing here reads them.</summary>
            public bool _f13ec_;
            public int _f1916_;
            // The code in compact form (see Code), and the article number with its upper-case and
            // stripped forms (see article_no).
            private string _f49c2_;
            private string _f49c3_;
            private string _f49c5_;
        }
    }
}
