
/*
 * A settings holder for a CSV export with defaults set in the constructor: value references and
 * header names on, a semicolon delimiter, the platform default encoding, and no file name or
 * translator. UseTextQualifier starts false and ReferencesResolver starts null because the
 * constructor leaves them unset.
 */
using System.Text;

namespace ValdeVan.FluidTools.Table.Base
{
    public class CsvExportParams
    {
        public bool ExportValueReferences { get; set; }

        public bool ExportHeaderNames { get; set; }


        public string Delimiter { get; set; }

        /// <summary>
        /// Each field is put in double quotes, with its quotes doubled.
        /// </summary>
        public bool UseTextQualifier { get; set; }

        public Encoding Encoding { get; set; }

        public string FileName { get; set; }

        public Common.IContentTranslator Translator { get; set; }

        public Common.IReferencesResolver ReferencesResolver { get; set; }

        public CsvExportParams()
        {
            this.ExportValueReferences = true;
            this.ExportHeaderNames = true;

            this.Delimiter = ";";
            // Encoding.Default is not fixed: what it gives depends on the runtime and the system
            // it runs on.
            this.Encoding = Encoding.Default;

            this.FileName = null;
            this.Translator = null;
        }
    }
}
