using System.Windows.Forms;
using GalriVia;

namespace CompCtrls
{
    // DistanceRuleLabelsDlg under the name the main window uses (one file each, so that each builds as soon as its dialog does).
    public class _c27_ : DistanceRuleLabelsDlg
    {
        public _c27_(FTCircuit ref_circ, long id, Form parent_wnd, InvalidateAllViewsDelegate iav, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, id, parent_wnd, iav, rop) { }
        public long _f23e_ { get { return ObjectID; } }
        public bool _f3c0_ { get { return firstActivation; } set { firstActivation = value; } }
    }
}
