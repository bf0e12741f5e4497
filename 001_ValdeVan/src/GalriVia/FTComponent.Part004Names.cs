namespace GalriVia
{
    // Names under which part 004 uses members of FTComponent, its graphics and FTConnector that
    // the files declare under another name (matched by type, declaration order and use).
    public partial class FTComponent
    {
        public FTCircuit.ComponentList<FTComponent> _f351d_(bool remove_relation = false) { return GetRelatedComponents(remove_relation); }
        public bool _f3517_() { return RemoveConfigDataAttributes(); }
        public System.Collections.Generic.List<FTComponent> _f3a69_() { return CollectLinkedComponents(); }
        public ComponentAttribute _f34eb_(string name_str) { return GetAttributeOrDefault(name_str); }
        public ComponentAttribute[] attributes { get { return _aAllAttributes; } }
        public ComponentAttribute[] Attributes { get { return _aAllAttributes; } }
        public ComponentAttribute[] ComponentAttributes { get { return _aAllAttributes; } }

        public partial class ComponentGraphics
        {
            public ComponentGraphics.DrawState _f3521_ { get { return state_before_move; } set { state_before_move = value; } }
            public void _f3655_() { ResetRects(); }
            public bool _f3626_ { get { return padding_enabled; } set { padding_enabled = value; } }
            public void _f3531_(ComponentGraphics.SpecialState state) { ClearToBeUpdated(state); }
            public void _f3531_(int antimask) { ClearToBeUpdated(antimask); }
            public bool _f352e_ { get { return NothingToBeUpdated; } }
            public long _f352a_ { get { return mIndex; } set { mIndex = value; } }
        }

        public partial class MeasuringChannelInfo
        {
            public static bool _f3a28_(MeasuringChannelInfo.MeasuringChannel type) { return IsFluidMeasuring(type); }
            public static bool _f3a29_(MeasuringChannelInfo.MeasuringChannel type) { return IsElectricMeasuring(type); }
            public static bool _f3a2a_(MeasuringChannelInfo.MeasuringChannel type) { return IsPotentialMeasuring(type); }
            public static bool _f3a2b_(MeasuringChannelInfo.MeasuringChannel type, long con1ID, long con2ID, long con3ID) { return LacksConnectors(type, con1ID, con2ID, con3ID); }
            public FTObject.SymbolType SymbolType { get { return Domain; } }
        }

        public partial class DetailedDesignation
        {
            public static DetailedDesignation _f39db_(string new_value, FTProject prj, FTCircuit circ, DetailedDesignation ori_dsg, bool set_to_default) { return Parse(new_value, prj, circ, ori_dsg, set_to_default); }
        }
    }

    public partial class FTConnector
    {
        public bool _f3a80_(FTCircuit.ComponentList<FTComponent> comps) { return IsConnectionWithoutSysoptThere(comps); }
        public bool _f3a80_(System.Collections.Generic.Dictionary<FTConnector, FTComponent> connectors, System.Collections.Generic.Dictionary<FTConnector, PointD> origins_list) { return IsConnectionWithoutSysoptThere(connectors, origins_list); }
    }
}
