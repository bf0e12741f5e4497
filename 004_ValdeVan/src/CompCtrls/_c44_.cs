using System.Windows.Forms;
using GalriVia;
using static GalriVia.FTComponent.ComponentGraphics;

namespace CompCtrls
{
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
