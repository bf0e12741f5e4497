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

    /// <summary>
    /// The junction (T-connector) style picker under the name the properties dialog uses, with
    /// the names it sets: the four directions (_fffd_, le, _f2645_, _f8d1_ = north, south, east,
    /// west; the dialog always sets all four together), _f8d2_ = showInterruption, _f8d3_ =
    /// showBridge, _f8d4_ = showJunction, _f8d0_ = callBack, _f8d8_() = GetSelectedBitmap().
    /// </summary>
    public class _c59_ : JunctionStyleControl
    {
        public bool _fffd_ { get { return north; } set { north = value; } }
        public bool le { get { return south; } set { south = value; } }
        public bool _f2645_ { get { return east; } set { east = value; } }
        public bool _f8d1_ { get { return west; } set { west = value; } }
        public bool _f8d2_ { get { return showInterruption; } set { showInterruption = value; } }
        public bool _f8d3_ { get { return showBridge; } set { showBridge = value; } }
        public bool _f8d4_ { get { return showJunction; } set { showJunction = value; } }
        public CallBackDelegate _f8d0_ { get { return callBack; } set { callBack = value; } }
        public System.Drawing.Bitmap _f8d8_() { return GetSelectedBitmap(); }
    }

    /// <summary>
    /// The OPC link list of a component under the name the component dialog uses: _f661_ =
    /// ComponentID, _f665_() = Apply(), _f675_ = LockParentDialog.
    /// </summary>
    public class _c44_ : OpcLinkListControl
    {
        public long _f661_ { get { return ComponentID; } set { ComponentID = value; } }
        public bool _f665_() { return Apply(); }
        public System.Action<bool> _f675_ { get { return LockParentDialog; } set { LockParentDialog = value; } }
    }
}
