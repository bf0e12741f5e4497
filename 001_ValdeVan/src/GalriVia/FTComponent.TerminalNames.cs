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
            }
        }
        public partial class CableInfo
        {

            public partial class CableWireEntry
            {
                public long _f19be_ { get { return Id; } set { Id = value; } }
            }
        }
        public partial class HarnessInfo
        {

            public partial class HarnessCable
            {
                public long _fd4a_ { get { return Id; } set { Id = value; } }
            }
        }
        public partial class SwitchingTableInfo
        {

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
            public System.Collections.Generic.List<ComponentAttribute> attributes { get { return Attributes; } set { Attributes = value; } }
            public System.Collections.Generic.List<ComponentAttribute> attribs { get { return Attributes; } set { Attributes = value; } }
            public string _f1c96_, _f2ed4_;
            /// <summary>The catalogue entry's pneumatic identification (beside domain and build; 1 and 2 pick the text format of an inserted text, as the library window's symbol entries carry it).</summary>
            public int _f13db_ { get; set; }
        }
        public partial class MeasuringChannelInfo
        {
            public static string _f3a26_(MeasuringChannelInfo.MeasuringChannel type) { return GetMeasuringName(type); }
            /// <summary>Set back to 0 whenever the probes change (swapped or a tip deleted); nothing here reads it.</summary>
            public int _f3a31_;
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
            public string _f39ca_ { get { return SuffixText; } set { SuffixText = value; } }
            public bool _f39cb_, _f39cc_;
        }
    }
}
