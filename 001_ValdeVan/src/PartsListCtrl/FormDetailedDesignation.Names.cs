using GalriVia;

namespace PartsListCtrl
{
    /// <summary>
    /// The detailed designation form under the name the terminal strip and view code use.
    /// </summary>
    public class _c2b6_ : FormDetailedDesignation
    {
        public _c2b6_(FTComponent comp, FTCircuit circuit, FTProject project, TelriBex.LongKeyboard lkb)
            : base(comp, circuit, project, lkb) { }
    }
}
