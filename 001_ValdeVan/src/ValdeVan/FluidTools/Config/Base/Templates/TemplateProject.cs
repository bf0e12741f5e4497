/*
 * Represents a project file whose contents are read to list the templates it holds as a tree.
 * FindTemplates checks that the file exists and opens it, decompressing it if it is
 * GZip-compressed. It then walks the XML recursively to build nodes for embedded entries,
 * referenced files and nested circuits sections, and asks the template item service for display
 * names of the referenced files. The project always reads as read-only, while Fixed can be set and
 * is carried into copies. Any failure yields an empty list, and BackgroundWorker cancellation ends
 * the walk early with whatever was collected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Xml;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    public class TemplateProject : TemplateDirectory
    {
        public override bool ReadOnly
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        /// <summary>
        /// Settable and copied, unlike the constant ReadOnly.
        /// </summary>
        public override bool Fixed
        {
            get
            {
                return m_Fixed;
            }
            set
            {
                m_Fixed = value;
            }
        }
        public TemplateProject(string fileName)
            : base(fileName, null)
        {
        }
        protected TemplateProject(TemplateProject copy)
            : base(copy)
        {
            Fixed = copy.Fixed;
        }
        public override ITemplateItem CreateCopy()
        {
            return new TemplateProject(this);
        }
        public override bool IsEqualTo(ITemplateItem other)
        {
            try
            {
                TemplateProject templateProject = other as TemplateProject;
                if (templateProject == null)
                {
                    return false;
                }
                if (this == templateProject)
                {
                    return true;
                }
                return base.IsEqualTo(other);
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Available is cleared first, so an empty Path or any exception leaves it false. Only a
        /// file counts, so a directory at that path does not make it available.
        /// </summary>
        public override void CheckAvailability(string basePath)
        {
            try
            {
                Available = false;
                if (string.IsNullOrEmpty(Path))
                {
                    return;
                }
                if (File.Exists(GetFullPath(basePath)))
                {
                    Available = true;
                }
            }
            catch (Exception)
            {
            }
        }
        public override List<SimpleTreeNode<ITemplateItem>> FindTemplates(string basePath, ITemplateItemService templateItemService, BackgroundWorker bwAsync)
        {
            try
            {
                // The check is repeated only while Available is false. If the file has vanished
                // since a true result, opening it in FindAndAddTemplates fails and an empty list
                // comes back.
                if (!Available)
                {
                    CheckAvailability(basePath);
                }
                if (Available && templateItemService != null)
                {
                    string fullPath = GetFullPath(basePath);
                    List<SimpleTreeNode<ITemplateItem>> list = FindAndAddTemplates(fullPath, templateItemService, bwAsync);
                    // Runs after parsing so that every node, including those nested under circuits
                    // sections, can get its service-provided name.
                    ApplyTemplateFileNames(list, templateItemService);
                    return list;
                }
            }
            catch (Exception)
            {
            }
            return new List<SimpleTreeNode<ITemplateItem>>(0);
        }
        private List<SimpleTreeNode<ITemplateItem>> FindAndAddTemplates(string fileName, ITemplateItemService templateItemService, BackgroundWorker bwAsync)
        {
            List<SimpleTreeNode<ITemplateItem>> result = new List<SimpleTreeNode<ITemplateItem>>();
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    return new List<SimpleTreeNode<ITemplateItem>>(0);
                }
                if (templateItemService == null)
                {
                    return new List<SimpleTreeNode<ITemplateItem>>(0);
                }
                if (!File.Exists(fileName))
                {
                    return new List<SimpleTreeNode<ITemplateItem>>(0);
                }
                FileInfo fileInfo = new FileInfo(fileName);
                // The file's read-only attribute is passed on to every embedded entry created from
                // it.
                bool readOnly = fileInfo.IsReadOnly;
                XmlReaderSettings readerSettings = new XmlReaderSettings
                {
                    IgnoreComments = true,
                    IgnoreProcessingInstructions = true,
                    IgnoreWhitespace = true
                };
                using (FileStream input = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    Stream stream = null;
                    // Both plain and GZip-compressed files are accepted. The GZipStream is created
                    // with leaveOpen, so the outer using still owns and closes the FileStream.
                    if (input.IsGZipCompressed())
                    {
                        stream = new GZipStream(input, CompressionMode.Decompress, true);
                    }
                    else
                    {
                        stream = input;
                    }
                    using (XmlReader reader = XmlReader.Create(stream, readerSettings))
                    {
                        result = FindAndAddTemplates(reader, readOnly, templateItemService, bwAsync);
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
        /// <summary>
        /// Reads forward from the reader's position until the document ends, cancellation is
        /// pending, or a section end tag appears at the depth where the call began. In a recursive
        /// call, that end tag is the end of the section the call was handed.
        /// </summary>
        private List<SimpleTreeNode<ITemplateItem>> FindAndAddTemplates(XmlReader reader, bool readOnly, ITemplateItemService templateItemService, BackgroundWorker bwAsync)
        {
            List<SimpleTreeNode<ITemplateItem>> list = new List<SimpleTreeNode<ITemplateItem>>();
            // Records whether this call has already met its first circuits section.
            bool flag = false;
            string text = string.Empty;
            int depth = reader.Depth;
            while (reader.Read() && (bwAsync == null || !bwAsync.CancellationPending) && (reader.Name != "section" || reader.NodeType != XmlNodeType.EndElement || reader.Depth != depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "section" && string.Equals(reader.GetAttribute("type"), "circuits"))
                    {
                        // The first circuits section seen in a call is not recursed into, so its
                        // contents land directly in this call's list. Each later one is parsed by
                        // a recursive call and becomes a sub-directory node. Nested calls start
                        // with the flag clear, so this rule repeats at every level.
                        if (!flag)
                        {
                            flag = true;
                        }
                        else
                        {
                            string attribute = reader.GetAttribute("name");
                            List<SimpleTreeNode<ITemplateItem>> list2 = FindAndAddTemplates(reader, readOnly, templateItemService, bwAsync);
                            // A section named with ~ObjectsToBePlaced is still parsed so the
                            // reader moves past it, but its results are dropped; sections that
                            // yield nothing add no node.
                            if (!string.IsNullOrEmpty(attribute) && attribute.Contains("~ObjectsToBePlaced"))
                            {
                                list2.Clear();
                            }
                            if (list2.Count > 0)
                            {
                                // The section name becomes the sub-directory's path, and each
                                // child's Parent is linked back to the new node.
                                SimpleTreeNode<ITemplateItem> simpleTreeNode = new SimpleTreeNode<ITemplateItem>(new TemplateSubDirectory(attribute, null)
                                {
                                    Available = true
                                });
                                foreach (SimpleTreeNode<ITemplateItem> item in list2)
                                {
                                    simpleTreeNode.Children.Add(item);
                                    item.Parent = simpleTreeNode;
                                }
                                list.Add(simpleTreeNode);
                            }
                        }
                    }
                    // After a recursive call the reader sits on the section's end tag, which none
                    // of the checks below match. The file name is kept until the next file
                    // element, so every properties section after it yields an entry for that same
                    // name.
                    if (reader.Name == "file")
                    {
                        text = reader.GetAttribute("name");
                    }
                    if (reader.Name == "section" && string.Equals(reader.GetAttribute("type"), "properties"))
                    {
                        string attribute = reader.GetAttribute("name");
                        // The entry is suppressed when either the section name or the current file
                        // name contains ~VirtualObjects. Clearing text also skips later properties
                        // sections until another file element appears.
                        if ((!string.IsNullOrEmpty(attribute) && attribute.Contains("~VirtualObjects")) || (!string.IsNullOrEmpty(text) && text.Contains("~VirtualObjects")))
                        {
                            text = null;
                            attribute = null;
                        }
                        if (!string.IsNullOrEmpty(text))
                        {
                            // Embedded entries are named Path, then a |, then the file name, for
                            // example C:\p\a.prj|part1; the | makes ApplyTemplateFileNames leave
                            // their display names alone.
                            TemplateSubFile item2 = new TemplateSubFile(Path + "|" + text)
                            {
                                DisplayName = attribute,
                                ReadOnly = readOnly,
                                Available = true
                            };
                            list.Add(new SimpleTreeNode<ITemplateItem>(item2));
                        }
                    }
                    // Only file-ref elements go on past this point.
                    if (!(reader.Name == "file-ref"))
                    {
                        continue;
                    }
                    string text2 = reader.GetAttribute("src");
                    // A src starting with exactly one separator is taken relative to the directory
                    // of Path: with Path C:\p\a.prj, \lib\x.xml becomes C:\p\lib\x.xml. A leading
                    // double separator is left as is. System.IO.Path is spelled out because Path
                    // here names the member used above.
                    if (!string.IsNullOrEmpty(text2) && text2.Length > 1 && text2[0] == System.IO.Path.DirectorySeparatorChar && text2[1] != System.IO.Path.DirectorySeparatorChar)
                    {
                        text2 = text2.Insert(0, System.IO.Path.GetDirectoryName(Path));
                    }
                    // Referenced files are marked available without checking that they exist.
                    TemplateSubFile item3 = new TemplateSubFile(text2)
                    {
                        Available = true
                    };
                    list.Add(new SimpleTreeNode<ITemplateItem>(item3));
                }
            }
            return list;
        }
        /// <summary>
        /// Enumerates each top-level node. Every TemplateFile it yields with a plain path, meaning
        /// no | as in embedded entries, takes the service's name when that name is non-empty.
        /// </summary>
        private void ApplyTemplateFileNames(List<SimpleTreeNode<ITemplateItem>> result, ITemplateItemService templateItemService)
        {
            if (result.Count == 0)
            {
                return;
            }
            foreach (SimpleTreeNode<ITemplateItem> item in result)
            {
                foreach (ISimpleTreeNode<ITemplateItem> item2 in item)
                {
                    TemplateFile templateFile = item2.Data as TemplateFile;
                    if (templateFile != null && !string.IsNullOrEmpty(templateFile.FileName) && !templateFile.FileName.Contains("|"))
                    {
                        string templateName = templateItemService.GetTemplateName(templateFile.FileName);
                        if (!string.IsNullOrEmpty(templateName))
                        {
                            templateFile.DisplayName = templateName;
                        }
                    }
                }
            }
        }
    }
}
