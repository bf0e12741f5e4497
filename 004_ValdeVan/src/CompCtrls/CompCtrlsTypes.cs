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
}
