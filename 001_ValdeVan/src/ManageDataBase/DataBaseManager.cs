/*
 * Keeps lists of translation-table and database file paths in step with the persisted options. The
 * constructor keeps only stored entries whose files still exist and copies the last-selected
 * values into shared static fields. Save writes the lists back as new state objects and stores
 * those shared fields as the last selections.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ManageDataBase {
    public class DataBaseManager {
        public string SelectedDataBase;
        public string SelectedTranslationTable;
        public List<string> DataBaseFiles = new List<string>();
        public List<string> TranslationTableFiles = new List<string>();

        private string reservedField1;
        private string reservedField2;
        private string reservedField3;
        private string reservedField4;
        private string reservedField5;

        /// <summary>
        /// A null input list leaves its matching list empty and skips its last-selected copy. An
        /// exception ends the whole try block, so any entries added before it stay.
        /// </summary>
        public DataBaseManager(List<ValdeVan.FluidTools.Config.Base.TranslationTableState> trans_tables, List<ValdeVan.FluidTools.Config.Base.DatabaseState> data_bases) {
            try {
                TranslationTableFiles.Clear();
                if (trans_tables != null) {
                    foreach (ValdeVan.FluidTools.Config.Base.TranslationTableState translation_table_state in trans_tables) {
                        if (File.Exists(translation_table_state.FileName)) TranslationTableFiles.Add(translation_table_state.FileName);
                    }
                    // Runs only when the input list is non-null; otherwise _f1ab2_ keeps its
                    // earlier value.
                    GalriVia.SharedResources._f1ab2_ = GalriVia.Options.FTOptions.LastSelectedTranslationTable.Value;
                }
                DataBaseFiles.Clear();
                if (data_bases != null) {
                    foreach (ValdeVan.FluidTools.Config.Base.DatabaseState database_state in data_bases) {
                        if (File.Exists(database_state.FileName)) DataBaseFiles.Add(database_state.FileName);
                    }
                    GalriVia.SharedResources._f1ab1_ = GalriVia.Options.FTOptions.LastSelectedDataBase.Value;
                }
            } catch {
            }
        }

        /// <summary>
        /// Each half has its own try, so a failure while writing translation tables still lets the
        /// database half run.
        /// </summary>
        public void Save() {
            try {
                List<ValdeVan.FluidTools.Config.Base.TranslationTableState> list = new List<ValdeVan.FluidTools.Config.Base.TranslationTableState>(TranslationTableFiles.Count);
                foreach (string value in TranslationTableFiles) {
                    ValdeVan.FluidTools.Config.Base.TranslationTableState translationState = new ValdeVan.FluidTools.Config.Base.TranslationTableState();
                    translationState.FileName = value;
                    list.Add(translationState);
                }
                GalriVia.Options.FTOptions.TranslationTables.Value = list;
                // If the current translation table is no longer in the saved list, for example
                // after its path was removed from TranslationTableFiles, it is reset to null.
                if (TranslationTableFiles.Contains(GalriVia.Options.FTOptions.TranslationTable.Value) == false) GalriVia.Options.FTOptions.TranslationTable.Value = null;
                GalriVia.Options.FTOptions.LastSelectedTranslationTable.Value = GalriVia.SharedResources._f1ab2_;
            } catch {
            }
            try {
                List<ValdeVan.FluidTools.Config.Base.DatabaseState> list = new List<ValdeVan.FluidTools.Config.Base.DatabaseState>(DataBaseFiles.Count);
                foreach (string value in DataBaseFiles) {
                    ValdeVan.FluidTools.Config.Base.DatabaseState databaseState = new ValdeVan.FluidTools.Config.Base.DatabaseState();
                    databaseState.FileName = value;
                    list.Add(databaseState);
                }
                GalriVia.Options.FTOptions.DataBases.Value = list;
                // Stores _f1ab1_ unchanged. Unlike the current translation table above, it is not
                // checked against DataBaseFiles.
                GalriVia.Options.FTOptions.LastSelectedDataBase.Value = GalriVia.SharedResources._f1ab1_;
            } catch {
            }
        }
    }
}
