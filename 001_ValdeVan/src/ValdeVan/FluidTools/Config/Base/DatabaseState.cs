/*
 * Holds a database file name and lets callers copy a state or compare two states by that name
 * alone.
 */
using System;

namespace ValdeVan.FluidTools.Config.Base
{

    public class DatabaseState
    {

        public string FileName { get; set; }

        public DatabaseState() { }

        protected DatabaseState(DatabaseState copy) { FileName = copy.FileName; }

        public DatabaseState CreateCopy() { return new DatabaseState(this); }

        public bool IsEqualTo(DatabaseState other)
        {
            try
            {
                if (other == null) return false;
                if (other == this) return true;
                // Ordinal comparison: two null names are equal, and names that differ only in
                // letter case are not.
                if (!string.Equals(FileName, other.FileName, StringComparison.Ordinal)) return false;
                return true;
            }
            catch (Exception) { }
            return false;
        }

    }

}
