using System.Collections.Generic;

namespace ManageDataBase {
    /// <summary>
    /// The database manager under the name the database dialogs and the main window use.
    /// </summary>
    public class DataBaseOptions : DataBaseManager {
        public DataBaseOptions(List<ValdeVan.FluidTools.Config.Base.TranslationTableState> trans_tables, List<ValdeVan.FluidTools.Config.Base.DatabaseState> data_bases)
            : base(trans_tables, data_bases) {
        }

        public List<string> _f1ab0_ => TranslationTableFiles;
        public List<string> _f1aaf_ => DataBaseFiles;
        public List<string> FileNames => DataBaseFiles;

        public void _f4d59_() {
            Save();
        }
    }
}
