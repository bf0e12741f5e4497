/*
 * Lets the user rearrange a ribbon described by XML, using two trees. The left tree lists the
 * commands available in the source XML; the right tree holds the layout being edited. Every tree
 * node carries in its Tag a childless clone of its XML element, or the separator string. Edits
 * only reshape the right tree: adding, dragging, moving, renaming, large-symbol toggling and
 * separators. BuildXML clones the source document, refills its pages section from that tree and
 * produces the text that OK stores in RibbonConfig. Node names are built by reading short_cut_dic,
 * so callers point it at the default or the custom shortcut map before building or renaming nodes
 * and switch it back afterwards. Images are decoded once into an image list that both trees share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using System.IO.Compression;
using System.Runtime.Remoting.Messaging;
using System.ComponentModel;
using System.Collections.Concurrent;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using RenlaRix;
using RenlaRix.Extensions;
using DevExpress.Utils.Design;
using DevExpress.Data.Mask;
using RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles;

namespace RenlaRix
{
    public class RibbonAndStatusBarCustomizationForm : TranslateableForm
    {
        /// <summary>
        /// Node types that RenameNode accepts. SetControlStatus also offers "add separator" only
        /// when the selected current-tree node has one of these types.
        /// </summary>
        private static readonly List<RibbonType> linkTypes = new List<RibbonType>() { RibbonType.RibbonButtonLink, RibbonType.RibbonCheckButtonLink, RibbonType.RibbonEditItemLink, RibbonType.RibbonStaticItemLink, RibbonType.RibbonSubItemLink };
        /// <summary>
        /// Link types whose children are not nested under the link in the output. BuildXMLRecursive
        /// writes them into the element of the hosting-elements section that the link's parent-name
        /// refers to.
        /// </summary>
        private static readonly List<RibbonType> hostingElementTypes = new List<RibbonType>() { RibbonType.RibbonSubItemLink, RibbonType.RibbonButtonGroupLink };
        /// <summary>
        /// IsShortcutAssignable shows the assign-shortcut menu entry only for elements whose type
        /// is in this list.
        /// </summary>
        private static List<RibbonType> shortcutTypes = new List<RibbonType>() { RibbonType.RibbonButtonLink, RibbonType.RibbonButton, RibbonType.RibbonCheckButton, RibbonType.RibbonCheckButtonLink };
        /// <summary>
        /// Side length of tree and list icons. It starts at 20x20 and the static constructor
        /// replaces it with a value scaled to the screen DPI.
        /// </summary>
        private static readonly Size pictureSize = new Size(20, 20);
        /// <summary>
        /// Gates the " - page : group" suffix that GetNodeName adds. Nothing in this class changes
        /// it.
        /// </summary>
        private static bool HierarchyEnabled = true;
        /// <summary>
        /// Suffix appended to the names of large items. TranslateForm rebuilds it, because this
        /// initializer only captured the translation that existed when the class was loaded.
        /// </summary>
        private static string largeSymbolString = " [" + RibbonTranslations.largeSymbolTranslation + "]";
        /// <summary>
        /// Prefix of the idents given to user-created groups. The running newGroupCount number is
        /// appended, and CountNewPagesAndGroups parses that number back out of loaded XML.
        /// </summary>
        private static readonly string newGroupIdent = "ribbonPageGroupCustomGroup";
        /// <summary>
        /// Prefix of the idents given to user-created pages. It works the same way as the group
        /// prefix, with newPageCount.
        /// </summary>
        private static readonly string newPageIdent = "ribbonPageCustomPage";
        /// <summary>
        /// Separators have no XML element. Their nodes carry this string as Tag, and
        /// BuildXMLRecursive turns each one into a begin-group attribute on the next element.
        /// </summary>
        private static readonly string separatorTag = "SEP";
        /// <summary>
        /// A single shared instance. MakeBoldFont compares node fonts against it by reference to
        /// skip work that has already been done.
        /// </summary>
        private static Font boldFont = new Font(Control.DefaultFont, FontStyle.Bold);
        /// <summary>
        /// Marker attribute placed only on the cloned elements held in node Tags. Nodes carrying it
        /// cannot be dragged or deleted, and BuildXMLRecursive strips it so it never reaches the
        /// output.
        /// </summary>
        private static readonly string uncustomizeableAttribute = "uncustomizeable";
        /// <summary>
        /// Marker attribute that disables the large-symbol checkbox and makes IsLargeItem return
        /// false. Like the other marker, it is removed before output.
        /// </summary>
        private static readonly string unresizeableAttribute = "unresizeable";

        /// <summary>
        /// Scales the icon size by the DPI of the primary screen's device context. For example, 144
        /// DPI gives a scale of 1.5, so pictureSize becomes 30x30.
        /// </summary>
        static RibbonAndStatusBarCustomizationForm()
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                double scale = g.DpiX / 96f;
                pictureSize = new Size((int)(20d * scale), (int)(20d * scale));
            }
        }

        /// <summary>
        /// Maps idents of elements in a hosting-elements section to those elements. CreateLinkNodes
        /// uses it to find the children of sub-item and button-group links. It is never cleared, so
        /// a later document overwrites entries that share an ident.
        /// </summary>
        private Dictionary<string, XmlElement> hostingElementsDic = new Dictionary<string, XmlElement>();
        /// <summary>
        /// Maps a command ident to its image number. GetXMLNodesFromDocument clears and refills it,
        /// so it reflects the document scanned last.
        /// </summary>
        private Dictionary<string, string> identToPictureNumberDic = new Dictionary<string, string>();
        /// <summary>
        /// Maps an image's ident attribute to its index in treeViewImageList. Icon lookup goes
        /// through two steps: command ident, then image number, then index.
        /// </summary>
        private Dictionary<string, int> pictureNumberToIndexDic = new Dictionary<string, int>();
        /// <summary>
        /// The image list shared by both trees and by any list view that FillListView fills.
        /// </summary>
        private ImageList treeViewImageList = new ImageList();
        /// <summary>
        /// Bitmaps created by ReadImages, disposed in Dispose.
        /// </summary>
        private List<Image> disposeImageList = new List<Image>();

        /// <summary>
        /// Recursion guard for the single retry that InitializeTreeView and InitializeCommandView
        /// make after an exception.
        /// </summary>
        private bool restore;
        /// <summary>
        /// Set by every edit. ButtonCancel_Click uses it to decide whether to ask before
        /// discarding.
        /// </summary>
        private bool changed;
        /// <summary>
        /// Set by the OK and Cancel paths so that FormClosing lets the form close.
        /// </summary>
        private bool closeForm;
        /// <summary>
        /// Passed to SaveWithoutBOM when exporting.
        /// </summary>
        private bool useCompression;
        /// <summary>
        /// Treated as a file path: its directory seeds the file dialogs, and its file name without
        /// extension seeds the export name.
        /// </summary>
        private string defaultDirectory;
        /// <summary>
        /// The untouched source XML. Reset All and the source tree are rebuilt from it.
        /// </summary>
        private string ribbonXMLSource;
        private string ribbonXMLCurrent;
        /// <summary>
        /// Snapshot of the current layout, taken by BuildXML before a tree is cleared. A failed
        /// rebuild is retried from this text.
        /// </summary>
        private string ribbonTempCurrent;
        private XmlDocument docSource;
        private XmlDocument docCurrent;
        /// <summary>
        /// Once true, ReadImages returns immediately, so images are decoded only once per form.
        /// </summary>
        private bool imageListInitialized;
        /// <summary>
        /// Set by DragOver when the cursor is in the upper half of the target node. DragDrop reads
        /// it to insert before the target rather than after it.
        /// </summary>
        private bool previewTop;
        /// <summary>
        /// The node whose insertion line was drawn last. DragOver compares against it to avoid
        /// repainting while the cursor stays in the same half.
        /// </summary>
        private TreeNodeAS currentDragTargetNode;
        /// <summary>
        /// Ident of the item the context menu or list selection refers to. It is passed to the
        /// shortcut dialog as the preselected command.
        /// </summary>
        private string contextMenuIdent = "";
        /// <summary>
        /// Set around programmatic changes to the combo box and checkbox so their change handlers
        /// do nothing.
        /// </summary>
        private bool ignoreEvents;
        /// <summary>
        /// Next number for new page idents. CountNewPagesAndGroups raises it above any number
        /// already in use.
        /// </summary>
        private int newPageCount;
        private int newGroupCount;
        private OpenHelpDelegate helpFunction;
        /// <summary>
        /// Idents that have an image. It only grows. IsLargeItem reads it to decide the default
        /// size.
        /// </summary>
        private HashSet<string> identsWithPictureAssigned = new HashSet<string>();
        /// <summary>
        /// Points at either default_short_cut_dic or custom_short_cut_dic. GetNodeName appends the
        /// shortcut found here, and GetXMLNodesFromDocument writes into it.
        /// </summary>
        private Dictionary<string, string> short_cut_dic;

        /// <summary>
        /// Built XML of the edited ribbon. OK sets it, and so does a shortcut dialog that did not
        /// end with Cancel.
        /// </summary>
        public string RibbonConfig { get; private set; } = "";

        public string DefaultFileName { get; set; } = "FluidDraw";
        public string DefaultFileType { get; set; } = "Ribbon Configurations";
        public string DefaultFileExt { get; set; } = ".fdric";

        /// <summary>
        /// int.MaxValue in both dimensions means no size is known yet. ShowCustomizeShortcutDialog
        /// stores the dialog's final size here.
        /// </summary>
        public Size ShortCutDialogSize { get; private set; } = new Size(int.MaxValue, int.MaxValue);
        public Point ShortcutDialogLocation { get; private set; } = new Point(int.MaxValue, int.MaxValue);

        /// <summary>
        /// Shared setup for all constructors. It builds the controls, removes the debug buttons
        /// from their layout, translates the form and fills the mode combo box. Size and location
        /// are applied only when they are not the int.MaxValue markers, checked through IsMaxSize
        /// and IsMaxPoint.
        /// </summary>
        private RibbonAndStatusBarCustomizationForm(Point initialLocation, Size initialSize, OpenHelpDelegate openHelp)
        {
            InitializeComponent();
            buttonChangeLanaguageKey.Parent.Controls.Remove(buttonChangeLanaguageKey);
            buttonChangeListview.Parent.Controls.Remove(buttonChangeListview);
            buttonCreateTestFiles.Visible = false;

            FillControlDic(this);
            AddContextMenuStrip(contextMenuStripNew);
            AddContextMenuStrip(contextMenuStripRightClick);

            TranslateForm();

            treeViewSource.GotFocus += TreeView_GotFocus;
            treeViewCurrent.GotFocus += TreeView_GotFocus;

            // Filling the combo box fires SelectedIndexChanged. The flag keeps that handler from
            // rebuilding trees before any XML has been loaded.
            ignoreEvents = true;
            comboBoxSourceMode.Items.Add(RibbonTranslations.modeTreeViewTranslation);
            comboBoxSourceMode.Items.Add(RibbonTranslations.modeFlatTranslation);
            comboBoxSourceMode.SelectedIndex = 0;
            ignoreEvents = false;


            if (!initialSize.IsMaxSize())
            {
                Size = initialSize;
            }
            if (!initialLocation.IsMaxPoint())
            {
                // Manual start position is required, or the designer's CenterScreen setting would
                // override Location.
                StartPosition = FormStartPosition.Manual;
                Location = initialLocation;
            }
            helpFunction = openHelp;
        }
        /// <summary>
        /// Uses the int.MaxValue markers so that the designer size and a centred position are kept.
        /// </summary>
        private RibbonAndStatusBarCustomizationForm(OpenHelpDelegate openHelp) : this(new Point(int.MaxValue, int.MaxValue), new Size(int.MaxValue, int.MaxValue), openHelp)
        {
        }

        public RibbonAndStatusBarCustomizationForm(string xmlTextSource, string xmlTextCurrent, string defaultDirectory, bool useCompression, bool show_import_export, OpenHelpDelegate openHelp, string _ShiftTrans, string _CrtlTrans, string _AltTrans) : this(xmlTextSource, xmlTextCurrent, defaultDirectory, useCompression, show_import_export, new Point(int.MaxValue, int.MaxValue), new Size(int.MaxValue, int.MaxValue), openHelp, _ShiftTrans, _CrtlTrans, _AltTrans)
        {
        }
        /// <summary>
        /// Filled with shortcuts while the source tree is built. It names nodes in the source tree
        /// and the list views.
        /// </summary>
        Dictionary<string,string> default_short_cut_dic = new Dictionary<string, string>();
        /// <summary>
        /// Filled with shortcuts while the current tree is built, so current-tree names show the
        /// user's assignments.
        /// </summary>
        Dictionary<string,string> custom_short_cut_dic = new Dictionary<string, string>();

        /// <summary>
        /// The order matters here. The source tree is built first so that docSource exists for the
        /// BuildXML snapshot. Each tree is built with its own shortcut map. Only after that are the
        /// counters, images and shortcuts taken from the two documents.
        /// </summary>
        public RibbonAndStatusBarCustomizationForm(string xmlTextSource, string xmlTextCurrent, string defaultDirectory, bool useCompression,bool show_import_export, Point initialLocation, Size initialSize, OpenHelpDelegate openHelp,string _ShiftTrans=null,string _CrtlTrans=null,string _AltTrans=null) : this(initialLocation, initialSize, openHelp)
        {
            // These are static fields, so the modifier names apply to every instance and to
            // KeysConverter's formatting.
            RibbonTranslations.shiftTranslation = _ShiftTrans;
            RibbonTranslations.controlTranslation = _CrtlTrans;
            RibbonTranslations.altTranslation = _AltTrans;

            this.useCompression = useCompression;
            if (!show_import_export)
            {
                buttonExport.Visible = buttonImport.Visible = false;
            }
            this.defaultDirectory = defaultDirectory;

            SuspendLayout();

            ribbonXMLCurrent = xmlTextCurrent;
            ribbonXMLSource = xmlTextSource;

            // The map must be switched before each InitializeTreeView, because
            // GetXMLNodesFromDocument writes the shortcuts of the document being read into it.
            short_cut_dic = default_short_cut_dic;
            InitializeTreeView(treeViewSource, xmlTextSource);
            
            short_cut_dic = custom_short_cut_dic;
            InitializeTreeView(treeViewCurrent, xmlTextCurrent);

            // Restored to the default map, which the rest of the form expects unless a method
            // switches it for a moment.
            short_cut_dic = default_short_cut_dic;

            // Scans the loaded layout so that new pages and groups get ident numbers beyond those
            // already present.
            CountNewPagesAndGroups(docCurrent);
            // Does nothing if InitializeTreeView already filled the image list successfully.
            // Otherwise it retries decoding from the source document.
            ReadImages(docSource);

            // Copies the user's shortcut attributes from the current document onto the matching
            // source elements. BuildXML clones docSource, so this carries them into the output.
            ApplyShortcutsfromCurrentXML();

            // An exception while selecting the first nodes is ignored. The form still opens, just
            // without a selection.
            try
            {
                if (treeViewCurrent.Nodes.Count > 0)
                {
                    treeViewCurrent.SelectedNode = treeViewCurrent.Nodes[0];
                }
                if (treeViewSource.Nodes.Count > 0)
                {
                    treeViewSource.SelectedNode = treeViewSource.Nodes[0];
                }
            }
            catch (Exception) { }


            ResumeLayout();
        }

        /// <summary>
        /// Parses ribbonXml into a fresh document for the given tree and rebuilds its nodes as
        /// pages, then groups, then links. It returns false for blank input or on failure. On an
        /// exception it rebuilds once from ribbonTempCurrent, the layout the current tree held
        /// before the call, with restore stopping further recursion.
        /// </summary>
        private bool InitializeTreeView(TreeView buildTree, string ribbonXml)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(ribbonXml) || buildTree == null)
                {
                    return false;
                }
                // The snapshot must be taken before Nodes.Clear, because BuildXML serialises the
                // current tree's nodes.
                ribbonTempCurrent = BuildXML();
                buildTree.BeginUpdate();
                buildTree.Sorted = false;
                buildTree.Nodes.Clear();
                buildTree.TreeViewNodeSorter = null;
                // Each tree owns its own document. Replacing it here means docSource or docCurrent
                // always matches the last text loaded into that tree.
                if (buildTree == treeViewSource)
                {
                    docSource = new XmlDocument();
                }
                else
                {
                    docCurrent = new XmlDocument();
                }
                var currentDocument = buildTree == treeViewSource ? docSource : docCurrent;

                currentDocument.LoadXml(ribbonXml);

                identToPictureNumberDic.Clear();
                // The tree's default image index is set one past the last image. Nodes then fall
                // back to it only when they have no image of their own.
                if (ReadImages(currentDocument))
                {
                    buildTree.ImageList = treeViewImageList;
                    buildTree.ImageIndex = treeViewImageList.Images.Count;
                    buildTree.SelectedImageIndex = treeViewImageList.Images.Count;
                }

                // Called for its side effects only. It fills hostingElementsDic, the picture map
                // and short_cut_dic from the document. The empty skip list keeps every type.
                GetXMLNodesFromDocument(currentDocument, new List<RibbonType>());

                // The XPath ".//ribbon-page" finds page elements at any depth, in document order,
                // which becomes the order of the top-level nodes.
                var ribbonPageList = currentDocument.SelectNodes(".//ribbon-page");

                CreatePageNodes(ribbonPageList, buildTree);
                return true;
            }
            catch (Exception)
            {
                if (!restore && !string.IsNullOrEmpty(ribbonTempCurrent))
                {
                    restore = true;
                    InitializeTreeView(buildTree, ribbonTempCurrent);
                }
                return false;
            }
            finally
            {
                // Runs for the retry as well, so restore and the snapshot are reset after every
                // call, including the outer one.
                if (buildTree != null)
                {
                    buildTree.EndUpdate();
                }
                restore = false;
                ribbonTempCurrent = null;
            }

        }

        /// <summary>
        /// Adds one top-level node per page element. Its Tag is the page clone without children,
        /// marked unresizeable so the large-symbol checkbox stays off for pages. Its groups are
        /// then built as child nodes.
        /// </summary>
        private void CreatePageNodes(XmlNodeList pageList, TreeView buildTree)
        {
            if (pageList == null || pageList.Count == 0 || buildTree == null)
            {
                return;
            }

            foreach (XmlNode ribbonPage in pageList)
            {
                if (ribbonPage is XmlElement ribbonPageElem)
                {
                    TreeNodeAS newPageTreeNode = new TreeNodeAS();
                    buildTree.Nodes.Add(newPageTreeNode);
                    newPageTreeNode.AllowChildren = true;
                    // The clone keeps only attributes. Children are represented by tree nodes, and
                    // BuildXMLRecursive rebuilds the XML from those nodes.
                    XmlElement clonedPage = CloneAndStripXmlElement(ribbonPageElem);
                    if (clonedPage != null)
                    {
                        newPageTreeNode.Tag = clonedPage;
                        // Named from the original element, which has the same attributes as the
                        // clone. Both flags are false, so pages show no hierarchy and no
                        // large-symbol suffix.
                        SetTreeNodeName(newPageTreeNode, ribbonPageElem, false, false);
                        clonedPage.SetAttribute(unresizeableAttribute, true.ToString());
                        newPageTreeNode.SelectedImageIndex = newPageTreeNode.ImageIndex = -1;

                        XmlNodeList ribbonGroupList = ribbonPage.SelectNodes(".//ribbon-group");

                        CreateGroupNodes(ribbonGroupList, newPageTreeNode);
                    }
                }
            }


        }

        /// <summary>
        /// Adds one child node per group element under the page node, in the same way as
        /// CreatePageNodes, and then builds the group's link nodes.
        /// </summary>
        private void CreateGroupNodes(XmlNodeList groupList, TreeNodeAS pageNode)
        {
            if (groupList == null || groupList.Count == 0 || pageNode == null)
            {
                return;
            }

            foreach (XmlNode ribbonGroup in groupList)
            {
                if (ribbonGroup is XmlElement ribbonGroupElem)
                {
                    TreeNodeAS newGroupTreeNode = new TreeNodeAS();
                    pageNode.Nodes.Add(newGroupTreeNode);
                    newGroupTreeNode.AllowChildren = true;
                    XmlElement clonedGroup = CloneAndStripXmlElement(ribbonGroupElem);
                    if (clonedGroup != null)
                    {
                        newGroupTreeNode.Tag = clonedGroup;
                        SetTreeNodeName(newGroupTreeNode, ribbonGroupElem, false, false);
                        newGroupTreeNode.SelectedImageIndex = newGroupTreeNode.ImageIndex = -1;
                        clonedGroup.SetAttribute(unresizeableAttribute, true.ToString());

                        // Selects every descendant whose element name contains "link", so links
                        // nested anywhere inside the group are found.
                        XmlNodeList ribbonLinksList = ribbonGroup.SelectNodes(".//*[contains(name(),'link')]");

                        CreateLinkNodes(ribbonLinksList, newGroupTreeNode);
                    }
                }
            }

        }

        /// <summary>
        /// Adds a node per link element. A separator node is placed first when the link has
        /// begin-group. The icon is looked up through the link's parent-name. Sub-item and
        /// button-group links become containers whose children come from the hosting element they
        /// refer to, built by recursion.
        /// </summary>
        private void CreateLinkNodes(XmlNodeList linkList, TreeNodeAS groupNode)
        {
            if (linkList == null || linkList.Count == 0 || groupNode == null)
            {
                return;
            }
            var groupRibbonType = GetNodeType(groupNode);
            foreach (var ribbonLink in linkList)
            {
                if (ribbonLink is XmlElement ribbonLinkElem)
                {
                    var linkType = RibbonTypeConverter.GetRibbonType(ribbonLinkElem.Name);
                    // Prevents nesting beyond one level. A sub-item or button-group link is
                    // skipped when the node being filled is itself one of those two link types.
                    if (!((groupRibbonType == RibbonType.RibbonSubItemLink || groupRibbonType == RibbonType.RibbonButtonGroupLink) && (linkType == RibbonType.RibbonSubItemLink || linkType == RibbonType.RibbonButtonGroupLink)))
                    {
                        TreeNodeAS newLinkTreeNode = new TreeNodeAS();
                        newLinkTreeNode.AllowChildren = false;
                        // begin-group becomes a separator node placed before the link.
                        // CloneAndStripXmlElement removes the attribute from the clone, and
                        // BuildXMLRecursive writes it back from the separator.
                        if (RibbonConverter.GetBeginGroup(ribbonLinkElem, out bool beginGroup) && beginGroup)
                        {
                            groupNode.Nodes.Add(CreateNewSeparatorNode());
                        }
                        groupNode.Nodes.Add(newLinkTreeNode);
                        // parent-name holds the ident of the command the link refers to. That
                        // ident keys the two-step picture lookup: ident to image number to list
                        // index.
                        if (RibbonConverter.GetParentName(ribbonLinkElem, out string linkIdent))
                        {
                            if (identToPictureNumberDic?.ContainsKey(linkIdent) ?? false)
                            {
                                newLinkTreeNode.ImageIndex = newLinkTreeNode.SelectedImageIndex = pictureNumberToIndexDic[identToPictureNumberDic[linkIdent]];
                            }
                            else
                            {
                                newLinkTreeNode.ImageIndex = newLinkTreeNode.SelectedImageIndex = -1;
                            }
                        }
                        else
                        {
                            newLinkTreeNode.ImageIndex = newLinkTreeNode.SelectedImageIndex = -1;
                        }

                        XmlElement clonedLink = CloneAndStripXmlElement(ribbonLinkElem);
                        if (clonedLink != null)
                        {
                            newLinkTreeNode.Tag = clonedLink;
                            newLinkTreeNode.AllowChildren = false;
                            SetTreeNodeName(newLinkTreeNode, ribbonLinkElem, false, true);

                            switch (linkType)
                            {
                                case RibbonType.RibbonButtonGroupLink:
                                case RibbonType.RibbonSubItemLink:
                                    {
                                        newLinkTreeNode.AllowChildren = true;
                                        // The hosting element's children are themselves link
                                        // elements, so the same method builds them, with this node
                                        // as their group.
                                        if (hostingElementsDic.TryGetValue(linkIdent, out XmlElement linkTargetElement))
                                        {
                                            CreateLinkNodes(linkTargetElement.ChildNodes, newLinkTreeNode);
                                        }

                                        // Button-group links and every child of either container
                                        // type are marked unresizeable, which disables the
                                        // large-symbol checkbox for them.
                                        if (linkType == RibbonType.RibbonButtonGroupLink)
                                        {
                                            clonedLink.SetAttribute(unresizeableAttribute, true.ToString());
                                        }

                                        foreach (var item in newLinkTreeNode.Nodes)
                                        {
                                            if (item is TreeNodeAS subTreeNode)
                                            {
                                                if (subTreeNode.Tag is XmlElement xmlElem)
                                                {
                                                    xmlElem.SetAttribute(unresizeableAttribute, true.ToString());
                                                }
                                            }
                                        }
                                        break;
                                    }
                                case RibbonType.RibbonCheckButtonLink:
                                    {
                                        // Radio-group and checkbox settings live on the referenced
                                        // check-button command, not on the link.
                                        XmlElement linkParent = GetLinkParent(ribbonLinkElem);
                                        if (RibbonConverter.GetRadioGroup(linkParent, out int radioGroup))
                                        {
                                            // A check button that belongs to a radio group is
                                            // greyed and marked uncustomizeable, so it cannot be
                                            // dragged or removed.
                                            clonedLink.SetAttribute(uncustomizeableAttribute, true.ToString());
                                            newLinkTreeNode.ForeColor = Color.Gray;
                                        }
                                        if (RibbonConverter.GetShowCheckBox(linkParent, out bool showCheckbox) && showCheckbox)
                                        {
                                            clonedLink.SetAttribute(unresizeableAttribute, true.ToString());
                                        }
                                        break;
                                    }
                                case RibbonType.RibbonEditItemLink:
                                    {
                                        // Edit items cannot switch to a large symbol.
                                        clonedLink.SetAttribute(unresizeableAttribute, true.ToString());
                                        break;
                                    }

                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convenience overload that selects the first node.
        /// </summary>
        private void InitializeCommandView(string ribbonXml, TreeViewAS buildTree, bool shortcutMode)
        {
            InitializeCommandView(ribbonXml, buildTree, shortcutMode, null);
        }

        /// <summary>
        /// Fills the tree with a flat, alphabetical list of commands taken from docSource. Each
        /// node's Tag is a new link element created from a command, so dragging or adding it
        /// produces a link. After an exception it retries once, with the snapshot passed only as
        /// the non-blank argument; the list is still built from docSource.
        /// </summary>
        internal void InitializeCommandView(string ribbonXml, TreeViewAS buildTree, bool shortcutMode, string selectedCommand)
        {
            try
            {
                ribbonTempCurrent = BuildXML();
                if (string.IsNullOrWhiteSpace(ribbonXml) || buildTree == null)
                {
                    return;
                }
                buildTree.BeginUpdate();
                buildTree.Nodes.Clear();

                var currentDocument = docSource;
                if (currentDocument == null)
                {
                    return;
                }

                buildTree.ImageList = treeViewImageList;
                buildTree.ImageIndex = treeViewImageList.Images.Count;
                buildTree.SelectedImageIndex = treeViewImageList.Images.Count;

                List<RibbonType> skipTypes;
                // Commands for the ribbon are shown with every link type. Shortcut mode also hides
                // edit, sub-item, static and button-group links, which cannot take shortcuts.
                if (!shortcutMode)
                {
                    skipTypes = new List<RibbonType>() { RibbonType.RibbonButtonGroup, RibbonType.RibbonSubItem, RibbonType.QuickAccessToolbar, RibbonType.RibbonStaticItem };
                }
                else
                {
                    skipTypes = new List<RibbonType>() { RibbonType.RibbonButtonGroup, RibbonType.RibbonButtonGroupLink, RibbonType.RibbonEditItem, RibbonType.RibbonEditItemLink, RibbonType.RibbonSubItem, RibbonType.RibbonSubItemLink, RibbonType.QuickAccessToolbar, RibbonType.RibbonStaticItem, RibbonType.RibbonStaticItemLink };
                }
                var allCommands = GetXMLNodesFromDocument(currentDocument, skipTypes);
                var nodeList = new List<TreeNodeAS>();
                Dictionary<XmlElement, XmlElement> tempCloneDic = new Dictionary<XmlElement, XmlElement>();
                foreach (var command in allCommands)
                {
                    if (command is XmlElement xmlElem)
                    {
                        // Zoom-slider and text-edit items are never listed.
                        if (RibbonConverter.GetEditType(xmlElem, out EditItemType editType))
                        {
                            switch (editType)
                            {
                                case EditItemType.ZoomSlider:
                                    continue;
                                case EditItemType.TextEdit:
                                    continue;
                            }
                        }
                        RibbonConverter.GetRibbonType(xmlElem, out RibbonType type);
                        // Radio-group items are hidden when commands are picked for the ribbon,
                        // but listed in shortcut mode.
                        if (!shortcutMode && RibbonConverter.GetRadioGroup(xmlElem, out int radioGroup))
                        {
                            continue;
                        }

                        TreeNodeAS newNode = new TreeNodeAS();
                        if (RibbonConverter.GetIdent(xmlElem, out string commandIdent))
                        {
                            if (identToPictureNumberDic.ContainsKey(commandIdent))
                            {
                                newNode.SelectedImageIndex = newNode.ImageIndex = pictureNumberToIndexDic[identToPictureNumberDic[commandIdent]];
                            }
                            else
                            {
                                newNode.SelectedImageIndex = newNode.ImageIndex = -1;
                            }
                        }
                        else
                        {
                            newNode.SelectedImageIndex = newNode.ImageIndex = -1;
                        }

                        XmlElement newLinkNode = CreateNewLinkNode(xmlElem);
                        // Maps each new link element back to its command, so names can later be
                        // built from the command's ident, text-id and style instead of the bare
                        // link.
                        tempCloneDic.Add(newLinkNode, xmlElem);
                        newNode.Tag = newLinkNode;
                        // A first name from the link's parent-name only. It gives the sort below a
                        // text to compare before the full names are set.
                        SetTreeNodeName(newNode, true, buildTree == treeViewSource);
                        nodeList.Add(newNode);
                    }
                }
                nodeList.Sort((TreeNodeAS t1, TreeNodeAS t2) => t1.Text.CompareTo(t2.Text));
                buildTree.Nodes.AddRange(nodeList.ToArray());
                // Renames every node from its original command, so the hierarchy suffix and the
                // large-symbol marker use the command's attributes. The large-symbol suffix is
                // shown only in the source tree.
                buildTree.GetAllNodes().ForEach((System.Windows.Forms.TreeNode t) => SetTreeNodeName(t as TreeNodeAS, tempCloneDic[t.Tag as XmlElement], true, buildTree == treeViewSource));
                buildTree.Sort();
                if (buildTree.Nodes.Count > 0)
                {
                    if (string.IsNullOrWhiteSpace(selectedCommand))
                    {
                        buildTree.SelectedNode = buildTree.Nodes[0];
                    }
                    else
                    {
                        // The selected command may be matched by ident or by parent-name. Link
                        // Tags carry only parent-name.
                        var searchResult = buildTree.GetAllNodes().Find((System.Windows.Forms.TreeNode n) =>
                        {
                            if (n.Tag is XmlElement node)
                            {
                                if (RibbonConverter.GetIdent(node, out string nodeIdent) || RibbonConverter.GetParentName(node, out nodeIdent))
                                {
                                    return nodeIdent == selectedCommand;
                                }
                            }
                            return false;
                        });
                        if (searchResult != null)
                        {
                            buildTree.SelectedNode = searchResult;
                        }
                    }
                }
            }
            catch (Exception)
            {
                if (!restore)
                {
                    restore = true;
                    InitializeCommandView(ribbonTempCurrent, buildTree, shortcutMode);
                    ribbonTempCurrent = null;
                }
            }
            finally
            {
                buildTree.EndUpdate();
                restore = false;
            }
        }

        /// <summary>
        /// Returns the children of the entities section and the elements of the hosting-elements
        /// section, minus elements whose type is in skipTypes. Elements of unknown type are kept.
        /// Along the way it refills the picture map, adds to hostingElementsDic and
        /// identsWithPictureAssigned, and stores each entity's shortcut text in short_cut_dic under
        /// its ident.
        /// </summary>
        private List<XmlNode> GetXMLNodesFromDocument(XmlDocument doc, List<RibbonType> skipTypes)
        {
            // Cleared on every call, so icon lookups always use the document read last.
            identToPictureNumberDic.Clear();
            List<XmlNode> res = new List<XmlNode>();
            var entitiesSection = doc.SelectSingleNode("//section[@type='entities']");
            if (entitiesSection != null)
            {
                foreach (XmlNode child in entitiesSection?.ChildNodes)
                {
                    if (child is XmlElement ribbonElem)
                    {
                        if (RibbonConverter.GetIdent(ribbonElem, out string ident) && RibbonConverter.GetImageNumber(ribbonElem, out string numberString))
                        {
                            // Dictionary.Add throws on an ident that was already added, including
                            // one that appears in both sections. The exception reaches the
                            // caller's catch.
                            identToPictureNumberDic.Add(ident, numberString);
                            identsWithPictureAssigned.Add(ident);
                        }
                        try
                        {
                            // The shortcut is split into its key and the modifier flags, which
                            // KeysConverter formats into display text. Parse errors are ignored,
                            // so the entity simply shows no shortcut.
                            if (RibbonConverter.GetShortcut(ribbonElem, out Keys key))
                            {
                                string trimmedNumberString = KeysConverter.GetKeysString(KeysConverter.RemoveModifiers(key, out bool stripped_shift, out bool stripped_ctrl, out bool stripped_alt), stripped_shift, stripped_ctrl, stripped_alt);
                                short_cut_dic[ident] = trimmedNumberString;
                            }
                        }
                        catch { }

                        // Non-element children such as comments are added to the result without a
                        // type check. Elements are dropped only when their type is known and
                        // listed in skipTypes.
                        if (RibbonConverter.GetRibbonType(ribbonElem, out RibbonType elemType) && skipTypes.Contains(elemType))
                        {

                            continue;
                        }
                    }
                    res.Add(child);
                }
            }
            var hostingSection = doc.SelectSingleNode("//section[@type='hosting-elements']");
            if (hostingSection != null)
            {
                foreach (XmlNode child in hostingSection?.ChildNodes)
                {
                    if (child is XmlElement ribbonElem)
                    {
                        if (RibbonConverter.GetIdent(ribbonElem, out string ident))
                        {
                            // Every hosting element is recorded, whether or not it is skipped
                            // below. CreateLinkNodes needs them all to build container children.
                            hostingElementsDic[ident] = ribbonElem;
                            if (RibbonConverter.GetImageNumber(ribbonElem, out string numberString))
                            {
                                identToPictureNumberDic.Add(ident, numberString);
                                identsWithPictureAssigned.Add(ident);
                            }
                        }
                        if (!RibbonConverter.GetRibbonType(ribbonElem, out RibbonType elemType) || !skipTypes.Contains(elemType))
                        {
                           
                            res.Add(ribbonElem);
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Decodes the base64 images under images/svg and then images/bmp into a new image list, so
        /// SVGs take the lower indices. For example, two SVGs and one BMP get indices 0, 1 and 2.
        /// Any exception returns false and leaves the flag unset, so the next call starts again
        /// with a fresh list.
        /// </summary>
        private bool ReadImages(XmlDocument doc)
        {
            if (imageListInitialized)
            {
                return true;
            }
            try
            {
                treeViewImageList = new ImageList();
                treeViewImageList.ImageSize = pictureSize;
                pictureNumberToIndexDic.Clear();

                foreach (XmlElement svg in doc.SelectNodes("//images/svg"))
                {
                    var ident = svg.GetAttribute("ident");

                    if (!string.IsNullOrWhiteSpace(ident))
                    {
                        using (MemoryStream imageStream = new MemoryStream(Convert.FromBase64String(svg.InnerText)))
                        {
                            // A global rendering setting of the SVG library, applied before each
                            // render.
                            WindowsFormsSettings.SvgImageRenderingMode = SvgImageRenderingMode.HighQuality;

                            imageStream.Position = 0;
                            SvgBitmap bitmap = SvgBitmap.FromStream(imageStream);
                            if (bitmap != null)
                            {
                                // The SVG is rendered at the DPI-scaled icon size, so it matches
                                // the image list's ImageSize.
                                var renderedBitmap = bitmap.Render(pictureSize, null);
                                disposeImageList.Add(renderedBitmap);
                                treeViewImageList.Images.Add(renderedBitmap);
                                // The image's own ident attribute keys the index. A repeated ident
                                // throws, which makes the whole read fail.
                                pictureNumberToIndexDic.Add(ident, (treeViewImageList.Images.Count - 1));

                            }
                        }
                    }
                }

                foreach (XmlElement bmp in doc.SelectNodes("//images/bmp"))
                {
                    var ident = bmp.GetAttribute("ident");

                    if (!string.IsNullOrWhiteSpace(ident))
                    {
                        using (MemoryStream imageStream = new MemoryStream(Convert.FromBase64String(bmp.InnerText)))
                        {
                            imageStream.Position = 0;
                            if ((Image.FromStream(imageStream)) is Bitmap bitmap)
                            {
                                disposeImageList.Add(bitmap);
                                treeViewImageList.Images.Add(bitmap);
                                pictureNumberToIndexDic.Add(ident, (treeViewImageList.Images.Count - 1));
                            }
                        }
                    }
                }
                imageListInitialized = true;
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Overload without a preselected ident. The first row is selected.
        /// </summary>
        internal void FillListView(XmlDocument doc, ListView view, List<RibbonType> skipTypes, bool shortcutMode, out Dictionary<string, ListViewItem> identToItemdic)
        {
            FillListView(doc, view, skipTypes, shortcutMode, out identToItemdic, null);
        }

        /// <summary>
        /// Fills a details list view with one row per command that has an ident. The columns are
        /// the name, the page/group hierarchy, and either the shortcut or the large-symbol marker.
        /// It returns ident-to-row through identToItemdic and selects the row for selectedIdent, or
        /// the first row.
        /// </summary>
        internal void FillListView(XmlDocument doc, ListView view, List<RibbonType> skipTypes, bool shortcutMode, out Dictionary<string, ListViewItem> identToItemdic, string selectedIdent)
        {
            // Assigned before the null checks, so callers get an empty map rather than null on
            // early return.
            identToItemdic = new Dictionary<string, ListViewItem>();
            if (doc == null || view == null)
            {
                return;
            }
            try
            {
                view.SuspendLayout();
                view.Clear();
                view.Columns.Clear();

                // Run before ReadImages. ReadImages does nothing after its first success, so only
                // the picture map changes here.
                List<XmlNode> allCommands = GetXMLNodesFromDocument(doc, skipTypes);
                ReadImages(doc);
                view.SmallImageList = treeViewImageList;

                string translatedString;

                // The first argument is the translation key and the second is the fallback text.
                TranslateString("~RibbonCustomizeCommand", "Name", out translatedString);

                view.Columns.Add(translatedString);
                view.Columns.Add(RibbonTranslations.hierarchyTranslation);
                if (shortcutMode)
                {
                    TranslateString("~RibbonCustomizeCurrentShortcut", "Shortcut", out translatedString);
                    view.Columns.Add(translatedString);
                }
                else
                {
                    view.Columns.Add(RibbonTranslations.largeSymbolTranslation);
                }

                view.View = View.Details;
                view.MultiSelect = false;
                view.FullRowSelect = true;
                ListViewItem selectedItem = null;
                foreach (XmlNode command in allCommands)
                {
                    if (command is XmlElement xmlElem && RibbonConverter.GetRibbonType(xmlElem, out RibbonType _))
                    {
                        if (!shortcutMode && RibbonConverter.GetRadioGroup(xmlElem, out int radioGroup))
                        {
                            continue;
                        }
                        if (RibbonConverter.GetIdent(xmlElem, out string ident))
                        {
                            var item = new ListViewItem();
                            // An ident that appears twice throws. Only a finally follows, so the
                            // exception reaches the caller.
                            identToItemdic.Add(ident, item);
                            if (ident == selectedIdent)
                            {
                                selectedItem = item;
                            }
                            if (identToPictureNumberDic.TryGetValue(ident, out string pictureNumber))
                            {
                                item.ImageIndex = pictureNumberToIndexDic[pictureNumber];
                            }
                            // Hierarchy goes into its own column, so it is left out of the name.
                            // The large-symbol suffix appears only outside shortcut mode. Any
                            // shortcut in short_cut_dic is still appended.
                            item.Text = GetNodeName(xmlElem, false, !shortcutMode);
                            ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
                            subItem.Text = GetNodeName_AddHierarchy(xmlElem);
                            subItem.Name = "hierarchy";
                            item.SubItems.Add(subItem);
                            if (shortcutMode)
                            {
                                ListViewItem.ListViewSubItem subItem2 = new ListViewItem.ListViewSubItem();
                                subItem2.Name = "shortcut";
                                // The cell shows the shortcut stored on the command element
                                // itself, formatted the same way as in GetXMLNodesFromDocument.
                                if (RibbonConverter.GetShortcut(xmlElem, out Keys key))
                                {
                                    string keyString = KeysConverter.GetKeysString(KeysConverter.RemoveModifiers(key, out bool stripped_shift, out bool stripped_ctrl, out bool stripped_alt), stripped_shift, stripped_ctrl, stripped_alt);
                                    subItem2.Text = keyString;
                                }
                                item.SubItems.Add(subItem2);
                            }
                            else
                            {
                                ListViewItem.ListViewSubItem largeSymbol = new ListViewItem.ListViewSubItem();
                                largeSymbol.Text = IsLargeItem(xmlElem) ? largeSymbolString : "";
                                largeSymbol.Name = "largeSymbol";
                                item.SubItems.Add(largeSymbol);
                            }
                            // The Tag is a link element that refers to the command, as in
                            // InitializeCommandView, so selection handlers read parent-name.
                            item.Tag = CreateNewLinkNode(xmlElem);
                            view.Items.Add(item);
                        }
                    }
                }
                // Columns are sized to their contents first and then to their headers. The later
                // call sets the final widths.
                view.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                view.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                view.ResumeLayout();
                if (selectedItem != null)
                {
                    selectedItem.Selected = true;
                    selectedItem.EnsureVisible();
                }
                else
                {
                    if (view.Items.Count > 0)
                    {
                        view.Items[0].Selected = true;
                        view.Items[0].EnsureVisible();
                    }
                }

            }
            finally
            {
                view.ResumeLayout();
            }
        }

        /// <summary>
        /// Clones docSource, empties its pages section and refills it from the current tree. The
        /// result is pretty-printed XML text with the declaration on its first line. It returns
        /// null without docSource or without a pages section. If the re-parse fails, the
        /// unformatted OuterXml is returned instead.
        /// </summary>
        private string BuildXML()
        {
            if (docSource == null)
            {
                return null;
            }
            XmlDocument newDoc = docSource.Clone() as XmlDocument;
            var mainSection = newDoc.SelectSingleNode("//section[@type='pages']") as XmlElement;
            if (mainSection == null)
            {
                return null;
            }
            // The InnerText setter replaces all children with a single text node. The next step
            // removes that node, leaving the section empty.
            mainSection.InnerText = null;
            if (mainSection.FirstChild != null)
            {
                mainSection.RemoveChild(mainSection.FirstChild);
            }

            BuildXMLRecursive(treeViewCurrent.Nodes, mainSection);

            try
            {
                XDocument df = XDocument.Parse(newDoc.OuterXml);
                if (df == null)
                {
                    throw new Exception();
                }
                // The declaration is kept separately because XDocument.ToString omits it. Without
                // a declaration the text starts with an empty line.
                return df.Declaration?.ToString() + "\r\n" + XDocument.Parse(newDoc.OuterXml).ToString();
            }
            catch (Exception)
            {
                return newDoc.OuterXml;
            }
        }

        /// <summary>
        /// Converts tree nodes into XML under parent. Each Tag is imported without children and
        /// stripped of the marker attributes. Separators set a flag that adds begin-group to the
        /// next element. Pages and groups recurse. Sub-item and button-group links send their
        /// children into the hosting element they refer to.
        /// </summary>
        private void BuildXMLRecursive(TreeNodeCollection nodes, XmlElement parent)
        {
            if (nodes == null || nodes.Count == 0 || parent == null)
            {
                return;
            }
            bool addSeparator = false;
            foreach (TreeNodeAS tNode in nodes)
            {
                if (tNode.Tag is XmlElement xmlElem)
                {
                    // A shallow import copies the element and its attributes into the output
                    // document. Children come only from the node's own subtree.
                    var node = parent.OwnerDocument.ImportNode(xmlElem, false) as XmlElement;
                    if (node == null)
                    {
                        return;
                    }

                    node.RemoveAttribute(uncustomizeableAttribute);
                    node.RemoveAttribute(unresizeableAttribute);
                    if (addSeparator)
                    {
                        // begin-group is placed after custom-caption, else caption, else
                        // parent-name. If none exists, InsertAfter with a null reference puts it
                        // first. For example, a separator followed by a link yields
                        // begin-group="True" on that link, and a trailing separator produces
                        // nothing.
                        XmlAttribute insertAfterAttribute = null;
                        insertAfterAttribute = node.GetAttributeNode("custom-caption");
                        if (insertAfterAttribute == null)
                        {
                            insertAfterAttribute = node.GetAttributeNode("caption");
                        }
                        if (insertAfterAttribute == null)
                        {
                            insertAfterAttribute = node.GetAttributeNode("parent-name");
                        }
                        XmlAttribute item = node.OwnerDocument.CreateAttribute("begin-group");
                        item.Value = true.ToString();
                        node.Attributes.InsertAfter(item, insertAfterAttribute);
                        addSeparator = false;
                    }
                    parent.AppendChild(node);
                    if (hostingElementTypes.Contains(GetNodeType(tNode)))
                    {
                        if (RibbonConverter.GetParentName(node, out string targetIdent))
                        {
                            // Finds the hosting element in the output document by the link's
                            // parent-name and replaces its children with the tree node's children,
                            // in tree order. Separators among those children are not written.
                            if (node.OwnerDocument.SelectSingleNode("//section[@type='hosting-elements']/*[@ident='" + targetIdent + "']") is XmlElement hostingElem)
                            {
                                hostingElem.RemoveAllChildNodes();
                                foreach (var subTreeNode in tNode.Nodes)
                                {
                                    if (subTreeNode is TreeNodeAS subTreeNodeAs)
                                    {

                                        if (subTreeNodeAs.Tag is XmlElement subTreeElem)
                                        {
                                            var subNode = parent.OwnerDocument.ImportNode(subTreeElem, false) as XmlElement;
                                            subNode.RemoveAttribute(uncustomizeableAttribute);
                                            subNode.RemoveAttribute(unresizeableAttribute);
                                            hostingElem.AppendChild(subNode);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        BuildXMLRecursive(tNode.Nodes, node);
                    }
                }
                else if (IsSeparatorNode(tNode))
                {
                    addSeparator = true;
                }
            }
            return;
        }

        /// <summary>
        /// Returns a deep clone with all children removed and without begin-group. Only the
        /// attributes stay, because tree nodes represent children and separators. The clone stays
        /// in the source element's document.
        /// </summary>
        private XmlElement CloneAndStripXmlElement(XmlElement sourceNode)
        {
            if (sourceNode == null)
            {
                return null;
            }

            var returnNode = sourceNode.Clone() as XmlElement;

            if (returnNode != null)
            {
                for (int i = returnNode.ChildNodes.Count - 1; i >= 0; i--)
                {
                    returnNode.RemoveChild(returnNode.ChildNodes.Item(i));
                }
                returnNode.RemoveAttribute("begin-group");
                return returnNode;
            }
            return null;
        }
        /// <summary>
        /// Recomputes which buttons and menu items apply to the node just selected. Both trees
        /// share one set of controls. Move up and down are offered only in the current tree, only
        /// when a neighbour exists on the same level, and never for radio-group items.
        /// </summary>
        private void TreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (!(sender is TreeView tree))
            {
                // A sender that is not a tree disables every edit control.
                addToolStripMenuItem.Enabled = buttonAdd.Enabled = renameToolStripMenuItem.Enabled = buttonRename.Enabled = addNewSeparatorToolStripMenuItem.Enabled = moveDownToolStripMenuItem.Enabled = buttonMoveDown.Enabled = moveUpToolStripMenuItem.Enabled = buttonMoveUp.Enabled = removeToolStripMenuItem.Enabled = buttonDelete.Enabled = false;
                menuButtonNew.Enabled = false;
                return;
            }

            
            bool isCurrentTree = tree == treeViewCurrent;
            var xmlElem = (e.Node?.Tag as XmlElement) ?? null;
            SetControlStatus(isCurrentTree, e.Node == null, xmlElem);

            if (!isCurrentTree)
            {
                moveUpToolStripMenuItem.Enabled = buttonMoveUp.Enabled = false;
                moveDownToolStripMenuItem.Enabled = buttonMoveDown.Enabled = false;
                return;
            }

            TreeNodeAS tSelectedNode = treeViewCurrent.SelectedNode as TreeNodeAS;
            {
                bool radioGroup = false;
                // Radio-group membership is stored on the command that the link's parent-name
                // refers to.
                XmlElement linkParentElement = GetLinkParent(tSelectedNode?.Tag as XmlElement);
                if (linkParentElement != null)
                {
                    radioGroup = RibbonConverter.GetRadioGroup(linkParentElement, out int radioGroupInt);
                }

                if (tree.GetPreviousNodeOnLevel(tSelectedNode, true) == null || radioGroup)
                {
                    moveUpToolStripMenuItem.Enabled = buttonMoveUp.Enabled = false;
                }
                else
                {
                    moveUpToolStripMenuItem.Enabled = buttonMoveUp.Enabled = isCurrentTree && !radioGroup;
                }
                if (tree.GetNextNodeOnLevel(tSelectedNode, true) == null || radioGroup)
                {
                    moveDownToolStripMenuItem.Enabled = buttonMoveDown.Enabled = false;
                }
                else
                {
                    moveDownToolStripMenuItem.Enabled = buttonMoveDown.Enabled = isCurrentTree && !radioGroup;
                }


            }
        }

        /// <summary>
        /// Both trees share the buttons, so focusing a tree reruns the selection logic for its
        /// selected node and the buttons follow the tree that has focus.
        /// </summary>
        private void TreeView_GotFocus(object sender, EventArgs e)
        {
            var treeView = sender as TreeView;

            if (treeView != null)
            {
                TreeView_AfterSelect(treeView, new TreeViewEventArgs(treeView.SelectedNode));
            }
        }

        /// <summary>
        /// Selects the node under any mouse button, because a tree view does not move its selection
        /// on a right click. It then records the node's parent-name, or else its ident, for the
        /// context menu.
        /// </summary>
        private void TreeView_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            e.Node.TreeView.SelectedNode = e.Node;
            if (e.Button == MouseButtons.Right)
            {
                var xmlElem = (e.Node?.Tag as XmlElement) ?? null;
                if (xmlElem != null)
                {
                    if (RibbonConverter.GetParentName(xmlElem, out string ident) || RibbonConverter.GetIdent(xmlElem, out ident))
                    {
                        contextMenuIdent = ident;
                    }
                    else
                    {
                        contextMenuIdent = "";
                    }
                }
                else
                {
                    contextMenuIdent = "";
                }
                contextMenuStripRightClick.Show(sender as Control, e.Location);
            }
        }

        /// <summary>
        /// Starts a move drag for the left button only. Uncustomizeable nodes, and source-tree
        /// nodes without an XML element, are just selected.
        /// </summary>
        private void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            TreeView tree = sender as TreeView;
            var tn = e.Item as TreeNodeAS;

            if (tn == null || IsUncustomizeable(tn.Tag as XmlElement) || (tree == treeViewSource && !(tn.Tag is XmlElement)))
            {
                if (e.Item is TreeNodeAS tn2)
                {
                    tree.SelectedNode = tn2;
                }
                return;
            }
            tree.SelectedNode = e.Item as TreeNodeAS;
            // The node itself is the drag data. DragOver and DragDrop read it back with
            // GetData(typeof(TreeNodeAS)).
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Decides whether a drop on the node under the cursor is allowed and draws an insertion
        /// line above or below it. Drops go only into the current tree. Pages go onto pages. Groups
        /// go onto groups or, as first child, onto a page. Links may not go onto a page or onto
        /// their own group. Sub-item and button-group links also may not go onto a deeper node.
        /// </summary>
        private void TreeView_DragOver(object sender, DragEventArgs e)
        {
            bool scrolltree = true;
            try
            {
                var sentBy = sender as TreeView;
                var tnTarget = sentBy?.PointToClient(new Point(e.X, e.Y)) ?? new Point(-1, -1);
                TreeNodeAS currentTarget;
                if (sentBy != treeViewSource && ((currentTarget = sentBy?.GetNodeAt(tnTarget) as TreeNodeAS) is TreeNodeAS && e.Data?.GetData(typeof(TreeNodeAS)) is TreeNodeAS dragged && dragged != currentTarget))
                {
                    e.Effect = DragDropEffects.Move;
                    var targetType = GetNodeType(currentTarget);
                    var draggedNodeType = GetNodeType(dragged);


                    bool isPreviewTopEnabled = true;
                    switch (draggedNodeType)
                    {
                        case RibbonType.RibbonPage:
                            if (targetType != RibbonType.RibbonPage)
                            {
                                e.Effect = DragDropEffects.None;
                                currentDragTargetNode = currentTarget;
                                return;
                            }
                            break;
                        case RibbonType.RibbonPageGroup:
                            switch (targetType)
                            {

                                case RibbonType.RibbonPageGroup:
                                    break;
                                case RibbonType.RibbonPage:
                                    // Dropping a group on a page inserts it as the page's first
                                    // child, so no above/below line is offered.
                                    isPreviewTopEnabled = false;
                                    break;
                                default:
                                    e.Effect = DragDropEffects.None;
                                    currentDragTargetNode = currentTarget;
                                    return;
                            }
                            break;
                        case RibbonType.Error:
                        case RibbonType.RibbonButtonLink:
                        case RibbonType.RibbonStaticItemLink:
                        case RibbonType.RibbonCheckButtonLink:
                        case RibbonType.RibbonEditItemLink:
                            switch (targetType)
                            {
                                case RibbonType.RibbonPage:
                                    e.Effect = DragDropEffects.None;
                                    currentDragTargetNode = currentTarget;
                                    return;
                                case RibbonType.RibbonPageGroup:
                                    isPreviewTopEnabled = false;
                                    if (currentTarget == dragged.Parent)
                                    {
                                        e.Effect = DragDropEffects.None;
                                        currentDragTargetNode = currentTarget;
                                        return;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case RibbonType.RibbonButtonGroupLink:
                        case RibbonType.RibbonSubItemLink:
                            switch (targetType)
                            {
                                case RibbonType.RibbonPage:
                                    e.Effect = DragDropEffects.None;
                                    currentDragTargetNode = currentTarget;
                                    return;
                                case RibbonType.RibbonPageGroup:
                                    isPreviewTopEnabled = false;
                                    if (currentTarget == dragged.Parent)
                                    {
                                        e.Effect = DragDropEffects.None;
                                        currentDragTargetNode = currentTarget;
                                        return;
                                    }
                                    break;
                                default:
                                    // Keeps container links from being dropped beside a node that
                                    // is nested deeper than they are, such as a child of another
                                    // container.
                                    if (currentTarget.Level > dragged.Level)
                                    {
                                        e.Effect = DragDropEffects.None;
                                        currentDragTargetNode = currentTarget;
                                        return;
                                    }
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    // Cleared so that the finally does not repaint on every mouse move. Repainting
                    // happens below, only when the line changes.
                    scrolltree = false;
                    NativeMethods.Scroll(sentBy);

                    // Returns without redrawing when the target is unchanged and the cursor is in
                    // the same half, or whenever only the bottom line is allowed.
                    if (currentDragTargetNode == currentTarget)
                    {
                        // The upper half of the node means "insert before". For example, with Top
                        // 100 and Height 20, Y 105 gives 5 < 10, which is top, while Y 112 gives
                        // bottom.
                        if (tnTarget.Y - currentTarget.Bounds.Top < currentTarget.Bounds.Height / 2)
                        {
                            if (previewTop || !isPreviewTopEnabled)
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (!previewTop || !isPreviewTopEnabled)
                            {
                                return;
                            }
                        }
                    }

                    currentDragTargetNode = currentTarget;

                    // Repaints the form to erase the previous line before the new one is drawn.
                    this.Refresh();

                    using (Graphics g = sentBy.CreateGraphics())
                    {
                        previewTop = isPreviewTopEnabled && tnTarget.Y - currentTarget.Bounds.Top < currentTarget.Bounds.Height / 2;
                        // Draws a line across the node's top or bottom edge, then short vertical
                        // marks at both ends, three and five pixels tall.
                        g.DrawLine(Pens.Black, currentTarget.Bounds.Left, (previewTop) ? currentTarget.Bounds.Top : currentTarget.Bounds.Bottom, currentTarget.Bounds.Right, (previewTop) ? currentTarget.Bounds.Top : currentTarget.Bounds.Bottom);
                        g.DrawLine(Pens.Black, currentTarget.Bounds.Left + 1, ((previewTop) ? currentTarget.Bounds.Top : currentTarget.Bounds.Bottom) - 1, currentTarget.Bounds.Left + 1, ((previewTop) ? currentTarget.Bounds.Top : currentTarget.Bounds.Bottom) + 1);
                        g.DrawLine(Pens.Black, currentTarget.Bounds.Left, ((previewTop) ? currentTarget.Bounds.Top : currentTarget.Bounds.Bottom) - 2, currentTarget.Bounds.Left, ((previewTop) ? currentTarget.Bounds.Top : currentTarget.Bounds.Bottom) + 2);
                        g.DrawLine(Pens.Black, currentTarget.Bounds.Right - 1, ((previewTop) ? currentTarget.Bounds.Top : currentTarget.Bounds.Bottom) - 1, currentTarget.Bounds.Right - 1, ((previewTop) ? currentTarget.Bounds.Top : currentTarget.Bounds.Bottom) + 1);
                        g.DrawLine(Pens.Black, currentTarget.Bounds.Right, ((previewTop) ? currentTarget.Bounds.Top : currentTarget.Bounds.Bottom) - 2, currentTarget.Bounds.Right, ((previewTop) ? currentTarget.Bounds.Top : currentTarget.Bounds.Bottom) + 2);
                    }
                }
                else
                {
                    // The cursor is over the source tree, over no node, or over the dragged node
                    // itself.
                    e.Effect = DragDropEffects.None;
                }
            }
            finally
            {
                if (scrolltree)
                    this.Refresh();
            }

        }

        /// <summary>
        /// Performs the drop that DragOver allowed. A node from the source tree is deep-cloned, so
        /// the source keeps it. A node from the same tree is moved. Where it lands depends on both
        /// node types and on previewTop from the last DragOver.
        /// </summary>
        private void TreeView_DragDrop(object sender, DragEventArgs e)
        {
            TreeView sentBy = sender as TreeView;
            try
            {
                sentBy.BeginUpdate();
                Point tnTarget = sentBy.PointToClient(new Point(e.X, e.Y));
                TreeNodeAS currentTarget;
                TreeNodeAS dragged;
                if ((currentTarget = sentBy.GetNodeAt(tnTarget) as TreeNodeAS) is TreeNodeAS && !((dragged = e.Data?.GetData(typeof(TreeNodeAS)) as TreeNodeAS) is null))
                {
                    e.Effect = DragDropEffects.Move;
                    RibbonType currentTargetType = GetNodeType(currentTarget);
                    RibbonType draggedNodeType = GetNodeType(dragged);

                    TreeNodeAS newNode = null;

                    // A cross-tree drop copies the node. DeepCloneTreeNode gives pages and groups
                    // fresh idents so that copies do not collide.
                    if (sentBy != dragged.TreeView)
                    {
                        if (!DeepCloneTreeNode(dragged, out newNode))
                        {
                            e.Effect = DragDropEffects.None;
                            return;
                        }

                        //store collapsed state
                        try
                        {
                            // Both lists come from the same traversal of trees with the same
                            // shape, so equal indices refer to matching nodes.
                            List<TreeNode> oldNodeList = dragged.GetAllNodes();
                            List<TreeNode> newNodeList = newNode.GetAllNodes();
                            for (int i = 0; i < oldNodeList.Count - 1; i++)
                            {
                                if (oldNodeList[i].IsExpanded)
                                {
                                    newNodeList[i].Expand();
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        newNode = dragged;
                        dragged.Remove();
                    }

                    switch (draggedNodeType)
                    {
                        case RibbonType.RibbonPage:
                            if (previewTop)
                            {
                                sentBy.Nodes.Insert(currentTarget.Index, newNode);
                            }
                            else
                            {
                                sentBy.Nodes.Insert(currentTarget.Index + 1, newNode);
                            }
                            break;
                        case RibbonType.RibbonPageGroup:
                            switch (currentTargetType)
                            {
                                case RibbonType.RibbonPage:
                                    // A group dropped on a page becomes that page's first group.
                                    currentTarget.Nodes.Insert(0, newNode);
                                    break;
                                case RibbonType.RibbonPageGroup:
                                    if (previewTop)
                                    {
                                        currentTarget.Parent.Nodes.Insert(currentTarget.Index, newNode);
                                    }
                                    else
                                    {
                                        currentTarget.Parent.Nodes.Insert(currentTarget.Index + 1, newNode);
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case RibbonType.Error:
                        case RibbonType.RibbonButtonLink:
                        case RibbonType.RibbonStaticItemLink:
                        case RibbonType.RibbonCheckButtonLink:
                        case RibbonType.RibbonButtonGroupLink:
                        case RibbonType.RibbonEditItemLink:
                        case RibbonType.RibbonSubItemLink:
                            switch (currentTargetType)
                            {
                                case RibbonType.Error:
                                case RibbonType.RibbonButtonLink:
                                case RibbonType.RibbonStaticItemLink:
                                case RibbonType.RibbonCheckButtonLink:
                                case RibbonType.RibbonEditItemLink:
                                    if (previewTop)
                                    {
                                        currentTarget.Parent.Nodes.Insert(currentTarget.Index, newNode);
                                    }
                                    else
                                    {
                                        currentTarget.Parent.Nodes.Insert(currentTarget.Index + 1, newNode);
                                    }
                                    break;
                                case RibbonType.RibbonButtonGroupLink:
                                case RibbonType.RibbonSubItemLink:
                                    {
                                        // A plain link dropped on the lower half of an empty
                                        // container link goes inside it. Otherwise it lands before
                                        // or after the container, as on any link.
                                        if (draggedNodeType != RibbonType.RibbonButtonGroupLink && draggedNodeType != RibbonType.RibbonSubItemLink
                                            && currentTarget.AllowChildren && currentTarget.Nodes.Count == 0 && !previewTop)
                                        {
                                            currentTarget.Nodes.Insert(0, newNode);
                                        }
                                        else if (previewTop)
                                        {
                                            currentTarget.Parent.Nodes.Insert(currentTarget.Index, newNode);
                                        }
                                        else
                                        {
                                            currentTarget.Parent.Nodes.Insert(currentTarget.Index + 1, newNode);
                                        }
                                        break;
                                    }
                                case RibbonType.RibbonPageGroup:
                                    if (dragged.Parent == currentTarget)
                                    {
                                        e.Effect = DragDropEffects.None;
                                        return;
                                    }
                                    // A link dropped on a group becomes that group's first item.
                                    currentTarget.Nodes.Insert(0, newNode);
                                    break;
                                default:
                                    return;
                            }
                            break;
                        default:
                            return;
                    }
                    sentBy.SelectedNode = newNode;
                    sentBy.Focus();
                    newNode.Text = newNode.Text; // updates the node text width according to its bold/nonbold font
                    changed = true;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            finally
            {
                // The finally also runs on the early returns, so the insertion line is erased,
                // updates resume and the target memory resets.
                this.Refresh();
                sentBy?.EndUpdate();
                currentDragTargetNode = null;

            }
        }

        /// <summary>
        /// Opens the shared context menu on a right click in a list view.
        /// </summary>
        private void View_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (sender is ListView view)
            {
                if (e.Button == MouseButtons.Right)
                {
                    var item = view.GetItemAt(e.X, e.Y);
                    contextMenuStripRightClick.Show(sender as Control, e.Location);
                }
            }
        }

        /// <summary>
        /// Treats a single list-view selection like a source-tree selection: add is allowed, move
        /// is not. It records the row's ident, or else its parent-name, for the context menu.
        /// </summary>
        private void View_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender is ListView view)
            {
                if (view.SelectedItems.Count != 1)
                {
                    return;
                }
                var item = view.SelectedItems[0];
                if (item == null)
                {
                    return;
                }
                var tag = item.Tag as XmlElement;
                SetControlStatus(false, false, tag);
                moveUpToolStripMenuItem.Enabled = buttonMoveUp.Enabled = false;
                moveDownToolStripMenuItem.Enabled = buttonMoveDown.Enabled = false;
                contextMenuIdent = "";
                if (!RibbonConverter.GetIdent(tag, out contextMenuIdent))
                {
                    RibbonConverter.GetParentName(tag, out contextMenuIdent);
                }
            }
        }

        /// <summary>
        /// Builds the layout XML into RibbonConfig. closeForm lets FormClosing pass, and setting
        /// DialogResult closes the modal form.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {

            string res = BuildXML();

            RibbonConfig = res;

            closeForm = true;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Asks before discarding only when something changed. No is the default button. Answering
        /// No keeps the form open.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            if (changed && MessageBox.Show(RibbonTranslations.discardChangesTranslation, RibbonTranslations.discardChangesCaptionTranslation, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            closeForm = true;
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Adds the selected source node next to or into the current selection. AddNode repeats the
        /// enable check.
        /// </summary>
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            GetSourceNode(out TreeNodeAS targetNode, out RibbonType parentType);

            AddNode(targetNode);
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            RemoveNode();
        }

        private void ButtonMoveUp_Click(object sender, EventArgs e)
        {
            if (GetTargetNode(out TreeNodeAS targetNode, out _))
            {
                MoveNode(targetNode, true);
            }
        }

        private void ButtonMoveDown_Click(object sender, EventArgs e)
        {
            if (GetTargetNode(out TreeNodeAS targetNode, out _))
            {
                MoveNode(targetNode, false);
            }
        }

        private void ButtonRename_Click(object sender, EventArgs e)
        {
            RenameNode();
        }

        /// <summary>
        /// After confirmation, rebuilds the current tree from the source XML. All custom layout and
        /// custom-map shortcuts are dropped, and the reset counts as a change.
        /// </summary>
        private void ButtonResetAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(RibbonTranslations.resetAllMessageTranslation, RibbonTranslations.resetAllCaptionTranslation, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            if (ribbonXMLSource != null)
            {
                InitializeCurrentTreeView(ribbonXMLSource);
                if (treeViewCurrent.Nodes.Count > 0)
                {
                    treeViewCurrent.SelectedNode = treeViewCurrent.Nodes[0];
                }
                changed = true;
            }
        }

        /// <summary>
        /// The shortcut dialog sets RibbonConfig on success, and the current tree is rebuilt from
        /// it so the new shortcuts show in node names.
        /// </summary>
        private void ButtonAssignShortcuts_Click(object sender, EventArgs e)
        {
            if (ShowCustomizeShortcutDialog(null) == DialogResult.OK)
            {
                InitializeCurrentTreeView(RibbonConfig);
            }
        }

        /// <summary>
        /// Rebuilds the current tree while short_cut_dic points at the custom map, then switches
        /// it back to the default map.
        /// </summary>
        private bool InitializeCurrentTreeView(string ribbonXml)
        {
            // Cleared first, so shortcuts missing from the new XML do not linger in names.
            custom_short_cut_dic.Clear();
            short_cut_dic = custom_short_cut_dic;
            bool result = InitializeTreeView(treeViewCurrent, ribbonXml);
            short_cut_dic = default_short_cut_dic;
            return result;
        }

        /// <summary>
        /// Toggles between two language keys. The constructor removes its button from the form.
        /// </summary>
        private void ButtonChangeLanguageKey_Click(object sender, EventArgs e)
        {
            if (CurrentLanguageKey == "DE")
            {
                TranslateForm("ENUS");
            }
            else
            {
                TranslateForm("DE");
            }
        }

        /// <summary>
        /// Tree mode rebuilds the source tree from the original XML and then reapplies the current
        /// shortcuts, because the rebuild replaced docSource. Flat mode lists the commands
        /// alphabetically instead.
        /// </summary>
        private void ComboBoxSourceMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
            {
                return;
            }
            if (comboBoxSourceMode.SelectedItem.ToString() == RibbonTranslations.modeTreeViewTranslation)
            {
                InitializeTreeView(treeViewSource, ribbonXMLSource);
                ApplyShortcutsfromCurrentXML();
            }
            else
            {
                InitializeCommandView(ribbonXMLSource, treeViewSource, false);
            }
        }
        /// <summary>
        /// Ignored while SetControlStatus sets the checkbox to mirror the selection.
        /// </summary>
        private void CheckBoxLargeSymbol_CheckedChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
            {
                return;
            }
            HandleLargeItemStateChange();
        }

        private void ButtonImport_Click(object sender, EventArgs e)
        {
            ImportRibbonConfig();
        }

        private void ButtonExport_Click(object sender, EventArgs e)
        {
            ExportRibbonConfig();
        }

        private void AddToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetSourceNode(out TreeNodeAS sourceNode, out _);

            AddNode(sourceNode);
        }

        private void RemoveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveNode();
        }

        /// <summary>
        /// The menu item checks the button's state because the two are kept in step by
        /// TreeView_AfterSelect.
        /// </summary>
        private void MoveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (buttonMoveUp.Enabled)
            {
                if (GetTargetNode(out TreeNodeAS targetNode, out _))
                {
                    MoveNode(targetNode, true);
                }
            }
        }

        private void MoveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (buttonMoveDown.Enabled)
            {
                if (GetTargetNode(out TreeNodeAS targetNode, out _))
                {
                    MoveNode(targetNode, false);
                }
            }
        }

        private void ResetNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetNode();
        }

        private void RenameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RenameNode();
        }

        /// <summary>
        /// Opens the shortcut dialog with the right-clicked command preselected.
        /// </summary>
        private void AssignShortcutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ShowCustomizeShortcutDialog(contextMenuIdent) == DialogResult.OK)
            {
                InitializeCurrentTreeView(RibbonConfig);
            }
        }

        /// <summary>
        /// Creates a page named with the translated "new page" text. It is inserted after the page
        /// that contains the current selection, or appended when nothing is selected. It is then
        /// selected and counts as a change.
        /// </summary>
        private void NewPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CreateNewPageNode(out TreeNodeAS newPageNode))
                {
                    return;
                }
                if (GetTargetNode(out TreeNodeAS targetNode, out RibbonType targetType))
                {
                    // Climbs from the selection to its page node, reading each ancestor's type
                    // from its Tag.
                    while (targetType != RibbonType.RibbonPage || targetNode == null)
                    {
                        targetNode = targetNode.Parent;
                        targetType = RibbonTypeConverter.GetRibbonType((targetNode?.Tag as XmlElement)?.Name);
                    }
                    treeViewCurrent.Nodes.Insert((targetNode != null) ? targetNode.Index + 1 : treeViewCurrent.Nodes.Count, newPageNode);
                }
                else
                {
                    treeViewCurrent.Nodes.Add(newPageNode);
                }
                SetTreeNodeName(newPageNode, false, false);
                treeViewCurrent.SelectedNode = newPageNode;
                treeViewCurrent.Focus();
                changed = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates a group and places it after the selected group, or appends it to the selected
        /// page. For any deeper selection, the nearest group or page ancestor decides which.
        /// </summary>
        private void NewGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (GetTargetNode(out TreeNodeAS parentNode, out RibbonType parentType))
                {
                    while ((parentType != RibbonType.RibbonPage && parentType != RibbonType.RibbonPageGroup) || parentNode == null)
                    {
                        parentNode = parentNode.Parent;
                        parentType = RibbonTypeConverter.GetRibbonType((parentNode?.Tag as XmlElement)?.Name);
                    }
                    if (parentNode == null)
                    {
                        return;
                    }
                    if (!CreateNewGroupNode(out TreeNodeAS newGroupNode))
                    {
                        return;
                    }
                    if (parentType == RibbonType.RibbonPageGroup)
                    {
                        parentNode.Parent.Nodes.Insert((parentNode != null) ? parentNode.Index + 1 : parentNode.Parent.Nodes.Count, newGroupNode);
                    }
                    else if (parentType == RibbonType.RibbonPage)
                    {
                        parentNode.Nodes.Add(newGroupNode);
                    }
                    SetTreeNodeName(newGroupNode, false, false);
                    treeViewCurrent.SelectedNode = newGroupNode;
                    treeViewCurrent.Focus();
                    changed = true;
                }
            }
            catch (Exception)
            {
            }
        }
        
        private void SeparatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddSeparator();            
        }


        /// <summary>
        /// Runs once the form is visible. Reassigning each node's text re-measures it with its
        /// final font, including bold custom captions.
        /// </summary>
        private void RibbonAndStatusBarCustomizationForm_Shown(object sender, EventArgs e)
        {
            try
            {
                treeViewSource.BeginUpdate();
                TreeNode[] allNodes = treeViewSource.GetAllNodes().ToArray();
                foreach (TreeNode tn in allNodes)
                {
                    tn.Text = tn.Text;
                }

                treeViewCurrent.BeginUpdate();
                allNodes = treeViewCurrent.GetAllNodes().ToArray();
                foreach (TreeNode tn in allNodes)
                {
                    tn.Text = tn.Text;
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                treeViewCurrent.EndUpdate();
                treeViewSource.EndUpdate();
            }
        }

        /// <summary>
        /// Closing through the window frame takes the Cancel path, so unsaved changes prompt. If
        /// the user keeps them, closing is cancelled.
        /// </summary>
        private void RibbonAndStatusBarCustomizationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!closeForm)
            {
                ButtonCancel_Click(buttonCancel, null);

                if (!closeForm)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Copies a source node into the current tree relative to the current selection. With
        /// nothing selected, only pages are added, at the end. Links go after a selected link, into
        /// a selected group, into or beside a container link, or into the first group of the first
        /// page at or after a selected page that has groups. Pages go after the enclosing page.
        /// Groups go after the enclosing group or into the page.
        /// </summary>
        private void AddNode(TreeNode tn)
        {
            if (!(buttonAdd.Enabled && tn != null && tn.Tag is XmlElement xmlElem && RibbonConverter.GetRibbonType(xmlElem, out RibbonType sourceType)))
            {
                return;
            }

            GetTargetNode(out TreeNodeAS currentTargetNode, out RibbonType currentTargetType);

            if (!DeepCloneTreeNode(tn, out var newNode))
            {
                return;
            }

            if (currentTargetNode == null)
            {
                if (sourceType == RibbonType.RibbonPage)
                {
                    treeViewCurrent.Nodes.Add(newNode);
                    treeViewCurrent.SelectedNode = newNode;
                    changed = true;
                }
                return;
            }

            try
            {
                switch (sourceType)
                {
                    case RibbonType.RibbonButtonLink:
                    case RibbonType.RibbonStaticItemLink:
                    case RibbonType.RibbonCheckButtonLink:
                    case RibbonType.RibbonButtonGroupLink:
                    case RibbonType.RibbonEditItemLink:
                    case RibbonType.RibbonSubItemLink:
                        {
                            switch (currentTargetType)
                            {
                                case RibbonType.RibbonButtonLink:
                                case RibbonType.RibbonCheckButtonLink:
                                case RibbonType.RibbonEditItemLink:
                                    currentTargetNode.Parent?.Nodes?.Insert(currentTargetNode.Index + 1, newNode);
                                    break;
                                case RibbonType.RibbonPageGroup:
                                    currentTargetNode.Nodes?.Add(newNode);
                                    break;
                                case RibbonType.RibbonButtonGroupLink:
                                case RibbonType.RibbonSubItemLink:
                                    if (sourceType == RibbonType.RibbonSubItemLink || sourceType == RibbonType.RibbonButtonGroupLink)
                                    {
                                        currentTargetNode.Parent?.Nodes?.Insert(currentTargetNode.Index + 1, newNode);
                                    }
                                    else
                                    {
                                        currentTargetNode.Nodes?.Add(newNode);
                                    }
                                    break;
                                case RibbonType.RibbonPage:
                                    // Walks forward over pages without groups. For example, with
                                    // pages A (empty) and B (two groups) and A selected, the link
                                    // lands in B's first group.
                                    while (currentTargetNode != null && currentTargetNode.Nodes?.Count == 0)
                                    {
                                        currentTargetNode = treeViewCurrent.GetNextNodeOnLevel(currentTargetNode);
                                    }
                                    if (currentTargetNode?.Nodes?.Count > 0)
                                    {
                                        currentTargetNode.Nodes[0].Nodes.Add(newNode);
                                        break;
                                    }
                                    return;
                                default:
                                    return;
                            }
                            break;
                        }
                    case RibbonType.RibbonPage:
                        {
                            // Climbs to the page that encloses the selection and inserts the new
                            // page after it at the top level.
                            while (currentTargetNode != null && currentTargetType != RibbonType.RibbonPage)
                            {
                                currentTargetNode = currentTargetNode.Parent;
                                currentTargetType = GetNodeType(currentTargetNode);
                            }
                            if (currentTargetNode == null)
                            {
                                return;
                            }
                            currentTargetNode.TreeView.Nodes.Insert(currentTargetNode.Index + 1, newNode);
                            break;
                        }
                    case RibbonType.RibbonPageGroup:
                        {
                            while (currentTargetType != RibbonType.RibbonPage && currentTargetType != RibbonType.RibbonPageGroup)
                            {
                                currentTargetNode = currentTargetNode.Parent;
                                currentTargetType = GetNodeType(currentTargetNode);
                            }
                            if (currentTargetNode == null)
                            {
                                return;
                            }
                            if (currentTargetType == RibbonType.RibbonPageGroup)
                            {
                                currentTargetNode.Parent.Nodes.Insert(currentTargetNode.Index + 1, newNode);
                                break;
                            }
                            if (currentTargetType == RibbonType.RibbonPage)
                            {
                                currentTargetNode.Nodes.Add(newNode);
                                break;
                            }
                            return;
                        }
                    default:
                        return;
                }
            }
            catch (Exception)
            {
                return;
            }
            treeViewCurrent.SelectedNode = newNode;
            treeViewCurrent.Focus();
            changed = true;
        }

        /// <summary>
        /// Removes the selected node with its subtree. The tree picks a new selection, and
        /// AfterSelect is called so the buttons match it.
        /// </summary>
        private void RemoveNode()
        {
            if (buttonDelete.Enabled && GetTargetNode(out TreeNodeAS targetNode, out _))
            {
                targetNode.Remove();
                TreeView_AfterSelect(treeViewCurrent, new TreeViewEventArgs(treeViewCurrent.SelectedNode));
                treeViewCurrent.Focus();
                changed = true;
            }
        }

        /// <summary>
        /// Opens the rename dialog prefilled with the current display name. That name is the custom
        /// caption, else the translation of the ident or parent-name, else the translation of
        /// text-id. A non-blank, different result is stored as custom-caption and the node turns
        /// bold.
        /// </summary>
        private void RenameNode()
        {
            if (!buttonRename.Enabled)
            {
                return;
            }
            if (!(GetTargetNode(out TreeNodeAS targetNode, out RibbonType nodeType) && (linkTypes.Contains(nodeType) || nodeType == RibbonType.RibbonPageGroup || nodeType == RibbonType.RibbonPage)))
            {
                return;
            }
            if (!(targetNode.Tag is XmlElement xmlElem))
            {
                return;
            }

            if (!RibbonConverter.GetIdent(xmlElem, out string caption) && !RibbonConverter.GetParentName(xmlElem, out caption))
            {
                return;
            }
            if (!RibbonConverter.GetCustomCaption(xmlElem, out string itemName) && !TranslateString(caption, out itemName) && RibbonConverter.GetTextID(xmlElem, out string textID))
            {
                TranslateString(textID, itemName, out itemName);
            }
            CustomizeRenameForm customizeRenameForm = new CustomizeRenameForm(itemName, helpFunction);
            customizeRenameForm.TranslateForm(this[CurrentLanguageKey]);
            if (customizeRenameForm.ShowDialog() == DialogResult.OK && customizeRenameForm.ItemName != itemName && !string.IsNullOrWhiteSpace(customizeRenameForm.ItemName))
            {
                RibbonConverter.GetRibbonType(xmlElem.ParentNode as XmlElement, out RibbonType parentType);
                xmlElem.SetAttribute("custom-caption", customizeRenameForm.ItemName);
                MakeBoldFont(targetNode);
                SetTreeNodeName(targetNode, false, true);
                treeViewCurrent.Focus();
                changed = true;
            }
        }

        /// <summary>
        /// Does nothing when the node already uses the shared bold font. Otherwise it sets the font
        /// and reassigns the text so the node's width is measured again.
        /// </summary>
        private void MakeBoldFont(TreeNodeAS targetNode)
        {
            if (targetNode != null)
            {
                var singleNodeFont = targetNode.NodeFont;
                if (singleNodeFont != null && (object)singleNodeFont == boldFont)
                {
                    return;
                }
                targetNode.NodeFont = boldFont;
                targetNode.Text = targetNode.Text;
                targetNode.TreeView?.Refresh();
            }
            return;
        }

        /// <summary>
        /// Swaps the node with its neighbour on the same level, or moves it into the neighbour's
        /// parent-level node. jumpCount decides the insert index after removal. For example, with
        /// siblings A, B, C, moving C up inserts it at B's index 1, giving A, C, B. Moving A down
        /// removes it and inserts it at B's new index 0 + 1, giving B, A, C.
        /// </summary>
        private void MoveNode(TreeNodeAS moveNode, bool moveUp)
        {
            try
            {
                if (moveNode?.TreeView == null)
                {
                    return;
                }

                moveNode.TreeView.BeginUpdate();
                changed = true;

                TreeNodeAS tempNode = moveUp ? moveNode.TreeView.GetPreviousNodeOnLevel(moveNode, true) : moveNode.TreeView.GetNextNodeOnLevel(moveNode, true);
                // The neighbour is one level higher, so the node becomes that node's last child.
                if (tempNode.Level == moveNode.Level - 1)
                {
                    moveNode.Remove();
                    tempNode.Nodes.Add(moveNode);
                    return;
                }
                int jumpCount = 0;
                if (tempNode.Parent != moveNode.Parent)
                {
                    // When the neighbour has a different parent, moving up lands after it and
                    // moving down lands before it.
                    jumpCount = moveUp ? 1 : 0;
                }
                else
                {
                    jumpCount = !moveUp ? 1 : 0;
                }

                if (tempNode == null && moveNode.Level == 0)
                {
                    return;
                }

                if (moveNode.Level == 0)
                {
                    treeViewCurrent.Nodes.Remove(moveNode);
                    treeViewCurrent.Nodes.Insert(tempNode.Index + jumpCount, moveNode);
                    return;
                }

                moveNode.Remove();
                tempNode.Parent.Nodes.Insert(tempNode.Index + jumpCount, moveNode);
                return;
            }
            finally
            {
                moveNode?.TreeView?.EndUpdate();
                // Reselects the moved node, including after the early returns, so the buttons
                // refresh for its new position.
                treeViewCurrent.SelectedNode = moveNode;
                treeViewCurrent.Focus();
            }
        }

        /// <summary>
        /// Writes the large-symbol choice into the style attribute of the selected node's element.
        /// Items with an image are large when they have no style, and items without one are small,
        /// so each case stores only what differs from that default. For example, unchecking an item
        /// with an image sets SmallWithText|SmallWithoutText, and checking an item without one sets
        /// Large|SmallWithText.
        /// </summary>
        private void HandleLargeItemStateChange()
        {
            if (!(GetTargetNode(out TreeNodeAS targetNode, out RibbonType targetType) && targetNode.Tag is XmlElement xmlElem))
            {
                return;
            }

            bool setLarge = checkBoxLargeSymbol.Checked;
            bool targetHasImage = targetNode.ImageIndex != -1;
            RibbonConverter.GetRibbonStyle(xmlElem, out RibbonStyle ribbonStyle);

            if (setLarge)
            {
                if (targetHasImage)
                {
                    if (xmlElem.HasAttribute("style"))
                    {
                        xmlElem.RemoveAttribute("style");
                    }
                }
                else
                {
                    xmlElem.SetAttribute("style", RibbonStyleConverter.GetRibbonStyleString(RibbonStyle.Large | RibbonStyle.SmallWithText));
                }
            }
            else
            {
                if (targetHasImage)
                {
                    xmlElem.SetAttribute("style", RibbonStyleConverter.GetRibbonStyleString(RibbonStyle.SmallWithText | RibbonStyle.SmallWithoutText));
                }
                else
                {
                    xmlElem.RemoveAttribute("style");
                }
            }

            SetTreeNodeName(targetNode, false, true);
            treeViewCurrent.Focus();
            changed = true;
            return;
        }

        /// <summary>
        /// Drops the custom caption, resets the font and recomputes the name. AfterSelect then
        /// hides the revert-name entry, since nothing is left to revert.
        /// </summary>
        private void ResetNode()
        {
            if (!(GetTargetNode(out TreeNodeAS targetNode, out RibbonType targetType) && targetNode.Tag is XmlElement xmlElem))
            {
                return;
            }
            xmlElem.RemoveAttribute("custom-caption");

            targetNode.NodeFont = Control.DefaultFont;
            SetTreeNodeName(targetNode, false, true);
            treeViewCurrent.Focus();
            TreeView_AfterSelect(treeViewCurrent, new TreeViewEventArgs(targetNode));
            changed = true;
        }

        /// <summary>
        /// Inserts a separator node after the selected node, under the same parent. A top-level
        /// selection has no parent, so the exception is caught and nothing is added.
        /// </summary>
        private void AddSeparator()
        {
            if (!addNewSeparatorToolStripMenuItem.Enabled)
            {
                return;
            }

            if (GetTargetNode(out TreeNodeAS targetNode, out RibbonType targetType))
            {
                var newSeparatorNode = CreateNewSeparatorNode();
                try
                {
                    targetNode.Parent.Nodes.Insert(targetNode.Index + 1, newSeparatorNode);
                }
                catch (Exception)
                {
                    return;
                }
                newSeparatorNode.TreeView.SelectedNode = newSeparatorNode;
                treeViewCurrent.Focus();
                changed = true;
            }
        }

        /// <summary>
        /// The string Tag marks the node for IsSeparatorNode. GetNodeType reports Error for it.
        /// </summary>
        private static TreeNodeAS CreateNewSeparatorNode()
        {
            return new TreeNodeAS(RibbonTranslations.separatorTranslation)
            {
                AllowChildren = false,
                Tag = separatorTag
            };
        }

        /// <summary>
        /// Creates a page element in docCurrent without attaching it. The tree node holds it until
        /// BuildXML imports it. With newPageCount 3 the ident ends in 3 and the counter becomes 4.
        /// It returns false when no current document exists.
        /// </summary>
        private bool CreateNewPageNode(out TreeNodeAS newPageNode)
        {
            newPageNode = new TreeNodeAS();
            newPageNode.AllowChildren = true;
            var newXmlElem = docCurrent?.CreateElement(RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonPage));
            if (newXmlElem == null)
            {
                return false;
            }
            newXmlElem.SetAttribute("ident", newPageIdent + newPageCount++);
            newXmlElem.SetAttribute("custom-caption", RibbonTranslations.newPageTranslation);
            newXmlElem.SetAttribute(unresizeableAttribute, true.ToString());
            newPageNode.Tag = newXmlElem;
            SetTreeNodeName(newPageNode, newXmlElem, false, false);
            return true;
        }

        /// <summary>
        /// Same as CreateNewPageNode, for a group element with the group prefix and counter.
        /// </summary>
        private bool CreateNewGroupNode(out TreeNodeAS newGroupNode)
        {
            newGroupNode = new TreeNodeAS();
            newGroupNode.AllowChildren = true;
            var newXmlElem = docCurrent?.CreateElement(RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonPageGroup));
            if (newXmlElem == null)
            {
                return false;
            }
            newXmlElem.SetAttribute("ident", newGroupIdent + newGroupCount++);
            newXmlElem.SetAttribute("custom-caption", RibbonTranslations.newGroupTranslation);
            newXmlElem.SetAttribute(unresizeableAttribute, true.ToString());
            newGroupNode.Tag = newXmlElem;
            SetTreeNodeName(newGroupNode, newXmlElem, false, false);
            return true;
        }

        private void SetTreeNodeName(TreeNodeAS node, bool showHierarchy, bool showLargeSymbol)
        {
            SetTreeNodeName(node, node?.Tag as XmlElement, showHierarchy, showLargeSymbol);
        }

        /// <summary>
        /// Sets the node text from the element and turns the node bold when a custom caption
        /// exists. It never removes bold; ResetNode does that itself.
        /// </summary>
        private void SetTreeNodeName(TreeNodeAS node, XmlElement element, bool showHierarchy, bool showLargeSymbol)
        {
            if (node == null)
            {
                return;
            }
            node.Text = GetNodeName(element, showHierarchy, showLargeSymbol);
            if (RibbonConverter.GetCustomCaption(element, out string _))
            {
                MakeBoldFont(node);
            }
        }

        /// <summary>
        /// Builds display text. The base is the custom caption, else the translation of the ident
        /// or parent-name, else the translation of text-id, else the raw key. For example, an
        /// untranslated ident "X" without text-id shows "X", and one with an untranslatable text-id
        /// stays empty. Suffixes follow in order: large-symbol marker, " (shortcut)" from
        /// short_cut_dic, and " - hierarchy".
        /// </summary>
        private string GetNodeName(XmlElement element, bool showHierarchy, bool showLargeSymbol)
        {
            string res = "";
            if (element == null)
            {
                // An element-less node is a separator.
                res = RibbonTranslations.separatorTranslation;
            }
            else
            {
                string key = res;
                if (RibbonConverter.GetCustomCaption(element, out string str))
                {
                    res = str;
                }
                else
                {
                    if (!(RibbonConverter.GetIdent(element, out key) || RibbonConverter.GetParentName(element, out key)))
                    {
                        return res;
                    }
                    if (TranslateString(key, out string translation))
                    {
                        res = translation;
                    }
                    else
                    {
                        if (RibbonConverter.GetTextID(element, out string textID))
                        {
                            if (TranslateString(textID, out textID))
                            {
                                res = textID;
                            }
                        }
                        else
                        {
                            res = key;
                        }
                            
                    }
                }
                if (showLargeSymbol && IsLargeItem(element))
                {
                    res += RibbonAndStatusBarCustomizationForm.largeSymbolString;
                }
                if (key != null && short_cut_dic.ContainsKey(key))
                {
                    res += " (" + short_cut_dic[key] + ")";
                }
                if (HierarchyEnabled && showHierarchy)
                {
                    var hierarchy = GetNodeName_AddHierarchy(element);
                    if (hierarchy != null && !string.IsNullOrWhiteSpace(hierarchy))
                    {
                        res += " - " + hierarchy;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Returns "page : group", or "page : group : host" for commands reached through a sub-item
        /// or button-group host. It finds a link whose parent-name equals the element's ident,
        /// first under the pages section, then anywhere, and reads the idents of that link's parent
        /// and grandparent, translated where possible. It returns "" when no link exists or when
        /// the link sits in the quick-access toolbar.
        /// </summary>
        private string GetNodeName_AddHierarchy(XmlElement element)
        {
            if (element == null)
            {
                return "";
            }
            string typeref = null;
            RibbonConverter.GetIdent(element, out string elemIdent);
            var check1 = element.OwnerDocument.SelectSingleNode("//section[@type='pages']//*[@parent-name='" + elemIdent + "']");
            // Link elements have no ident of their own, so their parent-name is used as the
            // command ident.
            if (check1 == null && string.IsNullOrEmpty(elemIdent))
            {
                RibbonConverter.GetParentName(element, out elemIdent);
                check1 = element.OwnerDocument.SelectSingleNode("//section[@type='pages']//*[@parent-name='" + elemIdent + "']");
            }
            RibbonType check2;
            string linkIdent;
            if (check1 == null)
            {
                if (string.IsNullOrEmpty(elemIdent))
                {
                    return "";
                }
                check1 = element.OwnerDocument.SelectSingleNode("//*[@parent-name='" + elemIdent + "']");
                if (check1 == null)
                {
                    return "";
                }
                check2 = RibbonTypeConverter.GetRibbonType(check1?.ParentNode?.Name);
                if (check2 == RibbonType.QuickAccessToolbar)
                {
                    return "";
                }
                // The link sits inside a host, so the search continues from the link that refers
                // to the host. The host's ident becomes the third part.
                if (check2 == RibbonType.RibbonSubItem || check2 == RibbonType.RibbonButtonGroup)
                {
                    linkIdent = ((check1?.ParentNode as XmlElement)?.GetAttribute("ident"));
                    typeref = linkIdent;
                    check1 = element.OwnerDocument.SelectSingleNode("//*[@parent-name='" + linkIdent + "']");
                }
            }
            if (check1?.ParentNode is XmlElement && check1.ParentNode.ParentNode is XmlElement)
            {
                string ribbonpage = (check1.ParentNode.ParentNode as XmlElement).GetAttribute("ident");
                string rg = (check1.ParentNode as XmlElement).GetAttribute("ident");
                if (TranslateString(ribbonpage, out string transRibbonPage) == false)
                {
                    transRibbonPage = ribbonpage;
                }
                if (TranslateString(rg, out string transRG) == false)
                {
                    transRG = rg;
                }

                if (!string.IsNullOrEmpty(typeref))
                {
                    if (TranslateString(typeref, out string transTyperef) == false)
                    {
                        transTyperef = typeref;
                    }

                    return transRibbonPage + " : " + transRG + " : " + transTyperef;
                }
                return transRibbonPage + " : " + transRG;
            }
            return "";
        }

        private bool GetSourceNode(out TreeNodeAS sourceNode, out RibbonType sourceType)
        {
            return GetNodeFromTree(treeViewSource, out sourceNode, out sourceType);
        }

        private bool GetTargetNode(out TreeNodeAS targetNode, out RibbonType targetType)
        {
            return GetNodeFromTree(treeViewCurrent, out targetNode, out targetType);
        }

        /// <summary>
        /// Returns true whenever a node is selected. resultType stays Error for separators, whose
        /// Tag is not an element.
        /// </summary>
        private bool GetNodeFromTree(TreeViewAS tree, out TreeNodeAS resultNode, out RibbonType resultType)
        {
            resultNode = null;
            resultType = RibbonType.Error;
            if (!(tree?.SelectedNode is TreeNodeAS sel))
            {
                return false;
            }
            resultNode = sel;
            if (resultNode.Tag is XmlElement xmlNode)
            {
                resultType = RibbonTypeConverter.GetRibbonType(xmlNode.Name);
            }
            return true;
        }

        /// <summary>
        /// Returns the element whose ident equals the link's parent-name, the first match anywhere
        /// in the link's document. It returns null when there is no owner document, no parent-name,
        /// no match or an XPath error.
        /// </summary>
        internal static XmlElement GetLinkParent(XmlElement linkNode)
        {
            if (linkNode?.OwnerDocument == null || !RibbonConverter.GetParentName(linkNode, out string parentIdent))
            {
                return null;
            }
            try
            {
                if (linkNode.OwnerDocument.SelectSingleNode("//*[@ident='" + parentIdent + "']") is XmlElement linkParent)
                {
                    return linkParent;
                }
            }
            catch (Exception)
            {

            }
            return null;
        }

        private bool IsLargeItem(TreeNodeAS node)
        {
            return IsLargeItem(node?.Tag as XmlElement);
        }

        /// <summary>
        /// An element is large when its style has the Large flag, or when it has a picture and the
        /// default style. For example, an iconed command without a style attribute is large.
        /// Unresizeable and radio-group items are never reported as large.
        /// </summary>
        private bool IsLargeItem(XmlElement element)
        {
            try
            {
                if (element == null || IsUnresizeable(element) || IsRadioButton(element))
                {
                    return false;
                }
                bool hasPicture = false;
                if (RibbonConverter.GetIdent(element, out string ident) || RibbonConverter.GetParentName(element, out ident))
                {
                    hasPicture = identsWithPictureAssigned.Contains(ident);
                }
                RibbonConverter.GetRibbonStyle(element, out RibbonStyle elementStyle);
                return elementStyle.HasFlag(RibbonStyle.Large) || (hasPicture && elementStyle == RibbonStyle.Default);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// True when the element has a custom caption and its original name can be resolved.
        /// caption receives that name so the revert menu entry can show it.
        /// </summary>
        private bool IsResetable(XmlElement selectedXMLElement, out string caption)
        {
            bool result = true;
            caption = null;
            if (RibbonConverter.GetCustomCaption(selectedXMLElement, out string _))
            {
                if ((RibbonConverter.GetIdent(selectedXMLElement, out string caption2) || RibbonConverter.GetParentName(selectedXMLElement, out caption2)) && !TranslateString(caption2, out caption))
                {
                    if (RibbonConverter.GetTextID(selectedXMLElement, out string textID))
                    {
                        if (TranslateString(textID, out textID))
                        {
                            caption = textID;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Reads the type from the element name of the node's Tag. Null nodes and separators give
        /// Error.
        /// </summary>
        private static RibbonType GetNodeType(TreeNodeAS node)
        {
            if (!(node?.Tag is XmlElement xmlElem))
            {
                return RibbonType.Error;
            }
            
            return RibbonTypeConverter.GetRibbonType(xmlElem.Name);
        }

        private static bool IsUnresizeable(XmlElement element)
        {
            if (element == null)
            {
                return false;
            }
            return element.HasAttribute(unresizeableAttribute);
        }

        private static bool IsUncustomizeable(XmlElement element)
        {
            if (element == null)
            {
                return false;
            }
            return element.HasAttribute(uncustomizeableAttribute);
        }
        private static bool IsUncustomizeable(TreeNodeAS node)
        {
            return (node?.Tag as XmlElement)?.HasAttribute(uncustomizeableAttribute) ?? false;
        }

        private static bool IsSeparatorNode(TreeNodeAS node)
        {
            return node?.Tag is string separatorIdent && separatorIdent == separatorTag;
        }

        /// <summary>
        /// Decides whether the selected source node may be added to the current selection. Pages
        /// can be added when nothing is selected. Separators, radio-group items and uncustomizeable
        /// items cannot. Container links are refused when any ancestor of the target is itself a
        /// container link, which keeps nesting to one level.
        /// </summary>
        private static bool IsAddEnabled(TreeNodeAS sourceNode, TreeNodeAS targetNode)
        {
            var sourceType = GetNodeType(sourceNode);

            if (targetNode == null && sourceType == RibbonType.RibbonPage)
            {
                return true;
            }

            if (IsSeparatorNode(sourceNode) || IsRadioButton(sourceNode) || IsUncustomizeable(sourceNode))
            {
                return false;
            }

            if (sourceType == RibbonType.RibbonSubItemLink || sourceType == RibbonType.RibbonButtonGroupLink)
            {
                var parent = targetNode;
                while (parent?.Parent != null)
                {
                    var parentType = GetNodeType(parent.Parent);
                    if (parentType == RibbonType.RibbonSubItemLink || parentType == RibbonType.RibbonButtonGroupLink)
                    {
                        return false;
                    }
                    parent = parent.Parent;
                }
            }
            return true;
        }

        private static bool IsRadioButton(TreeNodeAS node)
        {
            if (!(node?.Tag is XmlElement xmlElem))
            {
                return false;
            }
            return IsRadioButton(xmlElem);
        }

        /// <summary>
        /// True only for check-button links whose referenced command has a radio group.
        /// </summary>
        private static bool IsRadioButton(XmlElement element)
        {
            if (element == null)
            {
                return false;
            }
            bool result = false;
            RibbonConverter.GetRibbonType(element, out RibbonType elemType);
            if (elemType == RibbonType.RibbonCheckButtonLink)
            {
                if (GetLinkParent(element) is XmlElement parentElem)
                {
                    if (RibbonConverter.GetRadioGroup(parentElem, out int radioGroup))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        private static bool IsShortcutAssignable(TreeNodeAS node)
        {
            return node?.Tag is XmlElement xmlElem && IsShortcutAssignable(xmlElem);
        }

        private static bool IsShortcutAssignable(XmlElement element)
        {
            if (element == null)
            {
                return false;
            }
            if (RibbonConverter.GetRibbonType(element, out RibbonType elemType) && shortcutTypes.Contains(elemType))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lets the user pick a ribbon file, which may be gzip-compressed, and loads it into the
        /// current tree. The filter reads "FluidDraw Ribbon Configurations (*.fdric) | *.fdric"
        /// with the default properties. On failure a message is shown and the previous layout is
        /// restored from the snapshot. Exceptions are swallowed.
        /// </summary>
        private void ImportRibbonConfig()
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = DefaultFileName + " " + DefaultFileType + " (*" + DefaultFileExt + ") | *" + DefaultFileExt;
                string initialDirectory = Path.GetDirectoryName(defaultDirectory);
                if (!string.IsNullOrEmpty(initialDirectory) && Directory.Exists(initialDirectory))
                {
                    openFileDialog.InitialDirectory = initialDirectory;
                }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (File.Exists(openFileDialog.FileName))
                    {
                        string importRibbonXml = ReadFile(openFileDialog.FileName);
                        if (importRibbonXml != null && !string.IsNullOrWhiteSpace(importRibbonXml))
                        {
                            // ribbonXMLCurrent takes the imported text before it is known to
                            // parse.
                            ribbonXMLCurrent = importRibbonXml;
                        }
                        else
                        {
                            return;
                        }
                        if (!InitializeCurrentTreeView(ribbonXMLCurrent))
                        {
                            MessageBox.Show(RibbonTranslations.importFailedTranslation, RibbonTranslations.importFailedCaptionTranslation, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            // The new current document supplies the shortcuts and the numbers for
                            // new idents.
                            ApplyShortcutsfromCurrentXML();
                            CountNewPagesAndGroups(docCurrent);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds the layout XML, parses it into a document and saves it without a BOM, compressed
        /// when useCompression is set. A failed save or a parse error shows the export-failed
        /// message. Errors outside that block are swallowed.
        /// </summary>
        private void ExportRibbonConfig()
        {
            try
            {
                string currentRibbonXml = BuildXML();
                if (currentRibbonXml != null && !string.IsNullOrWhiteSpace(currentRibbonXml))
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = DefaultFileName + " " + DefaultFileType + " (*" + DefaultFileExt + ") | *" + DefaultFileExt;
                    // defaultDirectory is read as a file path, so its name part becomes the
                    // suggested file name.
                    string saveFileName = Path.GetFileNameWithoutExtension(defaultDirectory);
                    string initialDirectory = Path.GetDirectoryName(defaultDirectory);
                    if (!string.IsNullOrEmpty(initialDirectory) && Directory.Exists(initialDirectory))
                    {
                        saveFileDialog.InitialDirectory = initialDirectory;
                    }
                    if (!string.IsNullOrWhiteSpace(saveFileName))
                    {
                        saveFileDialog.FileName = saveFileName;
                    }
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            XmlDocument saveDoc = new XmlDocument();
                            saveDoc.LoadXml(currentRibbonXml);
                            if (!saveDoc.SaveWithoutBOM(saveFileDialog.FileName, useCompression))
                            {
                                throw new Exception();
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show(RibbonTranslations.exportFileFiledMessageTranslation, RibbonTranslations.exportFileFailedCaptionTranslation, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets every edit control for the current selection. Add comes from the source side only,
        /// subject to IsAddEnabled. Rename and the new-item menu work only in the current tree.
        /// Delete is blocked for uncustomizeable items. The shortcut and revert entries follow the
        /// element. The large-symbol checkbox mirrors IsLargeItem.
        /// </summary>
        public void SetControlStatus(bool isCurrentTree, bool isEmptySelection, XmlElement selectedXMLElement)
        {
            GetSourceNode(out TreeNodeAS sourceNode, out RibbonType sourceType);
            GetTargetNode(out TreeNodeAS targetNode, out RibbonType targetType);

            if (isEmptySelection)
            {
                addToolStripMenuItem.Enabled = buttonAdd.Enabled = renameToolStripMenuItem.Enabled = buttonRename.Enabled = addNewSeparatorToolStripMenuItem.Enabled = moveDownToolStripMenuItem.Enabled = buttonMoveDown.Enabled = moveUpToolStripMenuItem.Enabled = buttonMoveUp.Enabled = removeToolStripMenuItem.Enabled = buttonDelete.Enabled = false;
                // With nothing selected, only the new-item menu stays usable in the current tree,
                // so a first page can still be created.
                menuButtonNew.Enabled = isCurrentTree;
                toolStripMenuItemNewGroup.Enabled = false;
            }
            else
            {
                if (isCurrentTree)
                {
                    addToolStripMenuItem.Enabled = buttonAdd.Enabled = false;
                }
                else
                {
                    addToolStripMenuItem.Enabled = buttonAdd.Enabled = IsAddEnabled(sourceNode, targetNode);
                }
                renameToolStripMenuItem.Enabled = buttonRename.Enabled = isCurrentTree && selectedXMLElement != null;

                toolStripMenuItemNewGroup.Enabled = menuButtonNew.Enabled = isCurrentTree;
                removeToolStripMenuItem.Enabled = buttonDelete.Enabled = isCurrentTree && !IsUncustomizeable(selectedXMLElement);
                // Separators can be inserted after links only, and only in the current tree.
                if (isCurrentTree && linkTypes.Contains(targetType))
                {
                    addNewSeparatorToolStripMenuItem.Enabled = true;
                }
                else
                {
                    addNewSeparatorToolStripMenuItem.Enabled = false;                    
                }
                assignShortcutToolStripMenuItem.Enabled = assignShortcutToolStripMenuItem.Visible = toolStripSeparatorAssignShortcut.Visible = IsShortcutAssignable(selectedXMLElement);
                bool resetable = IsResetable(selectedXMLElement, out string translatedString);
                resetNameToolStripMenuItem.Enabled = resetNameToolStripMenuItem.Visible = resetable;
                if (resetable)
                {
                    resetNameToolStripMenuItem.Text = RibbonTranslations.revertNameTranslation.FormatAS(translatedString);
                }
                // The checkbox is set under ignoreEvents so that mirroring the selection does not
                // rewrite the element's style.
                ignoreEvents = true;
                if (selectedXMLElement == null || IsUnresizeable(selectedXMLElement) || !isCurrentTree)
                {
                    checkBoxLargeSymbol.Enabled = checkBoxLargeSymbol.Checked = false;
                }
                else
                {
                    checkBoxLargeSymbol.Enabled = isCurrentTree;
                    checkBoxLargeSymbol.Checked = IsLargeItem(selectedXMLElement);
                }
                ignoreEvents = false;
            }
        }

        /// <summary>
        /// Clones a node's subtree and gives every clone its own shallow copy of its XML element,
        /// so later edits do not reach the source node. Copied pages and groups get fresh idents.
        /// The original ident is kept as text-id so the name still resolves, or the current text is
        /// frozen as a bold custom caption. Any failure returns false.
        /// </summary>
        private bool DeepCloneTreeNode(TreeNode sourceNode, out TreeNodeAS cloneNode)
        {
            cloneNode = null;
            try
            {

                cloneNode = sourceNode.Clone() as TreeNodeAS;
                if (cloneNode == null)
                {
                    return false;
                }

                XmlElement currentElement = null;
                foreach (TreeNodeAS child in cloneNode.GetAllNodes())
                {
                    if (child.Tag is XmlElement xmlElement)
                    {

                        // TreeNode.Clone copies Tag references, so each element is replaced here.
                        // Separator strings stay shared, which is harmless for immutable strings.
                        child.Tag = xmlElement.CloneNode(false);
                        if (child.Tag is XmlElement resultElem)
                        {
                            currentElement = resultElem;
                        }
                        else
                        {
                            return false;
                        }
                        var childNodeType = GetNodeType(child);

                        if (childNodeType == RibbonType.RibbonPage || childNodeType == RibbonType.RibbonPageGroup)
                        {
                            // Gives copies distinct idents from the running counters. For example,
                            // a group with ident "G" and newGroupCount 2 gets the group prefix
                            // plus "2", with text-id "G".
                            currentElement.SetAttribute("ident", (childNodeType != RibbonType.RibbonPage) ? (newGroupIdent + newGroupCount++) : (newPageIdent + newPageCount++));
                            if (RibbonConverter.GetIdent(xmlElement, out string ident))
                            {
                                currentElement.SetAttribute("text-id", ident);
                            }
                            else
                            {
                                currentElement.SetAttribute("custom-caption", child.Text);
                                MakeBoldFont(child);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Reads a whole file as text and unzips it first when it is gzip-compressed. It returns
        /// null for blank or missing names and on any error.
        /// </summary>
        private static string ReadFile(string filename)
        {
            if (string.IsNullOrWhiteSpace(filename) || !File.Exists(filename))
            {
                return null;
            }
            try
            {
                using (System.IO.Stream fileStream = System.IO.File.OpenRead(filename))
                {
                    System.IO.Stream st = fileStream;
                    bool needToClose = false;
                    if (fileStream.IsGZipCompressed())
                    {
                        // The gzip stream wraps the file stream. The reader below reads through
                        // it.
                        st = new System.IO.Compression.GZipStream(fileStream, System.IO.Compression.CompressionMode.Decompress);
                        needToClose = true;
                    }
                    string result = null;
                    using (StreamReader reader = new StreamReader(st))
                    {
                        result = reader.ReadToEnd();
                    }
                    if (needToClose)
                    {
                        st?.Close();
                        st?.Dispose();
                    }
                    return result;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void RibbonAndStatusBarCustomizationForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Creates a link element for a command: a button link for a button, and so on for static,
        /// check, edit and sub-item commands. It carries only parent-name set to the command's
        /// ident. Other types give null. The element belongs to the command's document but is not
        /// attached.
        /// </summary>
        private static XmlElement CreateNewLinkNode(XmlElement parentElem)
        {
            XmlDocument newXmlDoc = parentElem?.OwnerDocument;
            if (newXmlDoc == null)
            {
                return null;
            }
            RibbonConverter.GetRibbonType(parentElem, out RibbonType parentType);

            string linkString;
            switch (parentType)
            {
                case RibbonType.RibbonButton:
                    linkString = RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonButtonLink);
                    break;
                case RibbonType.RibbonStaticItem:
                    linkString = RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonStaticItemLink);
                    break;
                case RibbonType.RibbonCheckButton:
                    linkString = RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonCheckButtonLink);
                    break;
                case RibbonType.RibbonEditItem:
                    linkString = RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonEditItemLink);
                    break;
                case RibbonType.RibbonSubItem:
                    linkString = RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonSubItemLink);
                    break;
                default:
                    return null;
            }
            XmlElement newLinkElem = newXmlDoc.CreateElement(linkString);
            if (newLinkElem == null)
            {
                return null;
            }
            RibbonConverter.GetIdent(parentElem, out string ident);
            newLinkElem.SetAttribute("parent-name", ident);
            
            return newLinkElem;
        }

        /// <summary>
        /// Moves the user's shortcuts onto docSource. Every shortcut attribute is removed from it,
        /// then each shortcut in the current document is copied to the source element with the same
        /// ident. BuildXML clones docSource, so the output carries exactly the current assignments.
        /// </summary>
        private void ApplyShortcutsfromCurrentXML()
        {
            if (docCurrent == null)
            {
                return;
            }
            foreach (XmlNode node in docSource.SelectNodes("//*[@shortcut]"))
            {
                node.Attributes.RemoveNamedItem("shortcut");
            }

            foreach (XmlNode node in docCurrent.SelectNodes("//*[@shortcut]"))
            {
                if (node is XmlElement xmlElem && RibbonConverter.GetIdent(xmlElem, out string ident))
                {
                    if (docSource.SelectSingleNode("//*[@ident='" + ident + "']") is XmlElement sourceElement)
                    {
                        sourceElement.SetAttribute("shortcut", xmlElem.GetAttribute("shortcut"));
                    }
                }
            }
        }

        /// <summary>
        /// Raises the new-page and new-group counters past the highest number found after the
        /// prefixes. For example, page idents ending in 0 and 5 give newPageCount 6. Counters are
        /// never lowered, and suffixes that are not numbers are ignored.
        /// </summary>
        private bool CountNewPagesAndGroups(XmlDocument doc)
        {
            if (doc == null)
            {
                return false;
            }
            try
            {
                foreach (XmlNode newPageNode in doc.SelectNodes(".//ribbon-page[starts-with(@ident, '" + newPageIdent + "')]"))
                {
                    if (newPageNode is XmlElement pageElement)
                    {
                        if (RibbonConverter.GetIdent(pageElement, out string guid) && Int32.TryParse(guid.Replace(newPageIdent, ""), out int pageNumber) && pageNumber >= newPageCount)
                        {
                            newPageCount = pageNumber + 1;
                        }
                    }
                }

                foreach (XmlNode newPageGroupNode in doc.SelectNodes(".//ribbon-group[starts-with(@ident, '" + newGroupIdent + "')]"))
                {
                    if (newPageGroupNode is XmlElement groupElement)
                    {
                        if (RibbonConverter.GetIdent(groupElement, out string guid) && Int32.TryParse(guid.Replace(newGroupIdent, ""), out int groupNumber) && groupNumber >= newGroupCount)
                        {
                            newGroupCount = groupNumber + 1;
                        }
                    }
                }
                return true;
            }
            catch (Exception) { }
            return false;
        }

        private void ButtonChangeListview_Click(object sender, EventArgs e)
        {
        }

        private void ButtonCreateTestFiles_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Also disposes the bitmaps that ReadImages rendered, which the image list does not own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                foreach (var item in disposeImageList)
                {
                    item.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Renames every node after a language change. Current-tree names are built with the custom
        /// shortcut map and source-tree names with the default map. The source tree shows the
        /// hierarchy suffix only in flat mode.
        /// </summary>
        public void TranslateTreeview()
        {
            short_cut_dic = custom_short_cut_dic;
            treeViewCurrent.BeginUpdate();
            foreach (TreeNodeAS tNode in treeViewCurrent.GetAllNodes())
            {
                SetTreeNodeName(tNode, false, true);
            }
            treeViewCurrent.EndUpdate();
            short_cut_dic = default_short_cut_dic;
            treeViewSource.BeginUpdate();
            foreach (TreeNodeAS tNode in treeViewSource.GetAllNodes())
            {
                SetTreeNodeName(tNode, comboBoxSourceMode.SelectedItem.ToString() == RibbonTranslations.modeFlatTranslation, true);
            }
            treeViewSource.EndUpdate();
        }

        /// <summary>
        /// Translates the base form, points KeysConverter at the new dictionary and translates the
        /// static message strings, each with its current text as fallback. It then rebuilds the
        /// mode combo box on the same index, renames the tree nodes and equalises the button
        /// widths. It returns false on failure, and layout always resumes.
        /// </summary>
        public override bool TranslateForm(string languageKey)
        {
            try
            {
                SuspendLayout();
                if (!base.TranslateForm(languageKey))
                {
                    return false;
                }
                var curDic = this[languageKey];
                if (curDic == null)
                {
                    return false;
                }
                KeysConverter.TranslationDic = curDic;
                TranslateString(RibbonTranslations.discardChangesCaptionTilde, RibbonTranslations.discardChangesCaptionTranslation, out RibbonTranslations.discardChangesCaptionTranslation);
                TranslateString(RibbonTranslations.discardChangesStringTilde, RibbonTranslations.discardChangesTranslation, out RibbonTranslations.discardChangesTranslation);
                TranslateString(RibbonTranslations.resetAllMessageTilde, RibbonTranslations.resetAllMessageTranslation, out RibbonTranslations.resetAllMessageTranslation);
                TranslateString(RibbonTranslations.resetAllCaptionTilde, RibbonTranslations.resetAllCaptionTranslation, out RibbonTranslations.resetAllCaptionTranslation);
                TranslateString(RibbonTranslations.newGroupTilde, RibbonTranslations.newGroupTranslation, out RibbonTranslations.newGroupTranslation);
                TranslateString(RibbonTranslations.newPageTilde, RibbonTranslations.newPageTranslation, out RibbonTranslations.newPageTranslation);
                TranslateString(RibbonTranslations.separatorTilde, RibbonTranslations.separatorTranslation, out RibbonTranslations.separatorTranslation);
                TranslateString(RibbonTranslations.largeSymbolTilde, RibbonTranslations.largeSymbolTranslation, out RibbonTranslations.largeSymbolTranslation);
                // Rebuilt because the suffix holds a copy of the translation made before this
                // call.
                largeSymbolString = " [" + RibbonTranslations.largeSymbolTranslation + "]";
                TranslateString(RibbonTranslations.revertNameTilde, RibbonTranslations.revertNameTranslation, out RibbonTranslations.revertNameTranslation);
                TranslateString(RibbonTranslations.importFailedCaptionTilde, RibbonTranslations.importFailedCaptionTranslation, out RibbonTranslations.importFailedCaptionTranslation);
                TranslateString(RibbonTranslations.importFailedTilde, RibbonTranslations.importFailedTranslation, out RibbonTranslations.importFailedTranslation);
                TranslateString(RibbonTranslations.modeTreeViewTilde, RibbonTranslations.modeTreeViewTranslation, out RibbonTranslations.modeTreeViewTranslation);
                TranslateString(RibbonTranslations.modeFlatTilde, RibbonTranslations.modeFlatTranslation, out RibbonTranslations.modeFlatTranslation);
                TranslateString(RibbonTranslations.hierarchyTilde, RibbonTranslations.hierarchyTranslation, out RibbonTranslations.hierarchyTranslation);
                TranslateString(RibbonTranslations.exportFileFailedMessageTilde, RibbonTranslations.exportFileFiledMessageTranslation, out RibbonTranslations.exportFileFiledMessageTranslation);
                TranslateString(RibbonTranslations.exportFileFailedCaptionTilde, RibbonTranslations.exportFileFailedCaptionTranslation, out RibbonTranslations.exportFileFailedCaptionTranslation);

                ignoreEvents = true;
                var sourceModeIndex = comboBoxSourceMode.SelectedIndex < 0 ? 0 : comboBoxSourceMode.SelectedIndex;
                comboBoxSourceMode.Items.Clear();
                // Blank translations would leave the combo box with empty entries, so the tilde
                // keys are shown instead.
                if (string.IsNullOrWhiteSpace(RibbonTranslations.modeTreeViewTranslation))
                {
                    RibbonTranslations.modeTreeViewTranslation = RibbonTranslations.modeTreeViewTilde;
                }
                if (string.IsNullOrWhiteSpace(RibbonTranslations.modeFlatTranslation))
                {
                    RibbonTranslations.modeFlatTranslation = RibbonTranslations.modeFlatTilde;
                }
                comboBoxSourceMode.Items.Add(RibbonTranslations.modeTreeViewTranslation);
                comboBoxSourceMode.Items.Add(RibbonTranslations.modeFlatTranslation);
                comboBoxSourceMode.SelectedIndex = sourceModeIndex;
                ignoreEvents = false;

                TranslateTreeview();

                SizeButtonsEqually(buttonAdd, buttonDelete, buttonMoveDown, buttonMoveUp);
                SizeButtonsEqually(buttonOK, buttonCancel, buttonHelp);
                SizeButtonsEqually(buttonImport, buttonExport, buttonAssignShortcuts);
                
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Collects every translation key this form needs, including those of the rename and
        /// shortcut dialogs, which are created only to ask them for their keys.
        /// </summary>
        internal override HashSet<string> GetLangXMLExcerptInternal()
        {
            
            HashSet<string> resultSet = base.GetLangXMLExcerptInternal();
            resultSet.Add(RibbonTranslations.discardChangesCaptionTilde);
            resultSet.Add(RibbonTranslations.discardChangesStringTilde);
            resultSet.Add(RibbonTranslations.resetAllCaptionTilde);
            resultSet.Add(RibbonTranslations.resetAllMessageTilde);
            resultSet.Add(RibbonTranslations.largeSymbolTilde);
            resultSet.Add(RibbonTranslations.modeFlatTilde);
            resultSet.Add(RibbonTranslations.modeTreeViewTilde);
            resultSet.Add(RibbonTranslations.newGroupTilde);
            resultSet.Add(RibbonTranslations.newPageTilde);
            resultSet.Add(RibbonTranslations.separatorTilde);
            resultSet.Add(RibbonTranslations.revertNameTilde);
            resultSet.Add(RibbonTranslations.hierarchyTilde);
            resultSet.Add(RibbonTranslations.exportFileFailedCaptionTilde);
            resultSet.Add(RibbonTranslations.exportFileFailedMessageTilde);
            //form
            CustomizeRenameForm form = new CustomizeRenameForm("", null);
            resultSet.UnionWith(form.GetLangXMLExcerptInternal());
            //another form
            CustomizeShortcutForm form2 = new CustomizeShortcutForm(null);
            resultSet.UnionWith(form2.GetLangXMLExcerptInternal());

            return resultSet;
        }

        public DialogResult ShowCustomizeShortcutDialog(string selectedIdent, Point initialLocation, Size initialSize)
        {
            return ShowCustomizeShortcutDialog(selectedIdent, null, initialLocation, initialSize);
        }

        public DialogResult ShowCustomizeShortcutDialog(string selectedIdent)
        {
            return ShowCustomizeShortcutDialog(selectedIdent, null, new Point(int.MaxValue, int.MaxValue), new Size(int.MaxValue, int.MaxValue));
        }
        public DialogResult ShowCustomizeShortcutDialog(string selectedIdent, Form parentForm)
        {
            return ShowCustomizeShortcutDialog(selectedIdent, parentForm, new Point(int.MaxValue, int.MaxValue), new Size(int.MaxValue, int.MaxValue));
        }
        /// <summary>
        /// Opens the shortcut dialog on docSource, with the ribbon's commands and the chosen one
        /// preselected. Its handlers get the current built XML and the original source XML. Cancel
        /// swaps docSource back to the copy taken before the dialog. Any other result marks a
        /// change and rebuilds RibbonConfig. The dialog's final position and size are kept for the
        /// next call.
        /// </summary>
        public DialogResult ShowCustomizeShortcutDialog(string selectedIdent, Form parentForm, Point initialLocation, Size initialSize)
        {
            CustomizeShortcutForm form = new CustomizeShortcutForm(initialLocation, initialSize, helpFunction);
            form.TranslateForm(this[CurrentLanguageKey]);
            var backupDoc = docSource.Clone() as XmlDocument;
            // Containers, edit items, static items and the quick-access toolbar are left out,
            // since they cannot take shortcuts.
            FillListView(docSource, form.ShortCutListView, new List<RibbonType>() { RibbonType.RibbonButtonGroup, RibbonType.RibbonButtonGroupLink, RibbonType.RibbonEditItem, RibbonType.RibbonEditItemLink, RibbonType.RibbonSubItem, RibbonType.RibbonSubItemLink, RibbonType.QuickAccessToolbar, RibbonType.RibbonStaticItem, RibbonType.RibbonStaticItemLink }, true, out Dictionary<string, ListViewItem> identToItemdic, selectedIdent);
            form.SetIdentToItemDic(identToItemdic);
            form.InitShortcutHandler(BuildXML());
            form.InitDefaultShortcutHandler(ribbonXMLSource);
            DialogResult dialogResult;
            if (parentForm != null)
            {
                dialogResult = form.ShowDialog(parentForm);
            }
            else
            {
                dialogResult = form.ShowDialog();
            }

            if (dialogResult == DialogResult.Cancel)
            {
                docSource = backupDoc;
            }
            else
            {
                changed = true;
                RibbonConfig = BuildXML();
            }
            ShortcutDialogLocation = form.Location;
            ShortCutDialogSize = form.Size;
            return dialogResult;
        }

        /// <summary>
        /// Opens help at the topic key of this dialog.
        /// </summary>
        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            helpFunction?.Invoke("rib-dialog");
        }

        private System.ComponentModel.IContainer components;
        private TreeViewAS treeViewSource;
        private TreeViewAS treeViewCurrent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.Button buttonRename;
        private MenuButton menuButtonNew;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelEditButtons;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonMoveUp;
        private System.Windows.Forms.Button buttonMoveDown;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripNew;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemNewPage;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemNewGroup;
        private System.Windows.Forms.ComboBox comboBoxSourceMode;
        private System.Windows.Forms.Label labelCurrentView;
        private System.Windows.Forms.Label labelSourceView;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label labelSeparator;
        private System.Windows.Forms.Button buttonResetAll;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripRightClick;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addNewSeparatorToolStripMenuItem;
        private System.Windows.Forms.Button buttonChangeLanaguageKey;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.CheckBox checkBoxLargeSymbol;
        private System.Windows.Forms.ToolStripMenuItem resetNameToolStripMenuItem;
        private System.Windows.Forms.Button buttonAssignShortcuts;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAssignShortcut;
        private System.Windows.Forms.ToolStripMenuItem assignShortcutToolStripMenuItem;
        private System.Windows.Forms.Button buttonChangeListview;
        private System.Windows.Forms.Button buttonCreateTestFiles;
        private System.Windows.Forms.Button buttonHelp;

        /// <summary>
        /// Builds the layout: the source tree, the edit buttons and the current tree side by side,
        /// with command buttons below. Texts starting with "~" are translation keys that
        /// TranslateForm replaces. Both trees are owner-drawn, accept drops and share the same
        /// drag, selection and click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonResetAll = new System.Windows.Forms.Button();
            this.menuButtonNew = new MenuButton();
            this.contextMenuStripNew = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemNewPage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemNewGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.addNewSeparatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonRename = new System.Windows.Forms.Button();
            this.checkBoxLargeSymbol = new System.Windows.Forms.CheckBox();
            this.comboBoxSourceMode = new System.Windows.Forms.ComboBox();
            this.labelCurrentView = new System.Windows.Forms.Label();
            this.treeViewSource = new TreeViewAS();
            this.treeViewCurrent = new TreeViewAS();
            this.tableLayoutPanelEditButtons = new System.Windows.Forms.TableLayoutPanel();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonMoveUp = new System.Windows.Forms.Button();
            this.buttonMoveDown = new System.Windows.Forms.Button();
            this.labelSourceView = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.labelSeparator = new System.Windows.Forms.Label();
            this.contextMenuStripRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorAssignShortcut = new System.Windows.Forms.ToolStripSeparator();
            this.assignShortcutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonChangeLanaguageKey = new System.Windows.Forms.Button();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonChangeListview = new System.Windows.Forms.Button();
            this.buttonAssignShortcuts = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonCreateTestFiles = new System.Windows.Forms.Button();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.contextMenuStripNew.SuspendLayout();
            this.tableLayoutPanelEditButtons.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.contextMenuStripRightClick.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanelMain.ColumnCount = 3;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanel1, 2, 4);
            this.tableLayoutPanelMain.Controls.Add(this.comboBoxSourceMode, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.labelCurrentView, 2, 0);
            this.tableLayoutPanelMain.Controls.Add(this.treeViewSource, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.treeViewCurrent, 2, 2);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelEditButtons, 1, 2);
            this.tableLayoutPanelMain.Controls.Add(this.labelSourceView, 0, 0);
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 5;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(984, 671);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.buttonResetAll, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.menuButtonNew, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonRename, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxLargeSymbol, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(548, 640);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(433, 28);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // buttonResetAll
            // 
            this.buttonResetAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonResetAll.AutoSize = true;
            this.buttonResetAll.Location = new System.Drawing.Point(347, 3);
            this.buttonResetAll.Name = "buttonResetAll";
            this.buttonResetAll.Size = new System.Drawing.Size(83, 23);
            this.buttonResetAll.TabIndex = 3;
            this.buttonResetAll.Text = "~ButtonReset";
            this.buttonResetAll.UseVisualStyleBackColor = true;
            this.buttonResetAll.Click += new System.EventHandler(this.ButtonResetAll_Click);
            // 
            // menuButtonNew
            // 
            this.menuButtonNew.AutoSize = true;
            this.menuButtonNew.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.menuButtonNew.Location = new System.Drawing.Point(3, 3);
            this.menuButtonNew.Menu = this.contextMenuStripNew;
            this.menuButtonNew.Name = "menuButtonNew";
            this.menuButtonNew.Size = new System.Drawing.Size(92, 23);
            this.menuButtonNew.TabIndex = 0;
            this.menuButtonNew.Text = "~ButtonNew";
            this.menuButtonNew.UseVisualStyleBackColor = true;
            // 
            // contextMenuStripNew
            // 
            this.contextMenuStripNew.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemNewPage,
            this.toolStripMenuItemNewGroup,
            this.addNewSeparatorToolStripMenuItem});
            this.contextMenuStripNew.Name = "contextMenuStripNew";
            this.contextMenuStripNew.Size = new System.Drawing.Size(249, 70);
            // 
            // toolStripMenuItemNewPage
            // 
            this.toolStripMenuItemNewPage.Name = "toolStripMenuItemNewPage";
            this.toolStripMenuItemNewPage.Size = new System.Drawing.Size(248, 22);
            this.toolStripMenuItemNewPage.Text = "~RibbonCustomizeAddPage";
            this.toolStripMenuItemNewPage.Click += new System.EventHandler(this.NewPageToolStripMenuItem_Click);
            // 
            // toolStripMenuItemNewGroup
            // 
            this.toolStripMenuItemNewGroup.Name = "toolStripMenuItemNewGroup";
            this.toolStripMenuItemNewGroup.Size = new System.Drawing.Size(248, 22);
            this.toolStripMenuItemNewGroup.Text = "~RibbonCustomizeAddGroup";
            this.toolStripMenuItemNewGroup.Click += new System.EventHandler(this.NewGroupToolStripMenuItem_Click);
            // 
            // addNewSeparatorToolStripMenuItem
            // 
            this.addNewSeparatorToolStripMenuItem.Name = "addNewSeparatorToolStripMenuItem";
            this.addNewSeparatorToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
            this.addNewSeparatorToolStripMenuItem.Text = "~RibbonCustomizeAddSeparator";
            this.addNewSeparatorToolStripMenuItem.Click += new System.EventHandler(this.SeparatorToolStripMenuItem_Click);
            // 
            // buttonRename
            // 
            this.buttonRename.AutoSize = true;
            this.buttonRename.Location = new System.Drawing.Point(101, 3);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(95, 23);
            this.buttonRename.TabIndex = 1;
            this.buttonRename.Text = "~ButtonRename";
            this.buttonRename.UseVisualStyleBackColor = true;
            this.buttonRename.Click += new System.EventHandler(this.ButtonRename_Click);
            // 
            // checkBoxLargeSymbol
            // 
            this.checkBoxLargeSymbol.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBoxLargeSymbol.AutoSize = true;
            this.checkBoxLargeSymbol.Location = new System.Drawing.Point(202, 6);
            this.checkBoxLargeSymbol.Name = "checkBoxLargeSymbol";
            this.checkBoxLargeSymbol.Size = new System.Drawing.Size(207, 17);
            this.checkBoxLargeSymbol.TabIndex = 2;
            this.checkBoxLargeSymbol.Text = "~RibbonCustomizeLargeSymbolCheck";
            this.checkBoxLargeSymbol.UseVisualStyleBackColor = true;
            this.checkBoxLargeSymbol.CheckedChanged += new System.EventHandler(this.CheckBoxLargeSymbol_CheckedChanged);
            // 
            // comboBoxSourceMode
            // 
            this.comboBoxSourceMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSourceMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSourceMode.FormattingEnabled = true;
            this.comboBoxSourceMode.Location = new System.Drawing.Point(3, 16);
            this.comboBoxSourceMode.Name = "comboBoxSourceMode";
            this.comboBoxSourceMode.Size = new System.Drawing.Size(432, 21);
            this.comboBoxSourceMode.TabIndex = 3;
            this.comboBoxSourceMode.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSourceMode_SelectedIndexChanged);
            // 
            // labelCurrentView
            // 
            this.labelCurrentView.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelCurrentView.AutoSize = true;
            this.labelCurrentView.Location = new System.Drawing.Point(548, 0);
            this.labelCurrentView.Name = "labelCurrentView";
            this.labelCurrentView.Size = new System.Drawing.Size(159, 13);
            this.labelCurrentView.TabIndex = 7;
            this.labelCurrentView.Text = "~RibbonCustomizeAdjustRibbon";
            // 
            // treeViewSource
            // 
            this.treeViewSource.AllowDrop = true;
            this.treeViewSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewSource.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeViewSource.HideSelection = false;
            this.treeViewSource.HotTracking = true;
            this.treeViewSource.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.treeViewSource.Location = new System.Drawing.Point(3, 43);
            this.treeViewSource.Name = "treeViewSource";
            this.tableLayoutPanelMain.SetRowSpan(this.treeViewSource, 2);
            this.treeViewSource.Size = new System.Drawing.Size(432, 591);
            this.treeViewSource.TabIndex = 0;
            this.treeViewSource.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            this.treeViewSource.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            this.treeViewSource.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
            this.treeViewSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
            this.treeViewSource.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeView_DragOver);
            // 
            // treeViewCurrent
            // 
            this.treeViewCurrent.AllowDrop = true;
            this.treeViewCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewCurrent.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeViewCurrent.HideSelection = false;
            this.treeViewCurrent.HotTracking = true;
            this.treeViewCurrent.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.treeViewCurrent.Location = new System.Drawing.Point(548, 43);
            this.treeViewCurrent.Name = "treeViewCurrent";
            this.tableLayoutPanelMain.SetRowSpan(this.treeViewCurrent, 2);
            this.treeViewCurrent.Size = new System.Drawing.Size(433, 591);
            this.treeViewCurrent.TabIndex = 1;
            this.treeViewCurrent.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            this.treeViewCurrent.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            this.treeViewCurrent.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
            this.treeViewCurrent.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
            this.treeViewCurrent.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeView_DragOver);
            // 
            // tableLayoutPanelEditButtons
            // 
            this.tableLayoutPanelEditButtons.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tableLayoutPanelEditButtons.AutoSize = true;
            this.tableLayoutPanelEditButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelEditButtons.ColumnCount = 1;
            this.tableLayoutPanelEditButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelEditButtons.Controls.Add(this.buttonAdd, 0, 0);
            this.tableLayoutPanelEditButtons.Controls.Add(this.buttonDelete, 0, 1);
            this.tableLayoutPanelEditButtons.Controls.Add(this.buttonMoveUp, 0, 2);
            this.tableLayoutPanelEditButtons.Controls.Add(this.buttonMoveDown, 0, 3);
            this.tableLayoutPanelEditButtons.Location = new System.Drawing.Point(441, 297);
            this.tableLayoutPanelEditButtons.Name = "tableLayoutPanelEditButtons";
            this.tableLayoutPanelEditButtons.RowCount = 4;
            this.tableLayoutPanelMain.SetRowSpan(this.tableLayoutPanelEditButtons, 3);
            this.tableLayoutPanelEditButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelEditButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelEditButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelEditButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelEditButtons.Size = new System.Drawing.Size(101, 116);
            this.tableLayoutPanelEditButtons.TabIndex = 2;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonAdd.AutoSize = true;
            this.buttonAdd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonAdd.Location = new System.Drawing.Point(13, 3);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(74, 23);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "~ButtonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonDelete.AutoSize = true;
            this.buttonDelete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonDelete.Location = new System.Drawing.Point(3, 32);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(95, 23);
            this.buttonDelete.TabIndex = 1;
            this.buttonDelete.Text = "~ButtonRemove";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonMoveUp.AutoSize = true;
            this.buttonMoveUp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonMoveUp.Location = new System.Drawing.Point(16, 61);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(69, 23);
            this.buttonMoveUp.TabIndex = 2;
            this.buttonMoveUp.Text = "~ButtonUp";
            this.buttonMoveUp.UseVisualStyleBackColor = true;
            this.buttonMoveUp.Click += new System.EventHandler(this.ButtonMoveUp_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonMoveDown.AutoSize = true;
            this.buttonMoveDown.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonMoveDown.Location = new System.Drawing.Point(9, 90);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(83, 23);
            this.buttonMoveDown.TabIndex = 3;
            this.buttonMoveDown.Text = "~ButtonDown";
            this.buttonMoveDown.UseVisualStyleBackColor = true;
            this.buttonMoveDown.Click += new System.EventHandler(this.ButtonMoveDown_Click);
            // 
            // labelSourceView
            // 
            this.labelSourceView.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSourceView.AutoSize = true;
            this.labelSourceView.Location = new System.Drawing.Point(3, 0);
            this.labelSourceView.Name = "labelSourceView";
            this.labelSourceView.Size = new System.Drawing.Size(184, 13);
            this.labelSourceView.TabIndex = 6;
            this.labelSourceView.Text = "~RibbonCustomizeChooseCommands";
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.Location = new System.Drawing.Point(79, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.AutoSize = true;
            this.buttonOK.Location = new System.Drawing.Point(3, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(70, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.buttonHelp, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.buttonOK, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.buttonCancel, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(743, 689);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(253, 29);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // buttonHelp
            // 
            this.buttonHelp.AutoSize = true;
            this.buttonHelp.Location = new System.Drawing.Point(173, 3);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(77, 23);
            this.buttonHelp.TabIndex = 7;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
            // 
            // labelSeparator
            // 
            this.labelSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelSeparator.Location = new System.Drawing.Point(12, 684);
            this.labelSeparator.Name = "labelSeparator";
            this.labelSeparator.Size = new System.Drawing.Size(984, 2);
            this.labelSeparator.TabIndex = 6;
            this.labelSeparator.Text = "label3";
            // 
            // contextMenuStripRightClick
            // 
            this.contextMenuStripRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.toolStripSeparator1,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem,
            this.toolStripSeparator2,
            this.renameToolStripMenuItem,
            this.resetNameToolStripMenuItem,
            this.toolStripSeparatorAssignShortcut,
            this.assignShortcutToolStripMenuItem});
            this.contextMenuStripRightClick.Name = "contextMenuStripRightClick";
            this.contextMenuStripRightClick.Size = new System.Drawing.Size(257, 176);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.addToolStripMenuItem.Text = "~ButtonAdd";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.AddToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.removeToolStripMenuItem.Text = "~ButtonRemove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.RemoveToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(253, 6);
            // 
            // moveUpToolStripMenuItem
            // 
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            this.moveUpToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.moveUpToolStripMenuItem.Text = "~ButtonUp";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.MoveUpToolStripMenuItem_Click);
            // 
            // moveDownToolStripMenuItem
            // 
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            this.moveDownToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.moveDownToolStripMenuItem.Text = "~ButtonDown";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.MoveDownToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(253, 6);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.renameToolStripMenuItem.Text = "~ButtonRename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.RenameToolStripMenuItem_Click);
            // 
            // resetNameToolStripMenuItem
            // 
            this.resetNameToolStripMenuItem.Name = "resetNameToolStripMenuItem";
            this.resetNameToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.resetNameToolStripMenuItem.Text = "~RibbonCustomizeRevertName";
            this.resetNameToolStripMenuItem.Click += new System.EventHandler(this.ResetNameToolStripMenuItem_Click);
            // 
            // toolStripSeparatorAssignShortcut
            // 
            this.toolStripSeparatorAssignShortcut.Name = "toolStripSeparatorAssignShortcut";
            this.toolStripSeparatorAssignShortcut.Size = new System.Drawing.Size(253, 6);
            // 
            // assignShortcutToolStripMenuItem
            // 
            this.assignShortcutToolStripMenuItem.Name = "assignShortcutToolStripMenuItem";
            this.assignShortcutToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.assignShortcutToolStripMenuItem.Text = "~RibbonCustomizeAssignShortcut";
            this.assignShortcutToolStripMenuItem.Click += new System.EventHandler(this.AssignShortcutToolStripMenuItem_Click);
            // 
            // buttonChangeLanaguageKey
            // 
            this.buttonChangeLanaguageKey.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonChangeLanaguageKey.AutoSize = true;
            this.buttonChangeLanaguageKey.Location = new System.Drawing.Point(367, 3);
            this.buttonChangeLanaguageKey.Name = "buttonChangeLanaguageKey";
            this.buttonChangeLanaguageKey.Size = new System.Drawing.Size(193, 23);
            this.buttonChangeLanaguageKey.TabIndex = 7;
            this.buttonChangeLanaguageKey.Text = "*DEBUG CHANGE LANGUAGE KEY";
            this.buttonChangeLanaguageKey.UseVisualStyleBackColor = true;
            this.buttonChangeLanaguageKey.Click += new System.EventHandler(this.ButtonChangeLanguageKey_Click);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 6;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.buttonChangeListview, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonAssignShortcuts, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonChangeLanaguageKey, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonImport, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonExport, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonCreateTestFiles, 5, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(12, 689);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(750, 29);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // buttonChangeListview
            // 
            this.buttonChangeListview.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonChangeListview.AutoSize = true;
            this.buttonChangeListview.Location = new System.Drawing.Point(566, 3);
            this.buttonChangeListview.Name = "buttonChangeListview";
            this.buttonChangeListview.Size = new System.Drawing.Size(100, 23);
            this.buttonChangeListview.TabIndex = 8;
            this.buttonChangeListview.Text = "*DEBUG Listview";
            this.buttonChangeListview.UseVisualStyleBackColor = true;
            this.buttonChangeListview.Click += new System.EventHandler(this.ButtonChangeListview_Click);
            // 
            // buttonAssignShortcuts
            // 
            this.buttonAssignShortcuts.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonAssignShortcuts.AutoSize = true;
            this.buttonAssignShortcuts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonAssignShortcuts.Location = new System.Drawing.Point(184, 3);
            this.buttonAssignShortcuts.Name = "buttonAssignShortcuts";
            this.buttonAssignShortcuts.Size = new System.Drawing.Size(177, 23);
            this.buttonAssignShortcuts.TabIndex = 2;
            this.buttonAssignShortcuts.Text = "~RibbonCustomizeAssignShortcut";
            this.buttonAssignShortcuts.UseVisualStyleBackColor = true;
            this.buttonAssignShortcuts.Click += new System.EventHandler(this.ButtonAssignShortcuts_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonImport.AutoSize = true;
            this.buttonImport.Location = new System.Drawing.Point(3, 3);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(84, 23);
            this.buttonImport.TabIndex = 0;
            this.buttonImport.Text = "~ButtonImport";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.ButtonImport_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonExport.AutoSize = true;
            this.buttonExport.Location = new System.Drawing.Point(93, 3);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(85, 23);
            this.buttonExport.TabIndex = 1;
            this.buttonExport.Text = "~ButtonExport";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.ButtonExport_Click);
            // 
            // buttonCreateTestFiles
            // 
            this.buttonCreateTestFiles.Location = new System.Drawing.Point(672, 3);
            this.buttonCreateTestFiles.Name = "buttonCreateTestFiles";
            this.buttonCreateTestFiles.Size = new System.Drawing.Size(75, 23);
            this.buttonCreateTestFiles.TabIndex = 9;
            this.buttonCreateTestFiles.Text = "Create Files";
            this.buttonCreateTestFiles.UseVisualStyleBackColor = true;
            this.buttonCreateTestFiles.Click += new System.EventHandler(this.ButtonCreateTestFiles_Click);
            // 
            // RibbonAndStatusBarCustomizationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 730);
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.labelSeparator);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanelMain);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "RibbonAndStatusBarCustomizationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~RibbonCustomizeFormCaption";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RibbonAndStatusBarCustomizationForm_FormClosing);
            this.Shown += new System.EventHandler(this.RibbonAndStatusBarCustomizationForm_Shown);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.contextMenuStripNew.ResumeLayout(false);
            this.tableLayoutPanelEditButtons.ResumeLayout(false);
            this.tableLayoutPanelEditButtons.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.contextMenuStripRightClick.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
