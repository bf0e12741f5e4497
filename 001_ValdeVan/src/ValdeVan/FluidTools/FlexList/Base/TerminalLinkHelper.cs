/*
 * Records which terminal rows of a list view are joined by cable or plug links and writes them out
 * as XML. CollectTerminalLinkInformation must run first. It clears five per-level tables and takes
 * the first row holding a link cell as the export origin. It then groups terminals that share an
 * embedded link value on a level and adds rows named inside the link keys. CollectOverlappingLinks
 * folds a level's links into groups of overlapping row spans. CreateLinkNode walks every level,
 * keeps the links touching a row window and emits one element per link. The collecting and
 * building methods trace and swallow exceptions, returning an empty list or null where they return
 * anything.
 */
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Table.Base;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;

namespace ValdeVan.FluidTools.FlexList.Base
{
    public class TerminalLinkHelper
    {
        #region Nested Typedefs

        private static class XmlTags
        {
            public static string Links = "links";
            public static string Link = "link";
            public static string Type = "type";
            public static string Plug = "plug";
            public static string Cable = "cable";
            public static string Level = "level";
            public static string Positions = "positions";
            public static string Color = "color";
        }

        /// <summary>
        /// A set of links on one level whose rows overlap; MinPosition and MaxPosition span every
        /// row of every link added.
        /// </summary>
        public class LinkGroup
        {
            #region Properties

            public int MinPosition { get; set; }

            public int MaxPosition { get; set; }

            public List<List<int>> Links { get; set; }

            #endregion

            #region Public

            /// <summary>
            /// The first link seeds the span from its first row before the loop widens it; later
            /// links only widen it. Lists are stored by reference, not copied.
            /// </summary>
            public void Add(List<int> newLink)
            {
                if (Links == null)
                {
                    Links = new List<List<int>>();
                    Links.Add(newLink);
                    if (newLink.Count > 0)
                    {
                        MinPosition = newLink[0];
                        MaxPosition = newLink[0];
                    }
                }
                else
                {
                    Links.Add(newLink);
                }

                for (int i = 0; i < newLink.Count; i++)
                {
                    if (newLink[i] < MinPosition)
                    {
                        MinPosition = newLink[i];
                    }
                    if (newLink[i] > MaxPosition)
                    {
                        MaxPosition = newLink[i];
                    }
                }
            }

            #endregion
        }

        #endregion

        #region Constants

        /// <summary>
        /// Highest link level; levels run from 0 to 4 inclusive, so every per-level array and loop
        /// holds five entries. Level 0 is written as a cable and the other levels as plugs.
        /// </summary>
        private const int m_MaxLinkLevel = 4;

        #endregion

        #region Member Fields

        /// <summary>
        /// One table per level, mapping a key of strip and embedded link value to the export rows
        /// of the terminals carrying that value; null until the first collection.
        /// </summary>
        private Dictionary<string, List<int>>[] m_TerminalLinksOnLevel;

        #endregion

        #region Constructor

        public TerminalLinkHelper(FlexListView view)
        {
            View = view;
        }

        #endregion

        #region Properties

        public FlexListView View { get; private set; }

        /// <summary>
        /// Grid row of the first link cell found by the last collection; stored rows are relative
        /// to it, starting at 1.
        /// </summary>
        public int ExportRowOffset { get; private set; }

        /// <summary>
        /// ExportRowOffset under the name the list renderer uses: the grid row of export row 1.
        /// </summary>
        public int FirstRow { get { return ExportRowOffset; } }

        #endregion

        #region Public

