using System.Windows.Forms;
using GalriVia;

namespace CompCtrls
{
    // switch_contact_dialog under the name the main window uses (one file each, so that each builds as soon as its dialog does).
    public class _c1c_ : switch_contact_dialog
    {
        public _c1c_(Form parent_wnd, FTCircuit ref_circ, FTProject project, long id, InvalidateAllViewsDelegate iav,
                     SetCircuitViewCallBackDelegate scvcb, RemoveObjectPropsFormsDelegate rop)
            : base(parent_wnd, ref_circ, project, id, iav, scvcb, rop) { }
        public long _f23e_ { get { return ComponentID; } }
    }
}
