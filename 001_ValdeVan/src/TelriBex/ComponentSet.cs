/*
 * Loads an XML list of components and their connectors into lookup tables, then checks them
 * against the connection rules held in a Connections object. Parsing runs from intitialize through
 * parse, parseComponent and parseConnector. Each of these consumes its element up to the matching
 * end tag and returns 0 on success, or -1 on a missing attribute or truncated input. Components
 * and connectors share one id table, and connectors are also grouped by type and by designation.
 * The query methods need a loaded set and a parsed Connections instance, and they return null
 * rather than throw when something fails.
 */
using System.Collections;
using System.Collections.Generic;

namespace TelriBex {
    public class ComponentSet {
        /// <summary>
        /// Maps each designation string to a List&lt;Connector&gt;. Connectors with no designation
        /// on themselves or their component are filed under the empty string, which
        /// FindUnpermittedConnectors skips.
        /// </summary>
        private Hashtable connectorsByDesignation = new Hashtable(1000);
        private List<Component> components = new List<Component>(1000);
        /// <summary>
        /// Maps internal ids of both components and connectors to their objects. A later element
        /// with the same id replaces the earlier one in this table.
        /// </summary>
        private Hashtable elementsById = new Hashtable(1000);
        /// <summary>
        /// Maps each connector type to the List&lt;Connector&gt; of loaded connectors of that type,
        /// for GetConnectableConnectors.
        /// </summary>
        private Hashtable connectorsByType = new Hashtable(1000);

        public Hashtable ConnectorsByDesignation {
            get { return this.connectorsByDesignation; }
        }

        public System.Collections.Generic.List<Component> Components {
            get { return this.components; }
        }

        /// <summary>
        /// Returns the stream overload's result, or -1 if the file cannot be opened or anything
        /// throws. On success the stream is closed and the variable set to null, so the finally
        /// block closes it only when an exception skipped that step.
        /// </summary>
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
        /// The collections are never cleared, so loading a second stream adds to what is already
        /// held. The result is 0 only when parse reaches the end of the root element.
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

            // After a successful load, each designation's connector list is sorted once by
            // Connector's default comparison. FindPermittedConnection walks each list in this
            // order.
            if (num == 0) {
                foreach (DictionaryEntry dictionaryEntry in this.connectorsByDesignation)
                    ((System.Collections.Generic.List<Connector>)dictionaryEntry.Value).Sort();
            }

            return num;
        }

