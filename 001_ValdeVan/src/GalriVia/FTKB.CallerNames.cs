using System.Collections.Generic;

namespace GalriVia
{
    // The names the readers, writers and drawing code use for members of the knowledge base.
    public partial class FTKB
    {
        public Dictionary<string, FTComponent> _f22ea_ { get { return Components; } set { Components = value; } }
        public KBClass _f3e2e_(string mo_name) { return GetClass(mo_name); }
        public KBClass _f3e2e_(FTComponent comp) { return GetClass(comp); }

        // The knowledge-base reader (XMLInOut.CompressionAndClassDb.cs) adds classes and the grafcet existence
        // conditions under these names.
        public KBClass AddClass(string ident, KBClass father, int version, bool create) { return GetClass(ident, father, version, create); }
        public List<KBHint> Conditions { get { return Hints; } }

        /// <summary>
        /// Description of an element's fields as a project file lists them
        /// (ProjectFile.ProjectData.SubSheet.Connector.Attributes); only the connector field is
        /// used, and only by the comparison FTCompare.ConnectorEqual.
        /// </summary>
        public static class ElementDescription
        {
            public class ConnectorField
            {
                /// <summary>Name of the field, the key it is listed under.</summary>
                public string name;
                /// <summary>The connector type the field stands for.</summary>
                public string connector_type;

                public string GetConnectorType() { return connector_type; }
            }
        }

        public partial class KBClass
        {
            public List<KBClass> classes { get { return Children ?? new List<KBClass>(); } }
            /// <summary>
            /// The class's ident and its help topic, as the start registers help aliases
            /// (004 MainFrame.LicenseSearchAndRecovery.cs RegisterHelpAnchorAliases: the ident becomes an alias of the
            /// help anchor the class names, if that anchor is known). The help topic is the
            /// class's "help-id" attribute, which the knowledge-base reader keeps in
            /// help_resource_id (XMLInOut.CompressionAndClassDb.cs).
            /// </summary>
            public string _f1fc3_ { get { return ident; } }
            public string _f3d2b_ { get { return help_resource_id; } }

            /// <summary>
            /// The parameter units under the names 004's virtual meter dialog uses
            /// (VirtualMeterDialog.cs: the measuring interval, stored in seconds): _c1f7_ is the
            /// family of ParameterUnit and _c1f9_ its time unit, Quantity02Unit, the unit that reads
            /// unit texts with FTConvert.GetFTUnitTime as the dialog itself does beside it.
            /// </summary>
            public static class _c1f7_
            {
                public class _c1f9_ : ParameterUnit.Quantity02Unit
                {
                    public _c1f9_(string unit_str) : base(unit_str) { }
                }
            }

            // Class properties the knowledge-base reader (XMLInOut.CompressionAndClassDb.cs) sets.
            public string Label;
            public bool exclude_from_release_version;
            public string _use_random_control;
            public string _help_id;
            public string Opened;
            public bool one_per_file;
            public bool is_fixed;
            public int file_version;
            public string help_resource_id;

            /// <summary>Extras and variables of a class are its slots; GetSlotString(name, n) reads the n-th extra back.</summary>
            public void AddExtra(string slot_name, string value) { AddSlotString(slot_name, value); }
            public void SetStringVar(string slot_name, string value) { SetSlotString(slot_name, value); }
            public void SetIntVar(string slot_name, int value) { SetSlotInt(slot_name, value); }
            public void SetBoolVar(string slot_name, bool value) { SetSlotBool(slot_name, value); }
            public string _f25de_(string slot_name) { return GetSlotString(slot_name); }
            public string _f25de_(string slot_name, int n) { return GetSlotString(slot_name, n); }

