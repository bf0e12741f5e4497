using System.Collections.Generic;

namespace GalriVia
{
    // The names under which callers use the members of FTConnector.cs (each forwards to the
    // member of FTConnector.cs it names), and the connector data callers keep that no piece held.
    public partial class FTConnector
    {
        /// <summary>How the connector stands in its symbol's library: kind, owner and links.</summary>
        public FTConnector.ConnectorLabelInfo _f3a98_;

        /// <summary>The text component that shows this connector's designation.</summary>
        public FTComponent _f3a9a_;

        public FTObject.SymbolType ConnectionType
        {
            get { return conType; }
            set { conType = value; }
        }

        public string _f2e1f_
        {
            get { return name; }
            set { name = value; }
        }

        public FTConnector.FittingType _f3a9c_
        {
            get { return fitting_type; }
            set { fitting_type = value; }
        }

        public FTConnector.Pos _f3abc_() { return GetPosition(); }
        public FTConnector.Pos _f3abc_(bool exact_edge, bool consider_macro_parent) { return GetPosition(exact_edge, consider_macro_parent); }
        public FTConnector.Pos _f3abc_(bool exact_edge, bool consider_macro_parent, double delta) { return GetPosition(exact_edge, consider_macro_parent, delta); }
        public List<FTConnector> _f3aab_(List<FTComponent> comps) { return GetAttachedConnectors(comps); }
        public List<FTConnector> _f3aab_(FTCircuit.ComponentList<FTComponent> comps) { return GetAttachedConnectors(comps); }
        public List<FTConnector> _f3aab_(Dictionary<int, List<FTConnector>> con_cols, Dictionary<FTConnector, PointD> origins_list) { return GetAttachedConnectors(con_cols, origins_list); }
        public FTComponent _f3ab0_(FTCircuit.ComponentList<FTComponent> component_list) { return GetAttachedComponent(component_list); }
        public FTComponent _f3ab0_(Dictionary<int, List<FTConnector>> con_cols, Dictionary<FTConnector, PointD> origins_list) { return GetAttachedComponent(con_cols, origins_list); }
        public FTComponent _f3ab0_(FTCircuit.ComponentList<FTComponent> comps, Dictionary<int, List<FTConnector>> con_cols, Dictionary<FTConnector, PointD> origins_list) { return GetAttachedComponent(comps, con_cols, origins_list); }

        /// <summary>
        /// What a symbol's library says about one of its connectors: its kind (_f13f0_), whether
        /// it is virtual and inherited from a sub-symbol (_f3a79_), the IDs of the component that
        /// owns it (_f3a7c_) and of linked objects, and its reference text.
        /// </summary>
        public class ConnectorLabelInfo
        {
            public string _f13f0_;
            public bool _f3a79_;
            public bool _f3a7a_;
            public bool _f3a7b_;
            public long _f3a7c_;
            public long _f3a7d_;
            public bool _f3a7e_;
            public bool _f3a7f_;
            public long _f110e_;
            public bool _f3257_;
            public string _f34fa_;
            public string description;
            public bool editable = true;

            public FTConnector.ConnectorLabelInfo Clone()
            {
                return (FTConnector.ConnectorLabelInfo)MemberwiseClone();
            }
        }

        public partial class ConnectorGraphics
        {
            /// <summary>Rotation of the connector within its symbol, in degrees.</summary>
            public double _f3a8c_;

            public ref PointD _f3a8a_ => ref position;

            public ref PointD _f3a8b_ => ref savedPosition;

            public FTConnector.ConnectorGraphics.State _f3521_
            {
                get { return previousState; }
                set { previousState = value; }
            }

            public bool _f352e_ { get { return HasNoSpecialState; } }
            public bool _f352d_(FTConnector.ConnectorGraphics.SpecialState state) { return HasSpecialState(state); }
            public bool _f352d_(params FTConnector.ConnectorGraphics.SpecialState[] states) { foreach (FTConnector.ConnectorGraphics.SpecialState s in states) if (HasSpecialState(s)) return true; return false; }
            public void _f352f_(FTConnector.ConnectorGraphics.SpecialState state) { SetSpecialState(state); }
            public void _f3530_(FTConnector.ConnectorGraphics.SpecialState state) { ClearSpecialState(state); }
            public void _f3532_() { ResetSpecialStates(); }
        }
    }
}
