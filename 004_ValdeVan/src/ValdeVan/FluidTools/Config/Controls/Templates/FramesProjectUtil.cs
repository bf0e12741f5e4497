/*
 * Adds a frames project to a template tree, or updates the one already there, and then reloads
 * that project's directory. The project is looked up by exact display name among nodes whose data
 * is a TemplateProject. If no match exists, a new node is placed right after the user template
 * directory among that directory's siblings; when that directory cannot be placed, the node is
 * appended to the tree root. The directory is reloaded through the given BackgroundWorker only
 * when a node was inserted or its path changed. Every method swallows exceptions, so a failure
 * ends quietly with whatever changes were already made.
 */
namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;

    using ValdeVan.Common;
    using ValdeVan.FluidTools.Config.Base.Templates;

    public abstract class FramesProjectUtil
    {
        /// <summary>
        /// Returns without effect when the tree is null or the project file fails the path and
        /// existence checks below; nothing is reported to the caller either way.
        /// </summary>
        public static void AddVersion5FramesProjectTo(TemplateTree templateTree, string projectFile, string displayNameOfFramesProject, BackgroundWorker worker)
        {
            try {
                if (templateTree == null) {
                    return;
                }

                if (string.IsNullOrEmpty(projectFile)) {
                    return;
                }

                if (projectFile.IndexOfAny(Path.GetInvalidPathChars()) > 0) {
                    return;
                }

                if (!File.Exists(projectFile)) {
                    return;
                }

                // The project is built before the lookup even when a node already exists, because
                // its Path is what the existing node is compared against; Fixed and Expanded only
                // matter when this object is the one inserted.
                TemplateProject templateProject = new TemplateProject(projectFile) {
                    DisplayName = displayNameOfFramesProject,
                    Fixed = true,
                    Expanded = true
                };

                bool refresh = false;
                // Matching by display name, not by path, means a same-named project pointing at
                // another file has its path replaced instead of getting a second node.
                ISimpleTreeNode<ITemplateItem> templateProjectNode = FindFramesNodeInsideOf(templateTree, displayNameOfFramesProject);
                if (templateProjectNode == null) {
                    templateProjectNode = InsertNewFramesNode(templateTree, templateProject);
                    refresh = true;
                }
                else {
                    TemplateProject existingTemplateProject = templateProjectNode.Data as TemplateProject;
                    if (existingTemplateProject != null) {
                        // The comparison ignores case, so a path that differs only in letter case
                        // leaves refresh false and skips the reload.
                        if (!string.Equals(existingTemplateProject.Path, templateProject.Path, StringComparison.OrdinalIgnoreCase)) {
                            existingTemplateProject.Path = templateProject.Path;
                            refresh = true;
                        }
                    }
                }

                // The node can be null here when insertion failed and the re-lookup found nothing;
                // then no refresh happens.
                if ((templateProjectNode != null) & refresh) {
                    templateTree.RefreshAndExpandDirectory(templateProjectNode, null, worker);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Walks AllNodes in order and returns the first whose data is a TemplateProject with a
        /// case-sensitive, ordinal equal DisplayName; returns null on no match or on any exception.
        /// </summary>
        private static ISimpleTreeNode<ITemplateItem> FindFramesNodeInsideOf(TemplateTree templateTree, string displayNameOfFramesProject)
        {
            try {
                if (templateTree == null) {
                    return null;
                }

                foreach (ISimpleTreeNode<ITemplateItem> node in templateTree.AllNodes) {
                    if (node.Data != null && string.Equals(displayNameOfFramesProject, node.Data.DisplayName, StringComparison.Ordinal)) {
                        if (node.Data is TemplateProject) {
                            return node;
                        }
                    }
                }
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// AddChild's result is not kept, so the node is found again by display name; if another
        /// project with that name comes earlier in AllNodes, that node is returned instead.
        /// </summary>
        private static ISimpleTreeNode<ITemplateItem> InsertNewFramesNode(TemplateTree templateTree, ITemplateItem templateItem)
        {
            try {
                if (!TryToInsertNewFramesNode(templateTree, templateItem)) {
                    templateTree.AddChild(templateItem);
                }
            }
            catch (Exception) { }

            return FindFramesNodeInsideOf(templateTree, templateItem.DisplayName);
        }

        /// <summary>
        /// Returns false when the user directory node is missing or has no parent, so the caller
        /// appends to the root instead. Example: siblings [A, User, B] become [A, User, New, B].
        /// </summary>
        private static bool TryToInsertNewFramesNode(TemplateTree templateTree, ITemplateItem templateItem)
        {
            try {
                ISimpleTreeNode<ITemplateItem> userDirectoryNode = FindUserTempateDirectoryIn(templateTree);
                if (userDirectoryNode != null && userDirectoryNode.Parent != null) {
                    List<ISimpleTreeNode<ITemplateItem>> nodes = new List<ISimpleTreeNode<ITemplateItem>>(userDirectoryNode.Parent.Children);
                    int indexUserDirectory = nodes.IndexOf(userDirectoryNode);
                    // AddChild only appends, so the children are cleared and re-added in order,
                    // with the new item added directly after the user directory.
                    userDirectoryNode.Parent.Children.Clear();
                    for (int i = 0; i < nodes.Count; i++) {
                        userDirectoryNode.Parent.Children.Add(nodes[i]);
                        if (i == indexUserDirectory) {
                            userDirectoryNode.Parent.AddChild(templateItem);
                        }
                    }

                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Matches by reference equality between a node's data and the tree's user template
        /// directory object; there is no try block here, so exceptions reach the caller's catch.
        /// </summary>
        private static ISimpleTreeNode<ITemplateItem> FindUserTempateDirectoryIn(TemplateTree templateTree)
        {
            TemplateUserDirectory userDirectory = templateTree.GetUserTemplateDirectory();
            foreach (ISimpleTreeNode<ITemplateItem> node in templateTree.AllNodes) {
                if (node.Data == userDirectory) {
                    return node;
                }
            }

            return null;
        }
    }

    /// <summary>The frames projects of version 5 (FramesProjectUtil) under the name the main window's options reader calls them by.</summary>
    public abstract class Version5TemplateCatalogue : FramesProjectUtil
    {
    }
}