            // A parameter element of the knowledge base: ident, label ("name"), unit, model unit ("mo-unit"), value, range, start value.
            public FTParameterReal AddSlot(string name, string label, string unit_str, string mo_unit_str, double value, double min, double max) { return Labeled(AddParameter(name, null, unit_str, mo_unit_str, value, min, max), label); }
            public FTParameterReal AddSlot(string name, string label, string unit_str, string mo_unit_str, double value, double min, double max, double start_value) { return Labeled(AddParameter(name, null, unit_str, mo_unit_str, value, min, max, start_value), label); }
            public FTParameterInt AddSlot(string name, string label, int value, int min, int max) { return Labeled(AddParameter(name, null, value, min, max), label); }
            public FTParameterInt AddSlot(string name, string label, int value, int min, int max, int start_value) { return Labeled(AddParameter(name, null, value, min, max, start_value), label); }
            public FTParameterString AddSlot(string name, string label, string value) { return Labeled(AddParameter(name, null, value), label); }
            public FTParameterString AddSlot(string name, string label, string value, string start_value) { return Labeled(AddParameter(name, null, value, start_value), label); }
            public FTParameterBool AddSlot(string name, string label, bool value) { return Labeled(AddParameter(name, null, value), label); }
            public FTParameterBool AddSlot(string name, string label, bool value, bool start_value) { return Labeled(AddParameter(name, null, value, start_value), label); }

            private static T Labeled<T>(T parameter, string label) where T : FTParameter
            {
                if (parameter != null && !string.IsNullOrEmpty(label))
                    parameter.label = label;
                return parameter;
            }

            // Per-parameter settings of the knowledge base under the reader's names.
            public bool AddDomainList(string param_name, Dictionary<string, int> domain_values) { SetValueMapping(param_name, domain_values); return true; }
            public bool AddEveryDomainAccess(string param_name, string tag_str, bool sim_var, bool is_link) { return SetParameterKind(param_name, tag_str, sim_var, is_link); }
            public bool AddValidityIndex(string param_name, int index) { return SetParameterIndex(param_name, index); }
            public bool AddPeriodicity(string param_name, double latency) { return SetParameterLatency(param_name, latency); }
            public bool AddOffsetIdentifier(string param_name, double factor) { return SetParameterFactor(param_name, factor); }
            public bool AddUseRandomControl(string param_name) { return MarkParameter(param_name); }

            public abstract partial class FTParameter
            {
                public ParameterKind _f3da1_ { get { return Kind; } set { Kind = value; } }
                /// <summary>The alias the dialogs show for the parameter: its label.</summary>
                public string alias { get { return label; } set { label = value; } }
                public string GetParamName() { return name; }
                /// <summary>The game-controller settings of the parameter.</summary>
                public ControllerBinding _f3dab_ { get { return controller; } set { controller = value; } }
                /// <summary>Caption and alias of the parameter.</summary>
                public string _f66e_ { get { return label; } set { label = value; } }

                public int min_tag_level { get { return order; } set { order = value; } }
                // Further texts and controller settings of the knowledge base.
                public string info;
                public string hint;
                public bool customizable;
                public string controller_sync_download;
                public string controller_offline_default;

                public string _f3e15_(int decimals) { return GetValueString(decimals); }
                public string _f3e15_() { return GetValueString(); }
                public double _f5a1c_(string unit_str) { return GetMinValue(unit_str); }
                public double _f5a1d_(string unit_str) { return GetMaxValue(unit_str); }

                public partial class ControllerBinding
                {
                    /// <summary>The label the controller shows for the parameter.</summary>
                    public string _f3dba_ { get { return Label; } set { Label = value; } }
                }

                public partial class OpcBinding
                {
                }
            }

            public partial class FTParameterReal
            {
                public string _f3e14_(int decimals) { return GetAlternateValueString(decimals); }
                /// <summary>Sets the alternate (recommended) value, in the parameter's unit.</summary>
                public void _f3e12_(double val) { SetAlternateValue(val); }
                public double getMin(string unit_str) { return GetMinValue(unit_str); }
                public double getMax(string unit_str) { return GetMaxValue(unit_str); }
                /// <summary>Puts the value back to the start value of the parameter.</summary>
                public void resetValue() { SetValue(real_start_val); }
            }

            public partial class FTParameterInt
            {
                public int IntValue { get { return int_val; } set { int_val = value; } }
                public double getMin(string unit_str) { return GetMinValue(unit_str); }
                public double getMax(string unit_str) { return GetMaxValue(unit_str); }
                /// <summary>Puts the value back to the start value of the parameter.</summary>
                public void resetValue() { SetValue(int_start_val); }
                public void Reset() { resetValue(); }
            }

            public partial class FTParameterString
            {
            }

            public partial class FTParameterBool
            {
            }
        }
    }
}
