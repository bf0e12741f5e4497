/*
 * Holds a translation table file name and supports copying a state and comparing two states by
 * that name.
 */
using System;

namespace ValdeVan.FluidTools.Config.Base
{

    public class TranslationTableState
    {

        public string FileName { get; set; }

        public TranslationTableState() { }

        protected TranslationTableState(TranslationTableState copy) { FileName = copy.FileName; }

        public TranslationTableState CreateCopy() { return new TranslationTableState(this); }

        public bool IsEqualTo(TranslationTableState other)
        {
            try
            {
                if (other == null) return false;
                if (other == this) return true;
                // Names must match exactly under ordinal comparison; two null names count as
                // equal, and a null argument is unequal.
                if (!string.Equals(FileName, other.FileName, StringComparison.Ordinal)) return false;
                return true;
            }
            catch (Exception) { }
            return false;
        }

    }

}