        /// <summary>
        /// Decides whether all connectors of one designation can sit in a single permitted
        /// connection. numArray1 counts, per connection index, how many connector slots the group's
        /// types hit, and a connection is a candidate only when that count equals the group size.
        /// For a candidate, each connector is matched in order to a slot of its type, and numArray2
        /// tallies uses per global slot index. Returns 0 when every slot's tally stays within its
        /// MaxNum, otherwise -1.
        /// </summary>
        private static int FindPermittedConnection(Connections kb, System.Collections.Generic.List<Connector> connectors) {
            int length = connectors.Count;
            int[] numArray1 = new int[kb.ConnectionCount];
            int[] numArray2 = new int[kb.ConnectorCount];
            foreach (Connector connector in connectors) {
                // A connection appears in this list once per slot of the type, so a connection
                // with two slots of type A adds 2 for each A connector.
                System.Collections.Generic.List<Connection> connectionList = (System.Collections.Generic.List<Connection>)kb.ConnectionsByConnectorType[(object)connector.Type];
                if (connectionList != null) {
                    foreach (Connection connection in connectionList)
                        ++numArray1[connection.Index];
                }
            }

            foreach (Connector connector in connectors) {
                System.Collections.Generic.List<Connection> connectionList = (System.Collections.Generic.List<Connection>)kb.ConnectionsByConnectorType[(object)connector.Type];
                if (connectionList != null) {
                    foreach (Connection connection in connectionList) {
                        bool flag = false;
                        // Example: connectors of types A and B against a connection with slots A
                        // and B give 1 + 1 = 2, equal to the group size, so that connection is
                        // tried.
                        if (numArray1[connection.Index] == length) {
                            int count = connectors.Count;
                            int length1 = connection.Connectors.Length;
                            int index2 = 0;
                            Connector connector1;
                            for (int index3 = 0; index3 < count; ++index3) {
                                Connector connector2 = connectors[index3];
                                flag = false;
                                // index2 is not reset for the next connector and stays on the
                                // matched slot. So several connectors of one type can fall on the
                                // same slot, and a connector whose type occurs only before index2
                                // ends the match.
                                do {
                                    connector1 = connection.Connectors[index2];
                                    if (connector1.Type == connector2.Type) {
                                        flag = true;
                                        break;
                                    }
                                } while (++index2 < length1);

                                if (!flag)
                                    break;
                                ++numArray2[connector1.Index];
                            }

                            // flag is still true here only if every connector in the group found a
                            // slot, because a miss breaks out of the loop with flag false.
                            if (flag) {
                                flag = true;
                                Connector[] connectors1 = connection.Connectors;
                                for (int index3 = 0; index3 < connectors1.Length; ++index3) {
                                    Connector connector2 = connectors1[index3];
                                    // Example: two A connectors both land on an A slot with
                                    // max-num 1, giving a tally of 2 > 1, so this connection is
                                    // rejected.
                                    if (numArray2[connector2.Index] > connector2.MaxNum) {
                                        flag = false;
                                        break;
                                    }
                                }

                                if (flag) {
                                    int index3 = 0;
                                    // The result is 0, not the connection's index; the caller only
                                    // tests for a negative value.
                                    return index3;
                                }
                            }
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the ids of all connectors in each non-empty designation whose group fits no
        /// permitted connection, in Hashtable enumeration order. Returns null if anything throws.
        /// </summary>
        public long[] FindUnpermittedConnectors(Connections kb) {
            try {
                List<long> longList = new List<long>();
                foreach (DictionaryEntry dictionaryEntry in this.ConnectorsByDesignation) {
                    if (!((string)dictionaryEntry.Key == "")) {
                        System.Collections.Generic.List<Connector> connectors = (System.Collections.Generic.List<Connector>)dictionaryEntry.Value;
                        if (ComponentSet.FindPermittedConnection(kb, connectors) < 0) {
                            foreach (Connector connector in connectors)
                                longList.Add(connector.Id);
                        }
                    }
                }

                return longList.ToArray();
            } catch {
            }

            return (long[])null;
        }

        /// <summary>
        /// Reports ids of non-secondary components that share a non-empty designation. The table
        /// holds the first component seen for a designation, or the boxed int 1 once that
        /// designation has been reported.
        /// </summary>
        public long[] FindDuplicateDesignations(Connections kb) {
            try {
                System.Collections.Generic.List<long> longList = new List<long>();
                Hashtable hashtable1 = new Hashtable(10000);
                foreach (Component component1 in this.Components) {
                    if (!(component1.Designation == "") && !component1.IsSecondary) {
                        object obj1 = hashtable1[(object)component1.Designation];
                        if (obj1 == null) {
                            hashtable1[(object)component1.Designation] = (object)component1;
                        } else if (obj1.GetType() == typeof(Component)) {
                            System.Collections.Generic.List<string> stringList = (System.Collections.Generic.List<string>)kb.ComponentGroups[(object)component1.Type];
                            Component component2 = (Component)obj1;
                            System.Collections.Generic.List<string> typeList2 = (System.Collections.Generic.List<string>)kb.ComponentGroups[(object)component2.Type];
                            // When the pair is accepted, the table keeps the first component, so
                            // any later component with this designation is compared against that
                            // first one only.
                            if (stringList == null || typeList2 == null || (object)stringList != (object)typeList2) {
                                longList.Add(((Component)obj1).Id);
                                longList.Add(component1.Id);
                                hashtable1[(object)component1.Designation] = (object)1;
                            }
                        } else {
                            // Once the marker is set, every further component with this
                            // designation is reported, whatever its group.
                            longList.Add(component1.Id);
                        }
                    }
                }

                return longList.ToArray();
            } catch {
            }

            return (long[])null;
        }

        /// <summary>
        /// Uses the first connection whose Type equals groupType and returns the ids of components
        /// whose type equals any non-blank connector type in it. Returns null when no connection
        /// has that type or something throws.
        /// </summary>
        public long[] GetComponentsOfGroup(string groupType, Connections kb) {
            try {
                Connector[] connectorArray = (Connector[])null;
                foreach (Connection connection in kb.AllConnections) {
                    if (connection.Type == groupType) {
                        connectorArray = connection.Connectors;
                        break;
                    }
                }

                if (connectorArray == null) {
                    return (long[])null;
                }

                // Serves as a set of the chosen connection's connector types.
                Hashtable hashtable = new Hashtable();
                foreach (Connector connector in connectorArray) {
                    if (!string.IsNullOrWhiteSpace(connector.Type)) {
                        hashtable[(object)connector.Type] = (object)true;
                    }
                }

                List<long> longList = new List<long>();
                foreach (Component component in this.Components) {
                    if (!string.IsNullOrWhiteSpace(component.Type) && hashtable[(object)component.Type] != null) {
                        longList.Add(component.Id);
                    }
                }

                return longList.ToArray();
            } catch {
                return (long[])null;
            }
        }

        /// <summary>
        /// Returns ids of loaded connectors that could share a connection with the given connector.
        /// For each connection listing its type, it takes all connectors of each slot's type,
        /// without the given one and without repeats, in first-found order. Returns null if the id
        /// is unknown, belongs to a component, or anything throws, and an empty array if no
        /// connection lists the type.
        /// </summary>
        public long[] GetConnectableConnectors(long connectorId, Connections kb) {
            try {
                System.Collections.Generic.List<long> longList = new List<long>();
                object obj1 = this.elementsById[(object)connectorId];
                // GetType is compared exactly, so only objects created as Connector pass.
                if (obj1 == null || obj1.GetType() != typeof(Connector)) {
                    return (long[])null;
                }

                string type = ((Connector)obj1).Type;
                System.Collections.Generic.List<Connection> connectionList = (System.Collections.Generic.List<Connection>)kb.ConnectionsByConnectorType[(object)type];
                if (connectionList == null) {
                    return longList.ToArray();
                }

                foreach (Connection connection in connectionList) {
                    foreach (Connector connector in connection.Connectors) {
                        // Slots of other types are always used. A slot of the connector's own type
                        // is used only when its MaxNum is not 1.
                        if (!(connector.Type == type) || connector.MaxNum != 1) {
                            System.Collections.Generic.List<Connector> connectorList =
                                (System.Collections.Generic.List<Connector>)this.connectorsByType[(object)connector.Type];
                            if (connectorList != null) {
                                foreach (Connector candidate in connectorList) {
                                    // The Contains check scans the whole result list for each
                                    // candidate.
                                    if (candidate.Id != connectorId && !longList.Contains(candidate.Id)) {
                                        longList.Add(candidate.Id);
                                    }
                                }
                            }
                        }
                    }
                }

                return longList.ToArray();
            } catch {
                return (long[])null;
            }
        }

        /// <summary>
        /// Starts from the reader's depth, which is 0 for a fresh reader. So it returns 0 when the
        /// root element closes, and -1 when the input ends first, including a self-closing root.
        /// Component elements are picked up at any depth, and the first nonzero result from
        /// parseComponent stops the parse.
        /// </summary>
        private int parse(System.Xml.XmlReader reader) {
            int num = 0;
            int depth = reader.Depth;
            while (reader.Read()) {
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement && depth == reader.Depth)
                    return 0;
                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "component") {
                    num = this.parseComponent(reader);
                    if (num != 0)
                        return num;
                }
            }

            return -1;
        }

        /// <summary>
        /// Requires type and internal-ID attributes and returns -1 without either; the component is
        /// listed and registered only when both are present. All attributes are read before the
        /// reader moves into the children.
        /// </summary>
        private int parseComponent(System.Xml.XmlReader reader) {
            int num = 0;
            string attribute1 = reader.GetAttribute("type");
            if (attribute1 == null) {
                return -1;
            }

            Component component = (Component)null;
            string attribute2 = reader.GetAttribute("internal-ID");
            if (attribute2 != null) {
                component = new Component(attribute1, Tools.ParseLong(attribute2));
                this.components.Add(component);
            } else {
                return -1;
            }

            this.elementsById[(object)component.Id] = (object)component;
            string attribute3 = reader.GetAttribute("is-secondary-element");
            // Only the exact lowercase value "true" marks the component secondary.
            if ("true" == attribute3) {
                component.IsSecondary = true;
            }

            string attribute4 = reader.GetAttribute("designation");
            if (attribute4 != null) {
                component.Designation = attribute4;
            }

            // A self-closing component has no end tag, so returning here keeps the depth loop from
            // reading past it into following elements.
            if (reader.IsEmptyElement) {
                return 0;
            }

            int depth = reader.Depth;
            while (reader.Read()) {
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement && depth == reader.Depth)
                    return 0;
                // Connector elements are handled at any depth inside the component; other elements
                // are skipped.
                if (reader.NodeType == System.Xml.XmlNodeType.Element && !(reader.Name != "connector")) {
                    num = this.parseConnector(reader, ref component);
                    if (num != 0)
                        return num;
                }
            }

            return -1;
        }

        /// <summary>
        /// Builds one connector of a component. Its type and designation fall back to the
        /// component's when the connector has no attribute of its own. The designation falls back
        /// further to the empty string, so every connector lands in connectorsByDesignation under a
        /// non-null key. The connector is registered by id, by type and by designation, and linked
        /// to its owner in both directions.
        /// </summary>
        private int parseConnector(System.Xml.XmlReader reader, ref Component comp) {
            string str1 = comp.Designation;
            string type = comp.Type;
            string attribute1 = reader.GetAttribute("type");
            if (attribute1 != null) {
                type = attribute1;
            }

            if (type == null) {
                return -1;
            }

            Connector connector = new Connector(type);
            // A missing internal-ID returns -1 before the connector is stored anywhere.
            string attribute2 = reader.GetAttribute("internal-ID");
            if (attribute2 != null) {
                connector.Id = Tools.ParseLong(attribute2);
            } else {
                return -1;
            }

            this.elementsById[(object)connector.Id] = (object)connector;
            System.Collections.Generic.List<Connector> connectorList1 =
                (System.Collections.Generic.List<Connector>)this.connectorsByType[(object)type];
            if (connectorList1 == null) {
                connectorList1 = new System.Collections.Generic.List<Connector>();
                this.connectorsByType[(object)type] = (object)connectorList1;
            }

            connectorList1.Add(connector);
            string attribute3 = reader.GetAttribute("designation");
            if (attribute3 != null) {
                str1 = attribute3;
            }

            if (str1 == null) {
                str1 = "";
            }

            connector.Designation = str1;
            comp.AddConnector(connector);
            connector.Owner = comp;
            System.Collections.Generic.List<Connector> connectorList2 =
                (System.Collections.Generic.List<Connector>)this.connectorsByDesignation[(object)str1];
            if (connectorList2 == null) {
                connectorList2 = new System.Collections.Generic.List<Connector>();
                this.connectorsByDesignation[(object)str1] = (object)connectorList2;
            }

            connectorList2.Add(connector);
            // Any child content is skipped up to the connector's end tag.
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
