using System.Windows.Forms;
using GalriVia;

namespace CompCtrls
{
    // CrossReferenceForm under the name the main window uses (one file each, so that each builds as soon as its dialog does).
    public class _c1f_ : CrossReferenceForm
    {
        public _c1f_(FTCircuit ref_circ, FTProject project, long id, Form parent_wnd, InvalidateAllViewsDelegate iav,
                     GetCrossReferenceCompsDelegate gecr, GotoCrossReferenceCompDelegate gocr, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, project, id, parent_wnd, iav, gecr, gocr, rop) { }
        public long _f23e_ { get { return idComponent; } }
    }
}