        public void CollectTerminalLinkInformation(int exportStartRowIndex = 0)
        {
            try
            {
                // Clears the tables from any previous run, so each call rebuilds them from the
                // current view.
                Initialize();
                ExportRowOffset = FindStartRowIndex(exportStartRowIndex);
                Dictionary<string, int> terminalPositions = new Dictionary<string, int>();

                foreach (Position position in View.VisiblePositions)
                {
                    FlexListResultCell_Link cell = View.GetMainCell(position) as FlexListResultCell_Link;
                    if (cell == null)
                    {
                        continue;
                    }
                    
                    string key = string.Format("{0}:{1}", cell.TerminalStrip, cell.TerminalPos);
                    // Converts the grid row to a 1-based export row: with an offset of 3, grid row
                    // 5 becomes 3.
                    int xlPos = position.Row - ExportRowOffset + 1;
                    // A terminal that appears again under the same strip and position overwrites
                    // its earlier row here.
                    terminalPositions[key] = xlPos;

                    // The loop is inclusive, so cell.EmbeddedLinks must hold at least
                    // m_MaxLinkLevel + 1 entries.
                    for (int i = 0; i <= m_MaxLinkLevel; i++)
                    {
                        string linkPos = cell.EmbeddedLinks[i];
                        if (!string.IsNullOrEmpty(linkPos))
                        {
                            // Terminals on the same strip that share a link value on the same
                            // level end up in one list, and that list is the link.
                            string linkKey = string.Format("{0}:{1}", cell.TerminalStrip, linkPos);
                            List<int> link;
                            if (!m_TerminalLinksOnLevel[i].TryGetValue(linkKey, out link))
                            {
                                link = new List<int>();
                            }
                            link.Add(terminalPositions[key]);
                            m_TerminalLinksOnLevel[i][linkKey] = link;
                        }
                    }
                }

                // There can be incomplete links, e.g. if at the last position in the list 
                // of the current export the terminal strip changes.
                // Thus, we must copy the missing link positions at the beginning of the next
                // strip section, which can only be done if the next section is available.
                SearchForIncompleteLinksAndCorrectThem(terminalPositions);
            }
            catch (Exception exc)
            {
                // Rows collected before a failure stay in the tables; the error is only traced.
                Trace.WriteLine(exc.Message);
            }
        }

        public IList<LinkGroup> GetTerminalLinkInfos(int level)
        {
            return CollectOverlappingLinks(level);
        }

        /// <summary>
        /// Groups greedily in table order: each link joins the first group whose span contains any
        /// of its rows and widens that span, or else starts a new group. For links [2,4], [3,7] and
        /// [6,9], all three join one group spanning 2..9. Groups are never merged afterwards, and a
        /// link that only straddles a group's span without a row inside it stays separate.
        /// </summary>
        public IList<LinkGroup> CollectOverlappingLinks(int level)
        {
            try
            {
                Queue<List<int>> links = new Queue<List<int>>();
                // Before the first collection the tables are null; the resulting exception is
                // caught below and an empty list is returned.
                foreach (List<int> link in GetTerminalLinksOnLevel(level).Values)
                {
                    links.Enqueue(link);
                }

                List<LinkGroup> linkGroups = new List<LinkGroup>();

                while (links.Count > 0)
                {
                    List<int> link = links.Dequeue();
                    bool added = false;
                    foreach (LinkGroup linkGroup in linkGroups)
                    {
                        if (IsLinkInRange(link, linkGroup))
                        {
                            linkGroup.Add(link);
                            added = true;
                            break;
                        }
                    }
                    if (!added)
                    {
                        LinkGroup newLinkGroup = new LinkGroup();
                        newLinkGroup.Add(link);
                        linkGroups.Add(newLinkGroup);
                    }
                }

                return linkGroups;
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.Message);
            }
            return new List<LinkGroup>();
        }

        public XmlNode CreateLinksNode(XmlDocument doc, int linkEndRow, int linkStartRow)
        {
            return CreateLinkNode(doc, linkEndRow, linkStartRow);
        }

