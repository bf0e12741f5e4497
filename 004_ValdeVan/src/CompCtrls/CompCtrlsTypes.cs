using System.Windows.Forms;
using GalriVia;
using static GalriVia.FTComponent.ComponentGraphics;

namespace CompCtrls
{
    public delegate void InvalidateAllViewsDelegate(FTCircuit circ, bool force_refresh);
    public delegate void RemoveObjectPropsFormsDelegate(Form form);
    public delegate void SetCircuitViewCallBackDelegate(FTCircuit circ);
    public delegate FTComponent[] GetCrossReferenceCompsDelegate(FTCircuit circ);
    public delegate void GotoCrossReferenceCompDelegate(FTComponent comp);
    public delegate void ClosePopUpDialogDelegate(Form dialog);
    public delegate void CallBackDelegate(TriConStyle style);

    // The dialogs and controls of this folder under the names the main window uses.

    public class _c1c_ : switch_contact_dialog
    {
        public _c1c_(Form parent_wnd, FTCircuit ref_circ, FTProject project, long id, InvalidateAllViewsDelegate iav,
                     SetCircuitViewCallBackDelegate scvcb, RemoveObjectPropsFormsDelegate rop)
            : base(parent_wnd, ref_circ, project, id, iav, scvcb, rop) { }
        public long _f23e_ { get { return ComponentID; } }
    }

    public class _c1f_ : CrossReferenceForm
    {
        public _c1f_(FTCircuit ref_circ, FTProject project, long id, Form parent_wnd, InvalidateAllViewsDelegate iav,
                     GetCrossReferenceCompsDelegate gecr, GotoCrossReferenceCompDelegate gocr, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, project, id, parent_wnd, iav, gecr, gocr, rop) { }
        public long _f23e_ { get { return idComponent; } }
    }

    public class _c25_ : DimensionPropsDialog
    {
        public _c25_(FTCircuit ref_circ, FTProject project, long id, Form ref_parentDialog, string unit_str,
                     InvalidateAllViewsDelegate iav, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, project, id, ref_parentDialog, unit_str, iav, rop) { }
        public long _f23e_ { get { return diaID; } }
    }

    public class _c27_ : DistanceRuleLabelsDlg
    {
        public _c27_(FTCircuit ref_circ, long id, Form parent_wnd, InvalidateAllViewsDelegate iav, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, id, parent_wnd, iav, rop) { }
        public long _f23e_ { get { return ObjectID; } }
        public bool _f3c0_ { get { return firstActivation; } set { firstActivation = value; } }
    }

    public class _c29_ : Dialog_Connection_Props
    {
        public _c29_(FTCircuit ref_circ, FTProject project, long id, Form parent_wnd, TelriBex._c31a_ lkb, bool scn, bool ff, bool fe,
                     InvalidateAllViewsDelegate iav, LabelCtrl.OpenCompPropsDelegate ocp,
                     LabelCtrl.SetCircuitViewCallBackDelegate scv, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, project, id, parent_wnd, lkb, scn, ff, fe, iav, ocp, scv, rop) { }
        public long _f23e_ { get { return ObjectId; } }
    }

    public class _c5a_ : RealParameterControl
    {
        public bool _f901_ { get { return LabelVisible; } set { LabelVisible = value; } }
        public bool _f902_ { get { return ValueEnabled; } set { ValueEnabled = value; } }
        public bool _f903_ { get { return UnitEnabled; } set { UnitEnabled = value; } }
        public void _f904_(double value) { SetValue(value); }
        public void _f905_(double new_min, double new_max) { SetMinMax(new_min, new_max); }
    }
}
