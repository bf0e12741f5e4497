using System.Windows.Forms;
using GalriVia;

namespace CompCtrls
{
    // DimensionPropsDialog under the name the main window uses (one file each, so that each builds as soon as its dialog does).
    public class _c25_ : DimensionPropsDialog
    {
        public _c25_(FTCircuit ref_circ, FTProject project, long id, Form ref_parentDialog, string unit_str,
                     InvalidateAllViewsDelegate iav, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, project, id, ref_parentDialog, unit_str, iav, rop) { }
        public long _f23e_ { get { return diaID; } }
    }
}
