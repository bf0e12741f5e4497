using System;
using GalriVia;

namespace CompCtrls
{
    /// <summary>
    /// One OPC link row of the OPC link list (AdvancedAttributes) under the names the list uses: the variable
    /// ("designation.parameter") is the Key, the server's URL the Display, the item (node) on the server the Item.
    /// </summary>
    public class OpcLinkPropertyControl : AdvancedAttributes
    {
        public new delegate void RemoveDelegate(OpcLinkPropertyControl ctrl);

        public OpcLinkPropertyControl(FTComponent comp, string param_name, FTKB.KBClass.FTParameter.OpcBinding props)
            : base(comp, param_name, props)
        {
            Remove = ctrl => RemoveControl?.Invoke(this);
        }

        /// <summary>Called when the row's remove button is clicked.</summary>
        public RemoveDelegate RemoveControl { get; set; }

        public string Key { get { return VariableName; } }
        public string Display { get { return Url; } }
        public string Item { get { return NodeName; } }
        public long LinkedComponentID { get { return ComponentId; } }

        /// <summary>Only this component's variables are offered (0: all).</summary>
        public long ComponentID
        {
            get { return ComponentIdForVariableSelection; }
            set { ComponentIdForVariableSelection = value; }
        }

        public Action<bool> LockParentDialog
        {
            get { return LockDialog; }
            set { LockDialog = value; }
        }
    }
}
