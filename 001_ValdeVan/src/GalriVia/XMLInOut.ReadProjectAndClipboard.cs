/*
 * Reads project and clipboard XML into FTProject, FTTreeNode and component collections, and writes
 * components with their connectors back out as XML. XMLReadProject copies the root element's
 * attributes into the project and hands the circuits section to ReadTreeFrame. It then runs fix-up
 * passes over the finished tree: parts-list ids built from names, linked-text names, waiting for
 * background circuit tasks, unique file names, and RemapLinkedIds. The readers share the instance
 * field input, which is opened from a file or built from clipboard text and is closed and set to
 * null when a read ends; the writer uses the field output in the same way.
 * XMLReadClipboardComponents falls back to XMLReadClipboardComponentsBeforeV62 when the current
 * format yields nothing, and ReadDirectoryTree calls XMLReadProject and ReadCircuitFile for each
 * file it finds.
 */
using ValdeVan.FluidTools.FlexList;
using GalriVia;
using GalriVia.Protection;
using GalriVia.Xml;
using FTVectors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using static GalriVia.XMLInOut;
using static GalriVia.XMLInOut.ConnectorTextDisplay;

namespace GalriVia
{
    public partial class XMLInOut
    {
        /// <summary>
        /// Returns null when the file is missing, when OpenInputFile fails, when no circuits
        /// section produced a tree, when the outer block throws, or when cancellation through
        /// _f2b95_ is requested by the end. The progress delegate, loadFlag, docVersion,
        /// docSubVersion and loadContext are not used here; they are passed on to ReadTreeFrame.
        /// Errors inside the reading and fix-up passes are caught one level down, so a partly read
        /// project can still be returned.
        /// </summary>
        public FTProject XMLReadProject(string filename, FTCircuit[] currently_opened_cts,
            Dictionary<string, FTCircuit> sym_lib_graphics,
            ProgressForm.SetProgressBarValueDelegate set_progress_val, bool loadFlag, int docVersion = 2, int docSubVersion = 0,
            ProgressCounter loadContext = null)
        {

            // When a reader is already assigned to input, the method runs even without a file
            // name; otherwise the file must exist on disk.
            if (input is null && (filename is null || !File.Exists(filename)))
            {
                return null;
            }
            // The project is created before anything is read so that the root-attribute and
            // section handlers below can fill it in directly.
            FTProject project = new FTProject(filename);
            try
            {
                if (filename != null && input is null)
                {
                    // A password is requested only when the _f488a_ callback is set and
                    // IsEncryptedFile accepts the file. The value stays in the password field and
                    // is applied to the circuit tree after the tree has been read.
                    if (_f488a_ != null && IsEncryptedFile(filename))
                    {
                        password = _f488a_(this, filename);
                    }
                    // OpenInputFile is expected to assign input, which the scan loop below reads;
                    // if it reports failure the whole read ends with null.
                    if (!OpenInputFile(filename))
                    {
                        return null;
                    }
                }
                try
                {
                    // These tables are filled while circuits are read and consumed by
                    // RemapLinkedIds, so they are cleared first to keep ids from an earlier read
                    // out of this project.
                    comp_id_mapping.Clear();
                    attrib_id_mapping.Clear();
                    link_mapping.Clear();
                    circuit_mapping.Clear();
                    // n counts circuits read so far and m is the expected total used for progress.
                    // m stays 100 unless the circuits section carries TagTotalCount. ReadTreeFrame
                    // receives n and complete by ref, and the final complete decides whether the
                    // unique-name and id-remap passes run.
                    int n = 0;
                    int m = 100;
                    var complete = true;
                    // The first element that IsFluidToolsRootElement accepts is taken as the root. Its attributes
                    // hold the project settings and its children hold the content. An end element
                    // at this level stops the scan.
                    while (input.Read())
                    {
                        if (input.NodeType == XmlNodeType.Element && IsFluidToolsRootElement())
                        {
                            // The creator fields are kept on the instance as well as copied to the
                            // project below, so other readers of this instance can see which
                            // application wrote the file.
                            creator_version = ReadStringAttribute(TagVersion, "");
                            creator_app = ReadStringAttribute(TagCreator, "");
                            project._f4376_ = ReadBoolAttribute(TagZalleviaLib, false);
                            // A delimiter is accepted only when it is exactly one character. For
                            // example, "," sets _f4380_ to ',' and _f4381_ to true, while a
                            // missing attribute, "" or ";;" leave _f4380_ untouched and set
                            // _f4381_ to false.
                            var sep_str = ReadStringAttribute(TagLineTokenDelimiter, null);
                            if (sep_str != null && sep_str.Length == 1)
                            {
                                project._f4380_ = sep_str[0];
                                project._f4381_ = true;
                            }
                            else
                            {
                                project._f4381_ = false;
                            }
                            project._f437c_ = ReadBoolAttribute(TagSimulateSinglePages, false);
                            // Missing numbering attributes fall back to 1, 0 and 1 respectively.
                            project._fed3_ = ReadIntAttribute(TagDigitalPortStartNum, 1);
                            project._fed4_ = ReadIntAttribute(TagEasyPortDigitalStartNum, 0);
                            project._fed5_ = ReadIntAttribute(TagEasyPortAnalogStartNum, 1);
                            // A missing creation date becomes the current UTC time. The date is
                            // compared later against the current time for the 120-day check.
                            project._f2ed6_ = ReadDateTimeAttribute(TagCreationDate, DateTime.UtcNow);
                            // The template version is only examined when symbol-library graphics
                            // are supplied. A parsed value below 1.1, such as "1.0", sets both the
                            // instance and project _f437d_ flags; "1.1" or text that does not
                            // parse leaves them unchanged. This code sets the instance flag but
                            // does not clear it.
                            if (sym_lib_graphics != null)
                            {
                                template_version = ReadStringAttribute(TagTemplateVersion, "");
                                if (double.TryParse(template_version, NumberStyles.Float, _f138_, out var version) && version < 1.1)
                                {
                                    _f437d_ = project._f437d_ = true;
                                }
                            }
                            project.creator_version = creator_version;
                            project.creator_app = creator_app;
                            // The inner loop walks the root's children until the root's own end
                            // element breaks out of it.
                            while (input.Read())
                            {
                                if (input.NodeType == XmlNodeType.Element)
                                {
                                    // An element named TagSection whose type attribute is TagPositionNumbers
                                    // holds the serialized position numbering. It is re-read as a
                                    // standalone XML document. A failure there is dropped, and the
                                    // rest of the project still loads.
                                    if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagPositionNumbers)
                                    {
                                        // The position-number section is captured as text,
                                        // including its own element. It is then re-encoded as
                                        // UTF-8 and given to StaticPosNoSerializer as a separate
                                        // document, so that serializer does not share the main
                                        // reader.
                                        try
                                        {
                                            // ReadOuterXml consumes the whole section and leaves
                                            // the reader after its end tag. The serializer
                                            // therefore sees nothing of the surrounding project.
                                            var value = input.ReadOuterXml();
                                            using (var xmlStream = new MemoryStream(Encoding.UTF8.GetBytes(value)))
                                            {
                                                ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoSerializer serializer = new ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoSerializer();
                                                project.StaticPosNo = serializer.LoadFromXmlStream(xmlStream, FTConst.PosNo);
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagCircuits)
                                    {
                                        // The section's total count is read before the tree so
                                        // that progress computed during ReadTreeFrame uses the
                                        // right denominator.
                                        m = ReadIntAttribute(TagTotalCount, m);
                                        // The project file's directory is passed as the base path
                                        // for the circuits. The tree returned here is what every
                                        // later fix-up pass iterates over.
                                        project.circuit_tree = ReadTreeFrame(null, Path.GetDirectoryName(filename), currently_opened_cts, sym_lib_graphics, set_progress_val, m, ref n, ref complete, loadFlag, docVersion, docSubVersion, loadContext);
                                    }
                                    else if (!IsFluidToolsRootElement())
                                    {
                                        SkipElement();
                                    }
                                }
                                else if (input.NodeType == XmlNodeType.EndElement)
                                {
                                    // This end element belongs to the root, which closes the
                                    // project content.
                                    break;
                                }
                            }
                        }
                        else if (input.NodeType == XmlNodeType.EndElement)
                        {
                            // An end element before any root element is found stops the scan,
                            // which leaves circuit_tree null and makes the result null.
                            break;
                        }
                    }
                    // complete is recorded even when it is false, so callers can tell that the
                    // tree was not fully read.
                    project._f1e63_ = complete;
                    try
                    {
                        // First fix-up pass: for each circuit whose parts-list settings carry
                        // _f2e6e_, _f2e6d_ is rebuilt as the IDs of the circuits whose _f4358_ or
                        // _f4359_ value appears in _f2e6e_. For example, if _f2e6e_ contains the
                        // _f4359_ value of a circuit with ID 7, then 7 is added. Each pair of
                        // circuits is checked, so the work grows with the square of the circuit
                        // count.
                        if (project.circuit_tree != null)
                        {
                            foreach (FTCircuit circ in project.circuit_tree)
                            {
                                if (circ.PartsListSettings._f2e6e_ != null)
                                {
                                    // The list is replaced even when nothing matches, which leaves
                                    // an empty list rather than the previous one.
                                    circ.PartsListSettings._f2e6d_ = new List<long>();
                                    foreach (FTCircuit circ2 in project.circuit_tree)
                                    {
                                        // A failure for one pair of circuits is dropped, so the
                                        // remaining pairs are still checked.
                                        try
                                        {
                                            if (circ.PartsListSettings._f2e6e_.Contains(project.circuit_tree._f4358_(circ2)))
                                            {
                                                circ.PartsListSettings._f2e6d_.Add(circ2.ID);
                                            }
                                            else if (circ.PartsListSettings._f2e6e_.Contains(project.circuit_tree._f4359_(circ2)))
                                            {
                                                circ.PartsListSettings._f2e6d_.Add(circ2.ID);
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Second fix-up pass: a layer-0 linked text that names a user attribute of
                        // its own circuit through a different circuit path under the same tree
                        // root is pointed back at its own circuit.
                        if (project.circuit_tree != null)
                        {
                            foreach (FTCircuit circ in project.circuit_tree)
                            {
                                try
                                {
                                    var circ_name = project.circuit_tree._f4359_(circ);
                                    if (circ.UserAttributes != null && circ.UserAttributes.Count > 0)
                                    {
                                        // Both ids and names of the circuit's user attributes are
                                        // collected, so the link's last segment may match either
                                        // of them.
                                        HashSet<string> user = new HashSet<string>();
                                        foreach (FTComponent.ComponentAttribute attrib in circ.UserAttributes)
                                        {
                                            if (!string.IsNullOrEmpty(attrib.id))
                                            {
                                                user.Add(attrib.id);
                                            }
                                            if (!string.IsNullOrEmpty(attrib.name))
                                            {
                                                user.Add(attrib.name);
                                            }
                                        }
                                        foreach (FTComponent comp in circ.Components)
                                        {
                                            try
                                            {
                                                if (comp.GraphProps.layer == 0 && comp.ClassType == FTObject.ObjectType.Text)
                                                {
                                                    var tb = comp.GraphProps.text_box;
                                                    if (tb != null && tb.IsLinkedText && tb.LinkNames != null && tb.LinkNames.Length == 1 && !string.IsNullOrEmpty(tb.LinkNames[0]))
                                                    {
                                                        // Example: with tree text "Root", circ_name
                                                        // "Root.Sub.New" and user containing "Attr1", the
                                                        // link "Root.Sub.Old.Attr1" gives attr "Attr1" and
                                                        // c2 "Root.Sub.Old". Because c2 differs from
                                                        // circ_name, contains a dot and starts with "Root.",
                                                        // the link becomes "Root.Sub.New.Attr1".
                                                        var last_dot_idx = tb.LinkNames[0].LastIndexOf('.');
                                                        // A value greater than zero excludes links that have
                                                        // no dot and links that start with one.
                                                        if (last_dot_idx > 0)
                                                        {
                                                            var attr = tb.LinkNames[0].Substring(last_dot_idx + 1);
                                                            if (user.Contains(attr))
                                                            {
                                                                var c2 = tb.LinkNames[0].Substring(0, last_dot_idx);
                                                                if (c2 != circ_name)
                                                                {
                                                                    // c2 must itself contain a dot past its first
                                                                    // character, so a link whose prefix has only one
                                                                    // segment is left as it is.
                                                                    int prev_dot_idx = c2.LastIndexOf('.');
                                                                    if (prev_dot_idx > 0)
                                                                    {
                                                                        if (c2.StartsWith(project.circuit_tree.text + "."))
                                                                        {
                                                                            tb.LinkNames[0] = circ_name + "." + attr;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }

                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // A project without a circuit tree is returned as null. The file time and
                    // password steps are not applied to it.
                    if (project.circuit_tree == null)
                    {
                        project = null;
                    }
                    else
                    {
                        // circuit_tasks holds the circuit reads started in the background during
                        // the read. Each task is waited for under _f2b95_, and its result is
                        // attached to the tree node recorded for it in task_nodes. If cancellation
                        // is requested, the wait throws and the remaining steps are skipped by the
                        // catch below.
                        if (circuit_tasks.Count > 0)
                        {
                            Task[] array = circuit_tasks.ToArray();
                            Task.WaitAll(array, _f2b95_);
                            foreach (Task<FTCircuit> t in circuit_tasks)
                            {
                                var node = task_nodes[t];
                                node.AddCircuitToTree(t.Result);
                            }
                        }
                        // Making file names unique and remapping linked ids depend on the whole
                        // tree being present, so both run only when the read was complete.
                        if (complete)
                        {
                            project.MakeCircuitFileNamesUnique();
                        }
                        if (complete)
                        {
                            try
                            {
                                foreach (FTCircuit circ in project.circuit_tree)
                                {
                                    // Circuits with _f2daf_ set keep their link ids as read.
                                    if (!circ._f2daf_)
                                    {
                                        RemapLinkedIds(circ);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        // The file's last write time is stored as a Windows file time, a 64-bit
                        // count of 100-nanosecond intervals since 1601 UTC.
                        DateTime lastWriteTimeUtc = File.GetLastWriteTimeUtc(filename);
                        project._f1e62_ = lastWriteTimeUtc.ToFileTime();
                        // The password is applied to the tree. It is copied to each circuit only
                        // when it equals one of the two SharedResources values compared here.
                        if (password != null && project.circuit_tree != null)
                        {
                            project.circuit_tree.password = password;
                            if (password == SharedResources._f33c0_ || password == SharedResources._f33c1_)
                            {
                                foreach (FTCircuit c in project.circuit_tree)
                                {
                                    c.password = password;
                                }
                            }
                            // When _f2daa_ is set and the project's creation date lies more than
                            // 120 days before DateTime.Now, _f14_ is set on every circuit. For
                            // example, a project created 121 days ago has the flag set, and one
                            // created 119 days ago does not.
                            if (SharedResources._f2daa_)
                            {
                                if (DateTime.Now.Subtract(project._f2ed6_).TotalDays > 120d)
                                {
                                    foreach (FTCircuit c in project.circuit_tree)
                                    {
                                        c._f14_ = true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
                // The reader is closed and cleared so that the next read on this instance starts
                // with a fresh input.
                input.Close();
                input = null;
            }
            catch
            {
                // Failures outside the inner block, such as OpenInputFile throwing or input.Close
                // failing, give null.
                return null;
            }
            // Cancellation is checked last, so a cancelled load returns null even when a project
            // was built.
            if (_f2b95_.IsCancellationRequested)
            {
                return null;
            }
            return project;
        }

        /// <summary>
        /// Rewrites ids stored in one circuit's components so that they refer to the objects
        /// created by this read. Linked texts take their id arrays from link_mapping and have each
        /// entry translated through attrib_id_mapping or comp_id_mapping. Parts lists and table
        /// scopes translate circuit ids through circuit_mapping. Cable and terminal entries with
        /// negative ids are resolved through comp_id_mapping. A failure in one component is dropped
        /// and the next component is processed.
        /// </summary>
        private void RemapLinkedIds(FTCircuit circ)
        {
            try
            {
                foreach (FTComponent comp in circ.Components)
                {
                    try
                    {
                        // Only linked texts that already hold link ids and have an entry in
                        // link_mapping take this branch; every other component goes to the else
                        // branch.
                        if (comp.ClassType == FTObject.ObjectType.Text && comp.GraphProps.text_box != null && comp.GraphProps.text_box.IsLinkedText && comp.GraphProps.text_box.LinkIds != null && comp.GraphProps.text_box.LinkIds.Length != 0
                            && link_mapping.ContainsKey(comp))
                        {
                            // The whole id array is replaced by the mapped one first, and the loop
                            // then translates entries of that new array in place.
                            comp.GraphProps.text_box.LinkIds = link_mapping[comp];
                            // The loop stops at the shorter of the names and ids arrays, so each
                            // id has a link name at the same index to check against.
                            for (int i = 0; i < Math.Min(comp.GraphProps.text_box.LinkNames.Length, comp.GraphProps.text_box.LinkIds.Length); i++)
                            {
                                // Attribute ids are tried before component ids. A mapped id is
                                // used when _f4881_ or _f4882_ is set, or when link name i
                                // contains the attribute's id (or its name when the id is null) or
                                // the component's designation. An id missing from both tables
                                // becomes -1 unless either flag is set. A mapped id whose name
                                // check fails keeps its old value. For example, 42 mapped to an
                                // attribute with id "P1" and ID 1005 gives 1005 for the link
                                // "K1.P1" and stays 42 for "K1.Q".
                                long MapLinkId(long linked_id)
                                {
                                    try
                                    {
                                        if (attrib_id_mapping.TryGetValue(linked_id, out var attrib))
                                        {
                                            var link_short_name = comp.GraphProps.text_box.LinkNames[i];
                                            if (_f4881_ || _f4882_ || (attrib.id is null ? link_short_name.Contains(attrib.name) : link_short_name.Contains(attrib.id)))
                                            {
                                                return attrib.ID;
                                            }
                                        }
                                        else if (comp_id_mapping.TryGetValue(linked_id, out var comp2))
                                        {
                                            if (_f4881_ || _f4882_ || comp.GraphProps.text_box.LinkNames[i].Contains(comp2.designation))
                                            {
                                                return comp2.ID;
                                            }
                                        }
                                        else if (!_f4881_ && !_f4882_)
                                        {
                                            return -1;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    // Reached when a mapped id fails its name check, when either
                                    // flag is set and the id is unknown, or when the lookup
                                    // throws; in each case the old id is kept.
                                    return linked_id;
                                }

                                var id = comp.GraphProps.text_box.LinkIds[i];
                                comp.GraphProps.text_box.LinkIds[i] = MapLinkId(id);
                                try
                                {
                                    // LinkIdLists[i] holds further ids for the same link. Each one
                                    // is translated with the same name at index i, because
                                    // MapLinkId captures i. A null inner array makes the Length
                                    // check throw, and that failure is dropped here.
                                    if (comp.GraphProps.text_box.LinkIdLists != null && comp.GraphProps.text_box.LinkIdLists.Length > i && comp.GraphProps.text_box.LinkIdLists[i].Length != 0)
                                    {
                                        for (int j = 0; j < comp.GraphProps.text_box.LinkIdLists[i].Length; j++)
                                        {
                                            id = comp.GraphProps.text_box.LinkIdLists[i][j];
                                            comp.GraphProps.text_box.LinkIdLists[i][j] = MapLinkId(id);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        else
                        {
                            // Change also circuit list attributes
                            if (comp.ClassType == FTObject.ObjectType._ec8_ && comp.GraphProps.text_box != null && comp.GraphProps.text_box.PartsListSettings != null)
                            {
                                // Circuit ids in a parts list are translated through
                                // circuit_mapping. Entries that are zero, negative or unknown are
                                // dropped.
                                try
                                {
                                    if (comp.GraphProps.text_box.PartsListSettings._f2e6e_ != null && comp.GraphProps.text_box.PartsListSettings._f2e6d_ != null)
                                    {
                                        List<long> id = new List<long>();
                                        foreach (long id2 in comp.GraphProps.text_box.PartsListSettings._f2e6d_)
                                        {
                                            if (id2 > 0 && circuit_mapping.ContainsKey(id2))
                                            {
                                                id.Add(circuit_mapping[id2]);
                                            }
                                        }
                                        // The translated list is kept only if it has as many
                                        // entries as _f2e6e_; otherwise it becomes null. For
                                        // example, with three entries in _f2e6e_, the ids [5, 9,
                                        // -1] and a mapping of 5 to 105 and 9 to 109, only two ids
                                        // survive, so the list becomes null.
                                        if (id.Count == comp.GraphProps.text_box.PartsListSettings._f2e6e_.Count)
                                        {
                                            comp.GraphProps.text_box.PartsListSettings._f2e6d_ = id;
                                        }
                                        else
                                        {
                                            comp.GraphProps.text_box.PartsListSettings._f2e6d_ = null;
                                        }
                                    }
                                }
                                catch
                                {
                                    // A failure while translating also leaves the list null rather
                                    // than partly translated.
                                    comp.GraphProps.text_box.PartsListSettings._f2e6d_ = null;
                                }
                            }
                            else if (comp.ClassType == FTObject.ObjectType.Table && comp.GraphProps.text_box != null)
                            {
                                // Cable, connection and flex lists in a table each have their
                                // circuit scope translated by RemapDisplayFileList.
                                if (comp.GraphProps.text_box.CableList != null)
                                {
                                    RemapDisplayFileList(comp.GraphProps.text_box.CableList.scope);
                                }
                                if (comp.GraphProps.text_box.ConnectionList != null)
                                {
                                    RemapDisplayFileList(comp.GraphProps.text_box.ConnectionList.scope);
                                }
                                if (comp.GraphProps.text_box.FlexList != null)
                                {
                                    RemapDisplayFileList(comp.GraphProps.text_box.FlexList.scope);
                                }
                            }
                            else if (comp.ClassType == FTObject.ObjectType._e16b_ && comp._e16b_ != null && comp._e16b_.cables != null)
                            {
                                foreach (var item in comp._e16b_.cables)
                                {
                                    // A negative _fd4a_ holds the id of a component as read,
                                    // stored negated. It is replaced by the current ID only when
                                    // that component is a Cable. For example, -12 looks up key 12,
                                    // and a Cable with ID 3400 turns the entry into 3400. Positive
                                    // values and non-cable targets are left unchanged.
                                    if (item._fd4a_ < 0 && comp_id_mapping.ContainsKey(-item._fd4a_) && comp_id_mapping[-item._fd4a_].ClassType == FTObject.ObjectType.Cable)
                                    {
                                        item._fd4a_ = comp_id_mapping[-item._fd4a_].ID;
                                    }
                                }

                            }
                            else if (comp.ClassType == FTObject.ObjectType.TerminalStrip && comp.TerminalStrip != null && comp.TerminalStrip.terminals != null)
                            {
                                foreach (var item in comp.TerminalStrip.terminals)
                                {
                                    // Terminals follow the same negated-id rule as cables, but the
                                    // target must be of type _e165_.
                                    if (item._fd4a_ < 0 && comp_id_mapping.ContainsKey(-item._fd4a_) && comp_id_mapping[-item._fd4a_].ClassType == FTObject.ObjectType._e165_)
                                    {
                                        item._fd4a_ = comp_id_mapping[-item._fd4a_].ID;
                                    }
                                }

                            }
                        }
                    }
                    catch
                    {
                    }

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Translates the circuit ids of a list scope through circuit_mapping, with the same rule
        /// as parts lists: zero, negative and unknown ids are dropped, and the list is kept only if
        /// its length matches _f2e6e_; otherwise it becomes null. An empty _f2e6d_ is left as it
        /// is, because the count check would null it.
        /// </summary>
        private void RemapDisplayFileList(FTCircuit.ListScope display_file_list)
        {
            try
            {
                if (display_file_list._f2e6e_ != null && display_file_list._f2e6d_ != null && display_file_list._f2e6d_.Count > 0)
                {
                    var new_list = new List<long>();
                    foreach (var id in display_file_list._f2e6d_)
                    {
                        // The id must be positive and present in circuit_mapping to survive.
                        if (id > 0 && circuit_mapping.ContainsKey(id))  
                        {
                            new_list.Add(circuit_mapping[id]);
                        }
                    }
                    // Example: _f2e6e_ with two entries and _f2e6d_ [3, 8], where both are mapped,
                    // keeps the two new ids; if only 3 is mapped the list becomes null.
                    if (new_list.Count == display_file_list._f2e6e_.Count)
                    {
                        display_file_list._f2e6d_ = new_list;
                    }
                    else
                    {
                        display_file_list._f2e6d_ = null;
                    }
                }
            }
            catch
            {
                display_file_list._f2e6d_ = null;
            }
        }

        /// <summary>
        /// Reads a project without progress reporting, with loadFlag false and the default document
        /// version 2.0.
        /// </summary>
        public FTProject XMLReadProject(string filename, FTCircuit[] currently_opened_cts, Dictionary<string, FTCircuit> sym_lib_graphics)
        {
            return XMLReadProject(filename, currently_opened_cts, sym_lib_graphics, null, false);
        }

        /// <summary>
        /// As the overload above, but without symbol-library graphics, so the template version
        /// check is not run.
        /// </summary>
        public FTProject XMLReadProject(string filename, FTCircuit[] currently_opened_cts)
        {
            return XMLReadProject(filename, currently_opened_cts, null, null, false);
        }

        /// <summary>
        /// Builds one tree node per directory, named after the folder, with the circuits of its
        /// files and one child node per subdirectory. Returns null when the worker or _f2b95_
        /// requests cancellation or the directory does not exist. count is shared by ref across the
        /// recursion so progress spans the whole tree.
        /// </summary>
        public FTTreeNode ReadDirectoryTree(string path, ProgressForm.SetProgressBarValueDelegate set_progress_val, int totalCount, ref int count, BackgroundWorker worker)
        {
            try
            {
                if (worker != null && worker.CancellationPending)
                {
                    return null;
                }
                if (_f2b95_.IsCancellationRequested)
                {
                    return null;
                }
                if (!Directory.Exists(path))
                {
                    return null;
                }
                FTTreeNode ftTreeNode = new FTTreeNode(null);
                // This folder name can be replaced below by the description of a "dirinfo" file in
                // the same directory.
                ftTreeNode.text = Path.GetFileName(path);
                try
                {
                    // File errors are caught apart from the subdirectory pass, so a failure here
                    // still lets subdirectories load. A cancellation in the middle of a folder
                    // returns null for that folder.
                    var files = Directory.GetFiles(path);
                    ftTreeNode.Circuits = new List<FTCircuit>(files.Length);
                    foreach (string text in files)
                    {
                        // The creator fields are reset before each file so that a file without
                        // them does not inherit values from the previous file.
                        creator_app = null;
                        creator_version = null;
                        if (worker != null && worker.CancellationPending)
                        {
                            return null;
                        }
                        // count only advances when a progress delegate is given. Progress is
                        // reported on every tenth file, using the count after it is incremented.
                        // For example, with totalCount 50 the eleventh file gives count 11 and 22
                        // percent. A totalCount below 1 reports 0 instead of dividing by it.
                        if (set_progress_val != null)
                        {
                            var swap_count = count++;
                            if (swap_count % 10 == 0)
                            {
                                var progress = totalCount < 1 ? 0 : (count * 100) / totalCount;
                                set_progress_val(progress);
                            }
                        }
                        FTCircuit[] array = null;
                        // The extension is compared in upper case, so ".ct" and ".CT" both match;
                        // files with other extensions add nothing.
                        switch (Path.GetExtension(text).ToUpperInvariant())
                        {
                            case ".CT":
                                array = new FTCircuit[]
                                {
                            new FTCircuit(text, _f132f_)
                                };
                                break;
                            case ".FDPRJ":
                                {
                                    // The nested project read reuses this instance's input and
                                    // mapping tables, which works here because input is null
                                    // between reads. All circuits of the project join this node.
                                    FTProject ftproject = XMLReadProject(text, null);
                                    if (ftproject != null)
                                    {
                                        array = ftproject.GetAllCircuits();
                                    }
                                    break;
                                }
                            case ".CIRC":
                            case ".XML":
                                {
                                    FTCircuit circuit = ReadCircuitFile(text, null);
                                    if (circuit != null)
                                    {
                                        array = new FTCircuit[]
                                        {
                                    circuit
                                        };
                                    }
                                    break;
                                }
                        }
                        if (array != null)
                        {
                            FTCircuit[] array2 = array;
                            for (int i = 0; i < array2.Length; i++)
                            {
                                FTCircuit circ = array2[i];
                                // A file named "dirinfo", in any letter case and with any of the
                                // handled extensions, is not added as a circuit. Its description
                                // names the node, but only when that description is not empty.
                                if (string.Compare(Path.GetFileNameWithoutExtension(text), "dirinfo", true) == 0)
                                {
                                    if (circ.description != null && circ.description.Length > 0)
                                    {
                                        ftTreeNode.text = circ.description;
                                    }
                                }
                                else
                                {
                                    // Each circuit is rescaled to a basic unit of 1.0 before it is
                                    // added to the node.
                                    circ.ChangeBasicUnit(1.0, false);
                                    ftTreeNode.AddCircuitToTree(circ);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // A child that returns null, because of cancellation or a missing directory, is
                // left out. A cancellation deep in the recursion therefore returns whatever the
                // parent folders had read.
                try
                {
                    var dirs = Directory.GetDirectories(path);
                    ftTreeNode.TreeNodes = new List<FTTreeNode>(dirs.Length);
                    foreach (string path2 in dirs)
                    {
                        FTTreeNode ftTreeNode2 = ReadDirectoryTree(path2, set_progress_val, totalCount, ref count, worker);
                        if (ftTreeNode2 != null)
                        {
                            ftTreeNode.TreeNodes.Add(ftTreeNode2);
                            ftTreeNode2.Parent = ftTreeNode;
                        }
                    }
                }
                catch
                {
                }
                return ftTreeNode;
            }
            catch
            {
            }
            return null;
        }


        /// <summary>
        /// Any exception from the Windows Forms clipboard, such as a call from a thread that is not
        /// STA, is reported as no data.
        /// </summary>
        public bool ClipboardContainsData()
        {
            try
            {
                return System.Windows.Forms.Clipboard.ContainsData(FTClipBoardDataFormat);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Reads components grouped by circuit name from symbol_service_data when given, otherwise
        /// from the clipboard. Each file element becomes one entry keyed by its name without
        /// extension. Returns null when there is no data, when the text is shorter than five
        /// characters, when a circuit fails to read, or when its warnings contain "error". An empty
        /// result falls back to the older single-circuit format, which reads the clipboard even if
        /// service data was supplied.
        /// </summary>
        public Dictionary<string, FTCircuit.ComponentList<FTComponent>> XMLReadClipboardComponents(double new_basic_scale, string symbol_service_data = null)
        {
            if (symbol_service_data is null && !ClipboardContainsData())
            {
                return null;
            }
            Dictionary<string, FTCircuit.ComponentList<FTComponent>> result = new Dictionary<string, FTCircuit.ComponentList<FTComponent>>();
            try
            {
                string data = symbol_service_data ?? (string)System.Windows.Forms.Clipboard.GetData(FTClipBoardDataFormat);
                if (data is null || data.Length < 5)
                {
                    return null;
                }
                // Only text starting with "<?xml", in any letter case, creates a new reader.
                // Otherwise input keeps whatever reader it already holds, and a null one skips
                // straight to the fallback.
                if (data.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase))
                {

                    var stringReader = new StringReader(data);
                    input = XmlReader.Create(stringReader);
                }
                if (input != null)
                {
                    try
                    {
                        while (input.Read())
                        {
                            if (input.NodeType == XmlNodeType.Element && IsFluidToolsRootElement())
                            {
                                while (input.Read())
                                {
                                    if (input.NodeType == XmlNodeType.Element)
                                    {
                                        if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagClipboardData)
                                        {
                                            _f488d_ = true;
                                            // _f488d_ and _f4882_ are instance flags that
                                            // MapLinkId reads later. _f4882_ is true for service
                                            // data or when the section's process id equals
                                            // SharedResources._f33e5_, which makes MapLinkId
                                            // accept mapped ids without checking names.
                                            _f4882_ = symbol_service_data != null || ReadIntAttribute(TagProcessId, 0) == SharedResources._f33e5_;
                                            // The test runs on the raw text, not on the current
                                            // element, so TagSymbolGraphics anywhere in the data
                                            // enables file reading.
                                            if (data.Contains(TagSymbolGraphics))
                                            {
                                                // This loop reads every remaining node to the end of
                                                // the input and handles each node named TagFile, at
                                                // any depth. The outer loops end only after this one
                                                // has used up the reader.
                                                while (input.Read())
                                                {
                                                    if (input.Name == TagFile)
                                                    {
                                                        var ctFileName = ReadStringAttribute(TagName, "");
                                                        // ReadCircuitFile with a null name reads from the
                                                        // current position of input. A failure discards
                                                        // everything read so far, and the finally block
                                                        // still closes the reader.
                                                        var circ = ReadCircuitFile(null, null);
                                                        if (circ is null)
                                                        {
                                                            return null;
                                                        }
                                                        circ.file_name = ctFileName;
                                                        var warnings = circ.GetAttributeValue("warnings");
                                                        // A circuit whose "warnings" attribute mentions
                                                        // "error" in any letter case rejects the whole
                                                        // clipboard read, not just that file.
                                                        if (!string.IsNullOrEmpty(warnings) && warnings.ToLower().Contains("error")) // if error in file scrap it.
                                                            return null;
                                                        circ.ChangeBasicUnit(new_basic_scale, false);
                                                        try
                                                        {
                                                            // Domains are propagated in two directions. Each
                                                            // sub-component in _f3979_ takes its owner's
                                                            // DKI.domain, and a component with a domain writes
                                                            // it into every GroupParent ancestor. Later
                                                            // components overwrite earlier ones, so for a group
                                                            // with children A ("x") then B ("y") the group ends
                                                            // with "y". An exception, such as a null DKI on an
                                                            // owner, stops the propagation for the rest of the
                                                            // circuit.
                                                            foreach (var comp in circ.Components)
                                                            {
                                                                if (comp._f3979_ != null)
                                                                {
                                                                    foreach (var subComp in comp._f3979_)
                                                                    {
                                                                        if (subComp.DKI == null)
                                                                        {
                                                                            subComp.DKI = new FTComponent.DkiInfo();
                                                                        }
                                                                        subComp.DKI.domain = comp.DKI.domain;
                                                                    }
                                                                }
                                                                if (comp.GroupParent != null && comp.DKI != null && !string.IsNullOrEmpty(comp.DKI.domain))
                                                                {
                                                                    var par = comp.GroupParent;
                                                                    while (par != null)
                                                                    {
                                                                        if (par.DKI == null)
                                                                        {
                                                                            par.DKI = new FTComponent.DkiInfo();
                                                                        }
                                                                        par.DKI.domain = comp.DKI.domain;
                                                                        par = par.GroupParent;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        // Two files with the same name without extension
                                                        // make Add throw. The outer catch then keeps the
                                                        // entries added before, and because the result is
                                                        // not empty it is returned.
                                                        result.Add(Path.GetFileNameWithoutExtension(circ.file_name), new FTCircuit.ComponentList<FTComponent>(circ.Components));
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            SkipElement();
                                        }
                                    }
                                    else if (input.NodeType == XmlNodeType.EndElement)
                                    {
                                        break;
                                    }
                                }
                            }
                            else if (input.NodeType == XmlNodeType.EndElement)
                            {
                                break;
                            }
                        }
                    }
                    finally
                    {
                        input.Close();
                        input = null;
                    }
                }
            }
            catch { }
            // An empty result, whether from no matching section or from an early exception, tries
            // the pre-V62 layout instead.
            if (result.Count > 0)
            {
                return result;
            }
            return XMLReadClipboardComponentsBeforeV62(new_basic_scale);
        }

        /// <summary>
        /// Reads the older layout, where the clipboard section holds one circuit directly. That
        /// circuit is stored under the empty key. Unlike the newer reader, this returns an empty
        /// dictionary rather than null when nothing is found or reading fails.
        /// </summary>
        public Dictionary<string, FTCircuit.ComponentList<FTComponent>> XMLReadClipboardComponentsBeforeV62(double new_basic_scale)
        {
            if (!ClipboardContainsData())
            {
                return null;
            }
            Dictionary<string, FTCircuit.ComponentList<FTComponent>> result = new Dictionary<string, FTCircuit.ComponentList<FTComponent>>();
            try
            {
                string data = (string)System.Windows.Forms.Clipboard.GetData(FTClipBoardDataFormat);
                if (data is null || data.Length < 5)
                {
                    return null;
                }
                if (data.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase))
                {
                    var stringReader = new StringReader(data);
                    input = XmlReader.Create(stringReader);
                }
                try
                {
                    while (input.Read())
                    {
                        if (input.NodeType == XmlNodeType.Element && IsFluidToolsRootElement())
                        {
                            while (input.Read())
                            {
                                if (input.NodeType == XmlNodeType.Element)
                                {
                                    if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagClipboardData)
                                    {
                                        _f488d_ = true;
                                        // Here _f4882_ depends only on the process id, since this
                                        // reader has no service-data source.
                                        _f4882_ = ReadIntAttribute(TagProcessId, 0) == SharedResources._f33e5_;
                                        if (data.Contains(TagSymbolGraphics))
                                        {
                                            var circ = ReadCircuitFile(null, null);
                                            if (circ is null)
                                            {
                                                return null;
                                            }
                                            circ.ChangeBasicUnit(new_basic_scale, false);
                                            // The circuit's file name is cleared after its
                                            // components are taken, so the entry carries no file
                                            // identity.
                                            result.Add("", new FTCircuit.ComponentList<FTComponent>(circ.Components));
                                            circ.file_name = "";
                                        }
                                    }
                                    else
                                    {
                                        SkipElement();
                                    }
                                }
                                else if (input.NodeType == XmlNodeType.EndElement)
                                {
                                    break;
                                }
                            }
                        }
                        else if (input.NodeType == XmlNodeType.EndElement)
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    input.Close();
                    input = null;
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Returns the clipboard content as a flat list. The format is chosen by searching the raw
        /// text. With TagSymbolGraphics the list holds the components of one circuit. With
        /// TagSymbolLayer it holds one ComponentGraphics. Otherwise it is read as the old layer
        /// format and holds the layer, its _f37e1_ items and cloned connectors. Returns null when
        /// there is no data, the text is too short, or a circuit fails to read.
        /// </summary>
        public ArrayList XMLReadClipboardObjects()
        {
            if (!ClipboardContainsData())
            {
                return null;
            }
            ArrayList arrayList = new ArrayList();
            try
            {
                string data = (string)System.Windows.Forms.Clipboard.GetData(FTClipBoardDataFormat);
                if (data is null || data.Length < 5)
                {
                    return null;
                }
                if (data.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase))
                {
                    var stringReader = new StringReader(data);
                    input = XmlReader.Create(stringReader);
                }
                try
                {
                    while (input.Read())
                    {
                        if (input.NodeType == XmlNodeType.Element && IsFluidToolsRootElement())
                        {
                            while (input.Read())
                            {
                                if (input.NodeType == XmlNodeType.Element)
                                {
                                    if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagClipboardData)
                                    {
                                        FTCircuit ftCircuit;
                                        if (data.Contains(TagSymbolGraphics))
                                        {
                                            ftCircuit = ReadCircuitFile(null, null);
                                            if (ftCircuit is null)
                                            {
                                                return null;
                                            }
                                            arrayList.AddRange(ftCircuit.Components);
                                            ftCircuit.file_name = "";
                                            return arrayList;
                                        }
                                        else if (data.Contains(TagSymbolLayer))
                                        {
                                            var list = new List<ConnectorTextDisplay>();
                                            var attributes = new Dictionary<string, string>();
                                            var values = new Dictionary<string, string>();
                                            // The connector list and the two dictionaries filled
                                            // by ReadComponentGraphics are dropped; only the
                                            // graphics object is returned.
                                            var comp = ReadComponentGraphics(list, attributes, values);
                                            arrayList.Add(comp);
                                            return arrayList;
                                        }
                                        else
                                        {
                                            // old pre v62  clipboard format.
                                            FTComponent.ComponentGraphics comp = new FTComponent.ComponentGraphics();
                                            // A temporary layer with the placeholder name "tmp$$$"
                                            // receives the content. It is returned itself only if
                                            // ReadLayerContent gave it another name.
                                            FTComponent.ComponentGraphics.LayerInfo graphics = comp._f3646_("tmp$$$");
                                            List<ConnectorTextDisplay> gtok = new List<ConnectorTextDisplay>();
                                            ReadLayerContent(comp, graphics, gtok, null, null);

                                            ArrayList list = new ArrayList();
                                            if (graphics.LayerConnectors != null)
                                            {
                                                FTConnector[] connectors = graphics.LayerConnectors;
                                                // Each connector is cloned. The first _f37e1_ item
                                                // whose _f400_ equals the original connector's ID is
                                                // repointed to the clone's ID, so that item refers
                                                // to the object actually returned. Only one item is
                                                // repointed for each connector.
                                                for (int i = 0; i < connectors.Length; i++)
                                                {
                                                    FTConnector c = connectors[i];
                                                    FTConnector c2 = c.Clone(true);
                                                    if (graphics.get_prim_count > 0)
                                                    {
                                                        for (int j = 0; j < graphics._f37e1_.Length; j++)
                                                        {
                                                            if (graphics._f37e1_[j]._f400_ == c.ID)
                                                            {
                                                                graphics._f37e1_[j]._f400_ = c2.ID;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    list.Add(c2);
                                                }
                                            }
                                            // The order in the returned list is the renamed layer,
                                            // then the _f37e1_ items, then the cloned connectors.
                                            if (graphics.name != "tmp$$$")
                                            {
                                                arrayList.Add(graphics);
                                            }
                                            if (graphics._f37e1_ != null)
                                            {
                                                arrayList.AddRange(graphics._f37e1_);
                                            }
                                            // This branch does not return, so the scan goes on and
                                            // further clipboard sections can append more objects.
                                            arrayList.AddRange(list);
                                        }
                                    }
                                    else
                                    {
                                        SkipElement();
                                    }
                                }
                                else if (input.NodeType == XmlNodeType.EndElement)
                                {
                                    break;
                                }
                            }
                        }
                        else if (input.NodeType == XmlNodeType.EndElement)
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    input.Close();
                    input = null;
                }
            }
            catch { }
            return arrayList;
        }

        /// <summary>
        /// bytes is a byte count, not a count of doubles. Three doubles need 24; a count beyond the
        /// array's byte length makes Buffer.BlockCopy throw ArgumentException.
        /// </summary>
        private byte[] DoublesToBytes(double[] array, int bytes)
        {
            byte[] result = new byte[bytes];
            Buffer.BlockCopy(array, 0, result, 0, bytes);
            return result;
        }

        /// <summary>
        /// Unlike DoublesToBytes, this works in doubles, so buffer must hold at least (offset +
        /// count) * 8 bytes or Buffer.BlockCopy throws.
        /// </summary>
        private double[] BytesToDoubles(byte[] buffer, int count, int offset)
        {
            double[] result = new double[count];
            // offset and count are in doubles. Example: offset 2 with count 3 copies bytes 16 to
            // 39. Each value is then passed through TidyReadDouble.
            Buffer.BlockCopy(buffer, offset * 8, result, 0, count * 8);
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = TidyReadDouble(result[i]);
            }
            return result;
        }

        /// <summary>
        /// Writes one element per component, with one child per connector. Entries are filled with
        /// type, designation and flags. A component that throws has its open elements closed where it
        /// stopped. The returned stream is positioned at its end, so callers must rewind it before
        /// reading.
        /// </summary>
        public MemoryStream XMLWriteComponentConnectors(FTComponent[] all_label_comps, BackgroundWorker worker)
        {
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Indent = true;
            MemoryStream memoryStream = new MemoryStream();
            // The shared output field is replaced by a writer over a new stream. Its settings
            // leave CloseOutput at false, so closing the writer later leaves memoryStream open for
            // the caller.
            output = XmlWriter.Create(memoryStream, xmlWriterSettings);
            output.WriteStartDocument();
            OpenElement(TagFluidtools);
            List<FTConnector> list = new List<FTConnector>();
            foreach (FTComponent comp in all_label_comps)
            {
                if (worker != null && worker.CancellationPending)
                {
                    // A cancellation returns null before the document is finished, and output
                    // stays assigned to the unfinished writer.
                    return null;
                }
                // open_elements counts the elements opened for this component, at most two: the
                // component itself and one connector. The catch uses it to close them.
                int open_elements = 0;
                try
                {
                    // Missing symbol data is replaced by an empty instance, so the check below
                    // passes and every component is written.
                    FTComponent.SymbolData comp_src = comp._f3a3c_;
                    if (comp_src is null)
                    {
                        comp_src = new FTComponent.SymbolData();
                    }
                    if (comp_src != null)
                    {
                        OpenElement(TagComponent);
                        open_elements++;
                        WriteLongAttribute(TagInternalID, comp.ID);
                        // The type is "solenoid-coil" when _f3963_ is set, otherwise _f52a_, and
                        // "_unknown" when _f52a_ is empty.
                        if (comp_src._f3963_)
                        {
                            WriteStringAttribute(TagType, "solenoid-coil");
                        }
                        else if (!string.IsNullOrEmpty(comp_src._f52a_))
                        {
                            WriteStringAttribute(TagType, comp_src._f52a_);
                        }
                        else
                        {
                            WriteStringAttribute(TagType, "_unknown");
                        }
                        if (!string.IsNullOrEmpty(comp.designation))
                        {
                            WriteStringAttribute(TagDesignation, AdjustLabelCase(comp.designation));
                        }
                        else
                        {
                            WriteStringAttribute(TagDesignation, "");
                        }
                        // The secondary-element attribute is written only when it is true; readers
                        // treat its absence as false.
                        if (comp._f3965_)
                        {
                            WriteBoolAttribute(TagIsSecondaryElement, comp._f3965_);
                        }
                        // The same list instance is passed to GetAllConnectors for every
                        // component.
                        foreach (FTConnector conn in comp.GetAllConnectors(list))
                        {
                            if (conn._f3a98_ != null)
                            {
                                // Connectors with _f3a7b_ set are left out. Those with _f3a79_ set
                                // are written with their id only, unless their type is
                                // "rotational-drive", which still receives type and designation.
                                if (!conn._f3a98_._f3a7b_)
                                {
                                    OpenElement(TagConnector);
                                    open_elements++;
                                    WriteLongAttribute(TagInternalID, conn.ID);
                                    if (!conn._f3a98_._f3a79_ || conn._f3a98_._f13f0_ == "rotational-drive")
                                    {
                                        if (!string.IsNullOrEmpty(conn._f3a98_._f13f0_))
                                        {
                                            WriteStringAttribute(TagType, conn._f3a98_._f13f0_);
                                        }
                                        if (!string.IsNullOrEmpty(conn.designation))
                                        {
                                            var des = AdjustLabelCase(conn.designation);
                                            // When the owner's _f34d7_._f39ce_ is set, the
                                            // connector designation is prefixed with the component
                                            // designation. For example, component "K1" and
                                            // connector "A1" give "K1A1", each passed through
                                            // AdjustLabelCase first.
                                            if (conn.component != null && conn.component._f34d7_._f39ce_ && !string.IsNullOrEmpty(conn.component.designation))
                                            {
                                                des = AdjustLabelCase(conn.component.designation) + des;
                                            }
                                            WriteStringAttribute(TagDesignation, des);
                                        }
                                        else
                                        {
                                            WriteStringAttribute(TagDesignation, "");
                                        }
                                    }
                                    output.WriteEndElement();
                                    open_elements--;
                                }
                            }
                        }
                        output.WriteEndElement();
                        open_elements--;
                    }
                }
                catch
                {
                    // Example: a failure after a connector element is opened leaves two elements
                    // open, and two WriteEndElement calls close them. The document stays well
                    // formed and the next component is written.
                    while (open_elements > 0)
                    {
                        output.WriteEndElement();
                        open_elements--;
                    }
                }
            }
            // This closes the TagFluidtools element opened at the start. WriteEndDocument then
            // closes anything else still open.
            output.WriteEndElement();
            output.WriteEndDocument();
            output.Flush();
            output.Close();
            return memoryStream;
        }

    }
}
