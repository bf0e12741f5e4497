/*
 * Parses the permitted-links section of an XML rules file into connection templates and groups of
 * component types. Each template is a list of connector slots with type, max-num, source flag and
 * instance attribute. Connections are indexed by their position and by every connector type they
 * contain. Each slot gets a global index from a running counter, and that counter sizes the tally
 * array ComponentSet uses. Parsing descends from parse to parsePermittedLinks, then to
 * parseConnection with parseConnector, or to parseComponentConnection with parseComponentType;
 * each returns 0 or -1 and consumes its element to the end tag.
 */
using System.Collections;
using System.Collections.Generic;

namespace TelriBex {
    public class Connections {
        /// <summary>
        /// Maps each connector type to a List&lt;Connection&gt;. A connection is added once per
        /// slot of that type, so it can appear more than once in one list.
        /// </summary>
        private Hashtable connectionsByConnectorType = new Hashtable(1000);
        /// <summary>
        /// Maps each component type to the List&lt;string&gt; of its component-connection group.
        /// Types in one group share one list instance, which ComponentSet compares by reference.
        /// </summary>
        public Hashtable ComponentGroups = new Hashtable(1000);
        /// <summary>
        /// Running total of parsed connector slots across all connections. Each slot's Index is the
        /// value before the increment, so indices run from 0 to ConnectorCount - 1.
        /// </summary>
        private int connectorCount;
        /// <summary>
        /// A connection's Index equals its position here, since it is created with the current
        /// count just before being added.
        /// </summary>
        private List<Connection> connections = new List<Connection>();

        public Hashtable ConnectionsByConnectorType {
            get { return this.connectionsByConnectorType; }
        }

        public List<Connection> AllConnections {
            get { return this.connections; }
        }

        public int ConnectionCount {
            get { return this.connections.Count; }
        }

        public int ConnectorCount {
            get { return this.connectorCount; }
        }

        public int intitialize(string filename) {
            int num = 0;
            System.IO.FileStream fileStream = (System.IO.FileStream)null;
            try {
                fileStream = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                num = this.intitialize((System.IO.Stream)fileStream);
                fileStream.Close();
                fileStream = (System.IO.FileStream)null;
            } catch {
                num = -1;
            } finally {
                fileStream?.Close();
            }

            return num;
        }

        /// <summary>
        /// Nothing is cleared between calls, so a second load appends connections and keeps
        /// counting slot indices from where the first stopped.
        /// </summary>
        public int intitialize(System.IO.Stream stream) {
            int num = 0;
            System.Xml.XmlReader reader = (System.Xml.XmlReader)null;
            try {
                reader = System.Xml.XmlReader.Create(stream);
                num = this.parse(reader);
            } catch {
                num = -1;
            } finally {
                reader?.Close();
            }

            return num;
        }

        /// <summary>
        /// Returns the distinct other types that can pair with connectorType under the source rule.
        /// If any slot of this type is a source, it returns the non-source types in its
        /// connections, otherwise the source types. Example: for slots A (source), B and C
        /// (source), A yields B, and B yields A and C. Returns null for an unknown type; an
        /// exception returns whatever was collected so far.
        /// </summary>
        public string[] GetLinkableConnectorTypes(string connectorType) {
            List<string> stringList = new List<string>();
            try {
                List<Connection> connectionList = (List<Connection>)this.connectionsByConnectorType[(object)connectorType];
                if (connectionList == null) {
                    return (string[])null;
                }

                bool flag = false;
                foreach (Connection connection in connectionList) {
                    for (int index = 0; index < connection.ConnectorCount; ++index) {
                        Connector connector = connection.Connectors[index];
                        if (connectorType == connector.Type && connector.IsSource) {
                            flag = true;
                        }
                    }
                }

                foreach (Connection connection in connectionList) {
                    for (int index = 0; index < connection.ConnectorCount; ++index) {
                        Connector connector = connection.Connectors[index];
                        if (connector.Type != connectorType &&
                            (flag && !connector.IsSource || !flag && connector.IsSource) &&
                            !stringList.Contains(connector.Type)) {
                            stringList.Add(connector.Type);
                        }
                    }
                }
            } catch {
            }

            return stringList.ToArray();
        }

        private int parse(System.Xml.XmlReader reader) {
            int num = 0;
            // MoveToContent skips comments, whitespace and other non-content nodes. Sections of
            // any other type are stepped into with Read, so a permitted-links section nested
            // inside one is still found. Reaching the end of input returns 0, even when no such
            // section exists.
            while (!reader.EOF) {
                if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.Name == "section") {
                    if (reader.GetAttribute("type") == "permitted-links") {
                        num = this.parsePermittedLinks(reader);
                        if (num != 0) {
                            return num;
                        }
                    } else {
                        reader.Read();
                    }
                } else {
                    reader.Read();
                }
            }

