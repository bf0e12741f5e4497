using System.Windows.Forms;
using GalriVia;

namespace CompCtrls
{
    // Dialog_Connection_Props under the name the main window uses (one file each, so that each builds as soon as its dialog does).
    public class _c29_ : Dialog_Connection_Props
    {
        public _c29_(FTCircuit ref_circ, FTProject project, long id, Form parent_wnd, TelriBex.ConnectionRules lkb, bool scn, bool ff, bool fe,
                     InvalidateAllViewsDelegate iav, LabelCtrl.OpenCompPropsDelegate ocp,
                     LabelCtrl.SetCircuitViewCallBackDelegate scv, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, project, id, parent_wnd, lkb, scn, ff, fe, iav, ocp, scv, rop) { }
        public long _f23e_ { get { return ObjectId; } }
    }
}
