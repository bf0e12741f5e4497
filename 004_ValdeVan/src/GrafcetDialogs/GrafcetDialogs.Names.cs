using System.Windows.Forms;
using GalriVia;
using CompCtrls;

namespace GrafcetDialogs
{
    // The Grafcet dialogs under the names the main window uses.

    public class _c32_ : DialogActionProps
    {
        public _c32_(FTCircuit ref_circ, FTProject project, long id, Form parent_wnd, bool exp_mode,
                     InvalidateAllViewsDelegate iav, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, project, id, parent_wnd, exp_mode, iav, rop) { }
        public long _f23e_ { get { return ActionId; } }
    }

    public class _c39_ : GrafcetTransitionPropertiesForm
    {
        public _c39_(FTCircuit ref_circ, long id, Form parent_wnd, bool exp_mode, FTProject project,
                     InvalidateAllViewsDelegate iav, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, id, parent_wnd, exp_mode, project, iav, rop) { }
        public long _f23e_ { get { return ComponentId; } }
    }
}
