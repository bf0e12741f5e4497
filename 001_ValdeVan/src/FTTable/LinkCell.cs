/*
 * Draws the vertical link lines of a connection-table column. In the topmost cell of a run of link
 * cells, every link of this cell's type is drawn as square markers at its path rows, joined by
 * lines. Draw collects the run's row heights, maps each 1-based path entry to the middle of its
 * row, and places each link at its own horizontal level. Terminal links take their level from the
 * link and share the column width among all terminal links in the table. Otherwise, cable links
 * are first grouped by overlapping row spans, and a link's level is its arrival position in its
 * group. Lower cells of a run only add the base cell definition.
 */
using Link = FTTable.LineDefinition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FTTable
{
    public class LinkCell : Cell
    {
        /// <summary>
        /// Collects links whose paths overlap and tracks the smallest and largest row number found
        /// in any of their paths. These bounds decide whether a further link joins.
        /// </summary>
        private class LinkGroup
        {
            public int StartAt { get; set; }
            public int EndAt { get; set; }

            public List<Link> Links { get; set; }

            /// <summary>
            /// The first link seeds both bounds from its first path entry, so that path must not be
            /// empty. Each added link then widens the bounds; for example, paths [3, 5] then [7, 4]
            /// give StartAt 3 and EndAt 7.
            /// </summary>
            public void Add(Link newLink)
            {
                if (Links == null)
                {
                    Links = new List<Link>();

                    Links.Add(newLink);

                    StartAt = newLink.LinkPath[0];
                    EndAt = newLink.LinkPath[0];
                }
                else
                {
                    Links.Add(newLink);
                }


                for (int i = 0; i < newLink.LinkPath.Count; i++)
                {
                    if (newLink.LinkPath[i] < StartAt)
                    {
                        StartAt = newLink.LinkPath[i];
                    }
                    if (newLink.LinkPath[i] > EndAt)
                    {
                        EndAt = newLink.LinkPath[i];
                    }
                }
            }
        }

        /// <summary>
        /// Chooses which links of the connection table this column draws; it is fixed at
        /// construction.
        /// </summary>
        Link.Type linkType;

        public Link.Type Type
        {
            get { return linkType; }
        }

        // ***********************************************************************
        // Constructor
        public LinkCell(Link.Type type)
        {
            linkType = type;
        }


        /// <summary>
        /// Returns the y of the middle of path row linkNo, counted from 1 within the run: the
        /// heights of the rows above plus half its own. Heights [10, 20, 30] with linkNo 3 give 10
        /// + 20 + 15 = 45. linkNo must lie in 1..height.Count.
        /// </summary>
        private static double GetRowOffsetForLink(int linkNo, List<double> height)
        {
            double offset = 0;

            // look for the height of all previous rows
            for (int i = 0; i < linkNo - 1; i++)
            {
                offset += height[i];
            }

            // now finally jump to the middle of the cell
            offset += height[linkNo - 1] / 2.0;

            return offset;
        }


        /// <summary>
        /// Returns the total height of the run, used as the bottom end for lines that continue past
        /// their last marker.
        /// </summary>
        private static double GetEndPos(List<double> height)
        {
            double sum = 0;
            for (int i = 0; i < height.Count; i++)
            {
                sum += height[i];
            }

            return sum;
        }

        /// <summary>
        /// Sums row heights from the path's first entry through its last entry, skipping numbers
        /// outside 1..height.Count. Heights [10, 20, 30, 40] with path [2, 4] give 90. A path whose
        /// last entry is smaller than its first sums nothing.
        /// </summary>
        private static double GetLinkEndPos(Link link, List<double> height)
        {
            double sum = 0;

            int start = link.LinkPath[0];
            for (int i = start; i <= link.LinkPath[link.LinkPath.Count - 1]; i++)
            {
                if ((i >= 1) && (i <= height.Count))
                    sum += height[i - 1];
            }

            return sum;
        }

        // ***********************************************************************
        // Draw
        public override void Draw()
        {
            // add "no components" as default
            // call base function
            AddCellDef();

            Table thisDocument = Document;

            // no links above this one...
            if ((Row > 0) &&
                (thisDocument.GetCell(Row - 1, Column) is LinkCell))
            {
                // A link cell directly below another belongs to the run drawn by the topmost one,
                // so it only adds its cell definition.
                AddCellDef(cStyle);
                return;
            }

            // the width of a single link
            double linkWidth = 0.0;

            // width of the whole table
            double tableWidth = thisDocument.GetColumnWidth(Column);

            // search through the whole document and count the links
            // (on the right column)

            // let's see what kind of link we got ...

            Table connTable = thisDocument.GetConnectionTable();

            // stop if no links
            // check which type of connection list we are supposed to draw

            IList<LinkGroup> wireLinkGroups = null;
            // Nothing is drawn when the table holds no links of the wanted kind. Groups are built
            // only in the non-terminal branch, so wireLinkGroups stays null for terminals.
            if (linkType == Link.Type.Terminal)
            {
                // count terminal connections
                if (connTable.TerminalLinksInTable == 0)
                {
                    AddCellDef(cStyle);
                    return;
                }
            }
            else
            {
                // count wire connections
                if (connTable.WiresInTable == 0)
                {
                    AddCellDef(cStyle);
                    return;
                }

                wireLinkGroups = GetWireLinkGroups(connTable.Links);
            }

            // look for all the rows with a link cell in it
            // --> they make up a link group...

            List<double> height = new List<double>(20);

            // start looking for link cells
            int actRow;
            // height gets this row and every directly following link-cell row. Index 0 is this
            // row, which path entry 1 refers to.
            for (actRow = Row; actRow < thisDocument.Rows; actRow++)
            {
                if (!(thisDocument.GetCell(actRow, Column) is LinkCell))
                {
                    break;
                }

                height.Add(thisDocument.GetRowHeight(actRow));
            }


            // Now the array "height" is filled with all the size slots which belong
            // to one single cell...

            double linkStart = 0;
            double line_l = 0;
            double y;

            int linkLevel = 0;
            foreach (Link link in connTable.Links)
            {
                if (link.LinkType == linkType)
                {
                    int maxLevelOfLinkGroup;
                    if (link.LinkType == Link.Type.Terminal)
                    {
                        // Terminal spacing divides the column by the terminal link count plus one.
                        // For example, width 100 with 3 terminal links gives 25 per level, placing
                        // levels 1..3 at 25, 50 and 75.
                        linkLevel = link.Level;
                        linkWidth = tableWidth / (connTable.TerminalLinksInTable + 1);
                    }
                    else
                    {
                        // A cable link's spacing divides the column by its group size plus one. A
                        // link not found in any group keeps level 1 of 1 and lands at half the
                        // width.
                        FindWireLinkInGroups(link, wireLinkGroups, out linkLevel, out maxLevelOfLinkGroup);
                        linkWidth = tableWidth / (maxLevelOfLinkGroup + 1);
                    }

                    linkStart = linkLevel * linkWidth;

                    Color color = link.Color;

                    // line_l holds the y of the previous drawn marker; -10 means none yet.
                    line_l = -10.0;

                    bool isFirstLink = true;
                    bool waitUntilNextLinkHasAColor = false;
                    foreach (int r in link.LinkPath)
                    {
                        // An entry below 1 means the link enters from above the run, so the next
                        // visible marker is joined to the top edge.
                        if (r < 1)
                        {
                            isFirstLink = false;
                            continue;
                        }

                        // Entries past the run draw nothing here; the check after the loop carries
                        // the line to the bottom for them.
                        if (r > height.Count)
                            continue;

                        // y position in cell
                        y = GetRowOffsetForLink(r, height);

                        // A row with no height is hidden, so no marker is drawn. If the path
                        // already began, the flag records that it continues through hidden rows
                        // until a later visible row clears it.
                        if (height[r - 1] > 0.001)
                        {
                            CenteredRectangle(linkStart, y, 4, 4,
                                DashStyle.Solid, color, color, 2);

                            waitUntilNextLinkHasAColor = false;

                            // A marker is joined to the previous one. If there is none, it is
                            // joined to the top edge when earlier entries were below 1 or hidden;
                            // as the path's very first entry it starts a fresh line.
                            if (line_l > -1.0)
                                // draw a link
                                Line(linkStart, line_l, linkStart, y,
                                    3, DashStyle.Solid, color, 2);
                            else if (!isFirstLink)
                                Line(linkStart, 0, linkStart, y,
                                    3, DashStyle.Solid, color, 2);

                            line_l = y;
                        }
                        else
                        {
                            if (!isFirstLink)
                            {
                                waitUntilNextLinkHasAColor = true;
                            }
                        }

                        isFirstLink = false;
                    }

                    // If the path ended in hidden rows, it is carried from the last marker down to
                    // the bottom of the run, provided its row span has visible height. It is also
                    // carried down when its last entry lies past the run. With no marker drawn,
                    // the -10 start is clamped to the top edge.
                    if (waitUntilNextLinkHasAColor && (GetLinkEndPos(link, height) > 0.001))
                    {
                        if (line_l < 0.001)
                        {
                            line_l = 0.0;
                        }

                        Line(linkStart, line_l, linkStart, GetEndPos(height),
                            3, DashStyle.Solid, color, 2);
                    }
                    else if (link.LinkPath.Count > 0 && link.LinkPath[link.LinkPath.Count - 1] > height.Count)
                    {
                        if (line_l < 0.001)
                        {
                            line_l = 0.0;
                        }

                        Line(linkStart, line_l, linkStart, GetEndPos(height),
                            3, DashStyle.Solid, color, 2);
                    }
                }
            }

            // draw the table content
            AddCellDef(cStyle);
        }


        /// <summary>
        /// groups the links into cable senses
        /// 
        /// 1. links get grouped together, if there is any link point of the one list that is inside the group
        ///    that has been created before
        /// </summary>
        /// <returns>Link lists. Each list contains the wire links of the group</returns>
        private static IList<LinkGroup> GetWireLinkGroups(List<Link> terminalLinks)
        {
            try
            {
                // create queue with all links
                Queue<Link> linkQueue = new Queue<Link>();
                // Only Cable links are grouped, in list order. The first-in-first-out queue keeps
                // that order, which later sets each link's level within its group.
                foreach (Link link in terminalLinks)
                {
                    if (link.LinkType == Link.Type.Cable)
                    {
                        linkQueue.Enqueue(link);
                    }
                }

                List<LinkGroup> linkGroup = new List<LinkGroup>();


                while (linkQueue.Count > 0)
                {
                    bool added = false;

                    // get a link from the queue (ok, stack)
                    Link wireLink = linkQueue.Dequeue();

                    // check, if it fits into one of the current link groups
                    foreach (LinkGroup group in linkGroup)
                    {
                        // A link joins the first group whose row span holds any of its path
                        // entries, and it widens that span; groups are not merged afterwards. For
                        // example, A [1, 3], B [2, 5] and C [7, 8] give {A, B} spanning 1..5 and
                        // {C}.
                        if (LinkFitsInGroup(wireLink, group))
                        {
                            group.Add(wireLink);
                            added = true;
                            break;
                        }
                    }

                    // if it didn't fit, make a new link list
                    if (!added)
                    {
                        LinkGroup newGroup = new LinkGroup();
                        newGroup.Add(wireLink);
                        linkGroup.Add(newGroup);
                    }
                }

                return linkGroup;
            }
            catch (Exception)
            {
            }

            // Any exception while grouping yields an empty list, so every later lookup falls back
            // to level 1 of 1.
            return new List<LinkGroup>();
        }

        private static bool LinkFitsInGroup(Link wireLink, LinkGroup linkGroup)
        {
            // A null group, link or path never fits.
            if ((linkGroup != null) && (wireLink != null) && (wireLink.LinkPath != null))
            {
                for (int i = 0; i < wireLink.LinkPath.Count; i++)
                {
                    if ((wireLink.LinkPath[i] >= linkGroup.StartAt) && (wireLink.LinkPath[i] <= linkGroup.EndAt))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static void FindWireLinkInGroups(Link wireLink, IList<LinkGroup> wireLinkGroups, out int level, out int resultCount)
        {
            // Defaults are set first, so callers get level 1 of 1 when the link or groups are
            // null, the link is in no group, or an exception occurs.
            level = 1;
            resultCount = 1;

            try
            {
                if ((wireLink == null) || (wireLinkGroups == null))
                {
                    return;
                }

                foreach (LinkGroup group in wireLinkGroups)
                {
                    for (int i = 0; i < group.Links.Count; i++)
                    {
                        // The match is by reference. The level is the 1-based index within the
                        // group, and resultCount is the group size.
                        if (wireLink == group.Links[i])
                        {
                            level = i + 1;
                            resultCount = group.Links.Count;

                            return;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
