namespace GalriVia
{
    // The names under which callers use members of the nested parts of FTComponent (terminal,
    // terminal strip, cable, cable bundle, DKI data, measuring, model, attributes, detailed
    // designation) that the files declare under another name, and the fields no file held.
    public partial class FTComponent
    {
        public partial class TerminalInfo
        {
            public TerminalInfo.TerminalConnection _f34fe_ { get { return Source; } set { Source = value; } }
            public TerminalInfo.TerminalConnection _f34ff_ { get { return Destination; } set { Destination = value; } }
            public string _f1080_, _f39ea_, _f39eb_, _f39ed_, _f34ce_, GroupMemberships;
            public TerminalConnection internalConnection { get { return Source; } set { Source = value; } }
            public TerminalConnection externalConnection { get { return Destination; } set { Destination = value; } }
            public string strip { get { return _f1080_; } set { _f1080_ = value; } }
            public bool _f28fd_, _f1285_, _f39ec_;

            public partial class TerminalConnection
            {
                public long _f110e_ { get { return TargetId; } set { TargetId = value; } }
                public string _f34f8_ { get { return TargetName; } set { TargetName = value; } }
                public string _f34f9_ { get { return ComponentName; } set { ComponentName = value; } }
                public string _f34fa_ { get { return ConnectorName; } set { ConnectorName = value; } }
                public long[] _f34fb_ { get { return Ids; } set { Ids = value; } }
            }
        }
        public partial class TerminalStripInfo
        {
            public int _f39f1_(TerminalInfo td) { return FindTerminalIndex(td); }

            public partial class TerminalEntry
            {
                public long _fd4a_ { get { return Id; } set { Id = value; } }
                public long iD { get { return Id; } set { Id = value; } }
                public string _fd58_ { get { return Name; } set { Name = value; } }
                public string _f39ee_ { get { return Label; } set { Label = value; } }
                public bool _f39ef_ { get { return IsFree; } set { IsFree = value; } }
            }
        }
        public partial class CableInfo
        {
            public CableInfo.CableWireEntry _f39f7_ { get { return MainWire; } set { MainWire = value; } }
            public bool _f39f8_ { get { return IsBundled; } set { IsBundled = value; } }
            public int _f39f9_ { get { return Count; } set { Count = value; } }
            public bool _f39fa_ { get { return Visible; } set { Visible = value; } }
            public string _f39fb_ { get { return DefaultText; } set { DefaultText = value; } }

            public partial class CableWireEntry
            {
                public long _f19be_ { get { return Id; } set { Id = value; } }
                public long _f39f4_ { get { return StartId; } set { StartId = value; } }
                public long _f39f5_ { get { return EndId; } set { EndId = value; } }
                public string _f39f6_ { get { return Name; } set { Name = value; } }
            }
        }
        public partial class HarnessInfo
        {
            public int _f24d7_ { get { return Count; } set { Count = value; } }

            public partial class HarnessCable
            {
                public long _fd4a_ { get { return Id; } set { Id = value; } }
                public string _fd58_ { get { return Name; } set { Name = value; } }
            }
        }
        public partial class SwitchingTableInfo
        {
            public SwitchingTableInfo.SwitchingTableEntry[] _f39e8_ { get { return Entries; } set { Entries = value; } }

            public partial class SwitchingTableEntry
            {
                public long _fd4a_ { get { return Id; } set { Id = value; } }
                public string _f39e7_, _f406_;
            }
        }
        public partial class DkiInfo
        {
            public int _f3a02_ { get { return AttributeCount; } }
            public ComponentAttribute _f3a04_(string id_str, string name_str, string value_str, string comment_str) { return SetAttribute(id_str, name_str, value_str, comment_str); }
            public ComponentAttribute _f3a05_(string id_str, string name_str) { return RenameAttribute(id_str, name_str); }
            public bool _f3a06_(string id_str) { return RemoveAttribute(id_str); }
            public ComponentAttribute _f3a07_(string name) { return GetAttributeByName(name); }
            public ComponentAttribute _f3a08_(string id_str) { return GetAttribute(id_str); }
            public ComponentAttribute _f3a0c_(long id) { return GetAttributeById(id); }
            public System.Collections.Generic.List<ComponentAttribute> _f3a03_ { get { return Attributes; } set { Attributes = value; } }
            public System.Collections.Generic.List<ComponentAttribute> attributes { get { return Attributes; } set { Attributes = value; } }
            public System.Collections.Generic.List<ComponentAttribute> attribs { get { return Attributes; } set { Attributes = value; } }
            public string _f1c96_, _f2ed4_;
            /// <summary>The catalogue entry's pneumatic identification (beside domain and build; 1 and 2 pick the text format of an inserted text, as the library window's symbol entries carry it).</summary>
            public int _f13db_ { get; set; }
        }
        public partial class MeasuringChannelInfo
        {
            public static string _f3a26_(MeasuringChannelInfo.MeasuringChannel type) { return GetMeasuringName(type); }
            public long[] _f3a2d_ { get { return ConnectorIDs; } set { ConnectorIDs = value; } }
            public string[] _f3a2e_ { get { return ConnectorNames; } set { ConnectorNames = value; } }
            /// <summary>Set back to 0 whenever the probes change (swapped or a tip deleted); nothing here reads it.</summary>
            public int _f3a31_;
            public bool _f3a32_ { get { return ShowValue; } set { ShowValue = value; } }
            public MeasuringChannelInfo.MeasuringChannel _f3a34_ { get { return MeasuringKind; } set { MeasuringKind = value; } }
            public string _f3a35_ { get { return ErrorText; } set { ErrorText = value; } }
            public bool _f3a36_ { get { return Recording; } set { Recording = value; } }
            public bool _f3a37_ { get { return Selected; } set { Selected = value; } }
            public bool _f3a38_ { get { return AutoScale; } set { AutoScale = value; } }
            public double _f3a3a_ { get { return Resolution; } set { Resolution = value; } }
            public FTUnitTime _f3a3b_ { get { return Format; } set { Format = value; } }
            public bool _f3a33_;
        }
        public partial class ComponentModelInfo
        {
            public FTKB.KBClass.FTParameter GetParameterByName(string name) { return _f1641_(name); }
            public string GetAttributeValue(string name) { return GetStringParameter(name); }
            public FTKB.KBClass.FTParameter SetAttributeValue(string name, bool val) { return SetParameterValue(name, val); }
            public FTKB.KBClass.FTParameter SetAttributeValue(string name, int val) { return SetParameterValue(name, val); }
            public FTKB.KBClass.FTParameter SetAttributeValue(string name, double val) { return SetParameterValue(name, val); }
            public FTKB.KBClass.FTParameter SetAttributeValue(string name, string val) { return SetParameterValue(name, val); }
        }
        public partial class SymbolData
        {
            public string sym_type { get { return _f52a_; } set { _f52a_ = value; } }
            public bool is_cross_reference { get { return _f3964_; } set { _f3964_ = value; } }
        }
        public partial class ComponentAttribute
        {
            public FTComponent component { get { return _f3970_; } set { _f3970_ = value; } }
            public FTComponent layer { get { return _f3970_; } set { _f3970_ = value; } }
        }
        public partial class DetailedDesignation
        {
            public bool _f3257_ { get { return Show; } set { Show = value; } }
            // Prefix and postfix around the designation; "\0" means the text the format gives.
            public string _f39c7_ { get { return PrefixText; } set { PrefixText = value; } }
            public string _f39ca_ { get { return SuffixText; } set { SuffixText = value; } }
            public bool _f39cb_, _f39cc_;
        }
    }
}
