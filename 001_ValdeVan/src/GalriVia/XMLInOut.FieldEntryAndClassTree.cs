using System.Collections;
using System.Collections.Generic;

namespace GalriVia
{
    // What the exporter of the old component database (XMLInOut.XMLComponentAndDkiDb.cs, XMLComponent.WriteXml)
    // writes with: the fields of an old component entry, and the element and attribute names of
    // the knowledge base it writes, which are the names the knowledge-base reader
    // (XMLInOut.CompressionAndClassDb.cs LoadClasses) reads.
    public partial class XMLInOut
    {
        private static string XMLpath { get { return TagClass; } }
        private static string attr_name { get { return TagIdent; } }
        private static string attr_text { get { return TagAlias; } }
        private static string attr_Model { get { return TagMoName; } }
        private static string attr_slot { get { return TagName; } }
        private static string attr_type { get { return TagType; } }
        private static string attr_default { get { return TagValue; } }
        private static string attr_default_state { get { return TagStart; } }
        private static string attr_min { get { return TagMin; } }
        private static string attr_max { get { return TagMax; } }
        private static string attr_index { get { return TagOutputType; } }
        private const string attr_domain = "fs4-domain";
        private static string att_input { get { return TagParameter; } }
        private static string att_visual { get { return TagConst; } }
        private static string att_simvar { get { return TagState; } }
        private static string att_input_slot { get { return TagConnector; } }

        /// <summary>
        /// One field of an entry of the old component database: its name, type and value(s), the
        /// alternative values, and the key/value facets attached to it.
        /// </summary>
        private class FieldEntry
        {
            public enum FieldType { INT, FLOAT, BOOLEAN, STRING, SYMBOL }

            public class IntString
            {
                public string name;
                public FieldType type;
                public ArrayList val = new ArrayList();
                public int int_val;
                public double float_val;
                public bool bool_val;
            }

            public string name;
            public FieldType type;
            public ArrayList val = new ArrayList();
            public int int_val;
            public double float_val;
            public bool bool_val;
            public List<IntString> alt_values = new List<IntString>();
            public Dictionary<string, string> facets = new Dictionary<string, string>();

            public string GetKeyValue(string key)
            {
                string value;
                return key != null && facets.TryGetValue(key, out value) ? value : null;
            }

            public bool HasFacet(string key) { return key != null && facets.ContainsKey(key); }

            /// <summary>A field is exported when it holds a value or carries facets.</summary>
            public bool isRelevant() { return val.Count > 0 || facets.Count > 0 || type != FieldType.STRING; }
        }

        /// <summary>The old component database that OutputXMLInDB converts: components with attributes, slots and inherited constraints.</summary>
        public class ComponentDB
        {
            public enum SlotType { eUnknown, eReal, eInteger, eString, eBoolean }

            public List<Component> Components = new List<Component>();

            public class Component
            {
                public string name;
                public Dictionary<string, string> Attributes = new Dictionary<string, string>();
                public List<Component> InheritedConstraints;
                public List<SlotDef> Slot = new List<SlotDef>();

                public string GetAttribute(string key)
                {
                    string value;
                    return key != null && Attributes.TryGetValue(key, out value) ? value : null;
                }

                public class SlotDef
                {
                    public string name;
                    public SlotType type;
                    public ArrayList values = new ArrayList();
                    public List<Facet> facets = new List<Facet>();

                    public class Facet
                    {
                        public string name;
                        public string value;
                    }
                }
            }
        }

        /// <summary>
        /// A node of the class tree OutputXMLInDB builds from the dotted MoNames of the old
        /// database before writing it as knowledge-base classes.
        /// </summary>
        private class ClassConstraints
        {
            public string name;
            public string constraints;
            public string name_slot_value;
            public ClassConstraints parent;
            public List<ClassConstraints> classes = new List<ClassConstraints>();
            public List<ComponentDB.Component.SlotDef> slots = new List<ComponentDB.Component.SlotDef>();

            public ClassConstraints FindClass(string class_name)
            {
                return classes.Find(c => c.name == class_name);
            }

            /// <summary>Leaves of one parent with the same constraints and slots become one leaf carrying all their names.</summary>
            public void ReplaceEquivalentClasses()
            {
                for (int i = 0; i < classes.Count; i++)
                {
                    for (int j = classes.Count - 1; j > i; j--)
                    {
                        if (classes[i].Equivalent(classes[j]))
                        {
                            classes[i].name_slot_value += " " + classes[j].name_slot_value;
                            classes.RemoveAt(j);
                        }
                    }
                    classes[i].ReplaceEquivalentClasses();
                }
            }

            private bool Equivalent(ClassConstraints other)
            {
                if (classes.Count > 0 || other.classes.Count > 0 || constraints != other.constraints || name != other.name || slots.Count != other.slots.Count)
                    return false;
                for (int i = 0; i < slots.Count; i++)
                {
                    if (slots[i].name != other.slots[i].name || slots[i].type != other.slots[i].type)
                        return false;
                }
                return true;
            }

            /// <summary>A node without slots and with a single child gives its place to that child.</summary>
            public void PullMeaninglessNodesUp()
            {
                for (int i = 0; i < classes.Count; i++)
                {
                    ClassConstraints child = classes[i];
                    while (child.slots.Count == 0 && child.classes.Count == 1)
                    {
                        ClassConstraints grandchild = child.classes[0];
                        grandchild.parent = this;
                        classes[i] = grandchild;
                        child = grandchild;
                    }
                    child.PullMeaninglessNodesUp();
                }
            }

            /// <summary>Writes the tree as knowledge-base class elements with their parameters, as LoadClasses reads them.</summary>
            public void Serialize(System.Xml.XmlWriter output)
            {
                bool is_root = parent == null;
                if (!is_root)
                {
                    output.WriteStartElement(TagClass);
                    output.WriteAttributeString(TagIdent, name);
                    if (!string.IsNullOrEmpty(name_slot_value))
                        output.WriteAttributeString(TagAlias, name_slot_value);
                    foreach (ComponentDB.Component.SlotDef slot in slots)
                    {
                        string type = slot.type == ComponentDB.SlotType.eReal ? "Real" : slot.type == ComponentDB.SlotType.eInteger ? "Integer" : slot.type == ComponentDB.SlotType.eBoolean ? "Boolean" : "String";
                        output.WriteStartElement(TagParameter);
                        output.WriteAttributeString(TagIdent, slot.name);
                        output.WriteAttributeString(TagType, type);
                        if (slot.values.Count > 0 && slot.values[0] != null)
                            output.WriteAttributeString(TagValue, string.Format(nfi, "{0}", slot.values[0]));
                        output.WriteEndElement();
                    }
                }
                foreach (ClassConstraints child in classes)
                    child.Serialize(output);
                if (!is_root)
                    output.WriteEndElement();
            }
        }
    }
}