            return 0;
        }

        private int parsePermittedLinks(System.Xml.XmlReader reader) {
            int num = 0;
            if (reader.IsEmptyElement) {
                // A self-closing section must be read past here, or the loop in parse would meet
                // the same element again and never advance.
                reader.Read();
                return 0;
            }

            // Returns -1 if the input ends before the section's end tag. Connection and
            // component-connection elements are handled at any depth inside the section.
            int depth = reader.Depth;
            while (reader.Read()) {
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement && depth == reader.Depth)
                    return 0;
                if (reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (reader.Name == "connection") {
                        num = this.parseConnection(reader);
                        if (num != 0)
                            return num;
                    } else if (reader.Name == "component-connection") {
                        num = this.parseComponentConnection(reader);
                        if (num != 0)
                            return num;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Each component-connection element starts a new group list that its component children
        /// fill; a self-closing one defines no group.
        /// </summary>
        private int parseComponentConnection(System.Xml.XmlReader reader) {
            if (reader.IsEmptyElement) {
                return 0;
            }

            int depth = reader.Depth;
            List<string> group = new List<string>();
            while (reader.Read()) {
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement && depth == reader.Depth)
                    return 0;
                if (reader.NodeType == System.Xml.XmlNodeType.Element && !(reader.Name != "component")) {
                    int num = this.parseComponentType(reader, group);
                    if (num != 0)
                        return num;
                }
            }

            return -1;
        }

        private int parseComponentType(System.Xml.XmlReader reader, List<string> group) {
            string attribute = reader.GetAttribute("type");
            if (attribute == null || attribute == "") {
                return -1;
            }

            // A type listed twice in one group is kept once. A type listed in a later group is
            // remapped to that group's list while still staying in the earlier list.
            if (!group.Contains(attribute)) {
                group.Add(attribute);
                this.ComponentGroups[(object)attribute] = (object)group;
            }

            if (reader.IsEmptyElement) {
                return 0;
            }

            int depth = reader.Depth;
            while (reader.Read()) {
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement && depth == reader.Depth)
                    return 0;
            }

            return -1;
        }

        private int parseConnection(System.Xml.XmlReader reader) {
            int num1 = 0;
            int num2 = reader.Depth;
            // The connection is added before its connectors are read. SetConnectors receives the
            // collected slots only when the element closes or is self-closing.
            Connection connection = new Connection(this.connections.Count);
            this.connections.Add(connection);
            List<Connector> connectors = new List<Connector>();
            string attribute = reader.GetAttribute("type");
            // A blank type leaves Type unset; otherwise it is trimmed, and GetComponentsOfGroup
            // matches against this trimmed value.
            if (!string.IsNullOrWhiteSpace(attribute)) {
                connection.Type = attribute.Trim();
            }

            if (reader.IsEmptyElement) {
                connection.SetConnectors(connectors);
                return 0;
            }

            while (reader.Read()) {
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement && num2 == reader.Depth) {
                    connection.SetConnectors(connectors);
                    return 0;
                }

                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "connector") {
                    num1 = this.parseConnector(reader, ref connection, ref connectors);
                    if (num1 != 0)
                        return num1;
                }
            }

            return -1;
        }

        private int parseConnector(System.Xml.XmlReader reader, ref Connection connection, ref List<Connector> connectors) {
            string str = reader.GetAttribute("type");
            if (str == null) {
                return -1;
            }

            string type = str;
            Connections kb = this;
            // Post-increment: the first slot gets index 0 and connectorCount becomes 1.
            int num1 = this.connectorCount;
            int num2;
            kb.connectorCount = num2 = num1 + 1;
            int index = num1;
            Connector connector = new Connector(type, index);
            string attribute1 = reader.GetAttribute("max-num");
            if (attribute1 != null) {
                connector.MaxNum = Tools.ParseInt(attribute1);
            }

            string attribute2 = reader.GetAttribute("set-instance-attribute");
            if (attribute2 != null) {
                connector.InstanceAttribute = attribute2;
            }

            string attribute3 = reader.GetAttribute("source");
            // The source flag is compared after lowercasing, so "True" also counts.
            if (attribute3 != null && attribute3.ToLower() == "true") {
                connector.IsSource = true;
            }

            connectors.Add(connector);
            // Keyed by the raw type attribute, without trimming.
            List<Connection> connectionList = (List<Connection>)this.connectionsByConnectorType[(object)str];
            if (connectionList == null) {
                connectionList = new List<Connection>();
                this.connectionsByConnectorType[(object)str] = (object)connectionList;
            }

            connectionList.Add(connection);
            if (reader.IsEmptyElement) {
                return 0;
            }

            int depth = reader.Depth;
            while (reader.Read()) {
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement && depth == reader.Depth)
                    return 0;
            }

            return -1;
        }
    }
}
