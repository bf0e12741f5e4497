using GalriVia;

namespace PartsListCtrl
{
    /// <summary>
    /// The detailed designation form under the name the terminal strip and view code use.
    /// </summary>
    public class DetailedDesignationForm : FormDetailedDesignation
    {
        public DetailedDesignationForm(FTComponent comp, FTCircuit circuit, FTProject project, TelriBex.LongKeyboard lkb)
            : base(comp, circuit, project, lkb) { }
    }
}