        /// <summary>
        /// linkEndRow and linkStartRow are grid rows; stored rows are shifted back by
        /// ExportRowOffset − 1 before comparison.
        /// </summary>
        public XmlNode CreateLinkNode(XmlDocument doc, int linkEndRow, int linkStartRow)
        {
            try
            {
                if (doc == null)
                {
                    return null;
                }
                
                XmlElement links = doc.CreateElement(XmlTags.Links);

                for (int i = 0; i <= m_MaxLinkLevel; i++)
                {
                    foreach (LinkGroup linkGroup in CollectOverlappingLinks(i))
                    {
                        // On plug levels, a group holding more than one link marks each of its
                        // links with a color attribute.
                        bool levelIndicatesError = (i > 0 && linkGroup.Links.Count > 1);
                        foreach (List<int> terminalLink in linkGroup.Links)
                        {
                            // Skips links lying wholly before linkEndRow and, when linkStartRow is
                            // positive, links lying wholly after it. With offset 3, rows [1,4] are
                            // grid rows 3 and 6, so the link is kept for linkEndRow 5 but skipped
                            // for linkStartRow 2.
                            if (terminalLink.TrueForAll(pos => pos + ExportRowOffset - 1 < linkEndRow))
                            {
                                continue;
                            }

                            if (linkStartRow > 0)
                            {
                                if (terminalLink.TrueForAll(pos => pos + ExportRowOffset - 1 > linkStartRow))
                                {
                                    continue;
                                }
                            }

                            XmlElement link = doc.CreateElement(XmlTags.Link);

                            if (i == 0)
                            {
                                link.AddAttribute(XmlTags.Type, XmlTags.Cable);
                            }
                            else
                            {
                                link.AddAttribute(XmlTags.Type, XmlTags.Plug);
                                link.AddAttribute(XmlTags.Level, i);
                                if (levelIndicatesError)
                                {
                                    link.AddAttribute(XmlTags.Color, "#FFFF0000");
                                }
                            }

                            // Sorts the stored list in place, so the positions attribute is
                            // ascending, e.g. "1;2;4", and later calls see the sorted list.
                            terminalLink.Sort();

                            string positions = string.Join(";", Array.ConvertAll(terminalLink.ToArray(),
                                                                                x => x.ToString()));

                            link.AddAttribute(XmlTags.Positions, positions);
                            links.AppendChild(link);
                        }
                    }
                }

                return links;
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.Message);
            }
            return null;
        }

        #endregion

        #region Private

        private void Initialize()
        {
            if (m_TerminalLinksOnLevel == null)
            {
                // Allocated once and then only cleared, so the same dictionaries are reused across
                // collections.
                m_TerminalLinksOnLevel = new Dictionary<string, List<int>>[m_MaxLinkLevel + 1];
                for (int i = 0; i <= m_MaxLinkLevel; i++)
                {
                    m_TerminalLinksOnLevel[i] = new Dictionary<string, List<int>>();
                }
            }
            else
            {
                for (int i = 0; i <= m_MaxLinkLevel; i++)
                {
                    m_TerminalLinksOnLevel[i].Clear();
                }
            }
        }

        /// <summary>
        /// Returns the first row at or after exportStartRowIndex that holds a link cell in any
        /// column. Returns 0 when there is no view or no such row.
        /// </summary>
        private int FindStartRowIndex(int exportStartRowIndex)
        {
            if (View == null)
            {
                return 0;
            }

            for (int i = exportStartRowIndex; i < View.Rows.Count; i++)
            {
                for (int j = 0; j < View.Columns.Count; j++)
                {
                    if (View.GetMainCell(i, j) as FlexListResultCell_Link != null)
                    {
                        return i;
                    }
                }
            }

            return 0;
        }

        private Dictionary<string, List<int>> GetTerminalLinksOnLevel(int level)
        {
            // Out-of-range levels get a fresh empty table, so they yield no groups instead of an
            // index error.
            if (level < 0 || level > m_MaxLinkLevel)
            {
                return new Dictionary<string, List<int>>();
            }
            return m_TerminalLinksOnLevel[level];
        }

        /// <summary>
        /// Returns true as soon as one row of the link lies inside the group's span, ends included.
        /// </summary>
        private static bool IsLinkInRange(List<int> link, LinkGroup linkGroup)
        {
            for (int i = 0; i < link.Count; i++)
            {
                if (link[i] >= linkGroup.MinPosition && link[i] <= linkGroup.MaxPosition)
                {
                    return true;
                }
            }
            return false;
        }

        private void SearchForIncompleteLinksAndCorrectThem(Dictionary<string, int> terminalPositions)
        {
            try
            {
                for (int i = 0; i <= m_MaxLinkLevel; i++)
                {
                    foreach (KeyValuePair<string, List<int>> terminalLink in m_TerminalLinksOnLevel[i])
                    {
                        // The strip is the key up to its first colon. The text after the first '>'
                        // (the whole key when there is none) is split on ';' into terminal
                        // positions on that strip. For a key "S:a>3;4", the terminals "S:3" and
                        // "S:4" are looked up.
                        string stripID = terminalLink.Key.Substring(0, terminalLink.Key.IndexOf(':'));
                        string lastPositions = terminalLink.Key.Substring(terminalLink.Key.IndexOf(">") + 1);
                        string[] terminalPositionsInList = lastPositions.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string pos in terminalPositionsInList)
                        {
                            string startPosKey = string.Format("{0}:{1}", stripID.Trim(), pos.Trim());
                            if (terminalPositions.ContainsKey(startPosKey))
                            {
                                if (terminalLink.Value != null)
                                {
                                    // Each found terminal's row is added once. Only the lists
                                    // change, never the dictionary, so enumerating the dictionary
                                    // stays valid.
                                    if (!terminalLink.Value.Contains(terminalPositions[startPosKey]))
                                    {
                                        terminalLink.Value.Add(terminalPositions[startPosKey]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.Message);
            }
        }

        #endregion
    }
}
