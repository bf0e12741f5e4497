using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalriVia
{
    /// <summary>
    /// Event data for a link that has been clicked
    /// </summary>
    public class LinkClickEventArgs : EventArgs
    {
        string target;

        /// <summary>
        /// Link target value
        /// </summary>
        public string Target
        {
            get { return target; }
        }

        public LinkClickEventArgs(string target)
        {
            this.target = target;
        }
    }
    /// <summary>
    /// Event data for a link that the mouse pointer has entered
    /// </summary>
    public class LinkEnterEventArgs : EventArgs
    {
        string target;

        /// <summary>
        /// Link target value
        /// </summary>
        public string Target
        {
            get { return target; }
        }

        public LinkEnterEventArgs(string target)
        {
            this.target = target;
        }
    }
    /// <summary>
    /// Class that stores data of the inner links in the marked up text.
    /// The class is mainly used for the text areas metric calculation.
    /// </summary>
    public class TextLink
    {
        /// <summary>
        /// Target coordinate of the horizontal alignment
        /// </summary>
        public int x;

        /// <summary>
        /// Target coordinate of the vertical alignment
        /// </summary>
        public int y;

        /// <summary>
        /// Width of the rendered text area
        /// </summary>
        public int width;

        /// <summary>
        /// Height of the rendered text area
        /// </summary>
        public int height;

        /// <summary>
        /// Target link
        /// </summary>
        public string target;

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="x">
        /// Horizontal coordinate of the rendered text area
        /// </param>
        /// <param name="y">
        /// Vertical coordinate of the rendered text area
        /// </param>
        /// <param name="width">
        /// Width of the rendered text area
        /// </param>
        /// <param name="height">
        /// Height of the rendered text area
        /// </param>
        /// <param name="target">
        /// A link associated with the rendered text area
        /// </param>
        public TextLink(int x, int y, int width, int height, string target)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.target = target;
        }

        /// <summary>
        /// Finds the inner links in the text of the RichTextBox
        /// and calculates their areas
        /// </summary>
        /// <param name="box">
        /// RichTextBox to search
        /// </param>
        /// <returns>
        /// List of link areas; a link spanning several lines gives several areas
        /// </returns>
        public static System.Collections.Generic.List<TextLink> FindLinks(RichTextBox box)
        {
            int index = 0;

            System.Collections.Generic.List<TextLink> result = new System.Collections.Generic.List<TextLink>();

            try
            {
                System.Collections.Generic.List<int> heights = new System.Collections.Generic.List<int>();
                int n = box.GetLineFromCharIndex(box.TextLength) + 1;

                for (int i = 0; i < n; i++)
                {
                    // Every line except the last gets its height from the distance to the next
                    // line's top. The last line instead extends to the bottom of the client area.
                    if (i + 1 < n)
                        heights.Add(box.GetPositionFromCharIndex(
                            box.GetFirstCharIndexFromLine(i + 1)).Y -
                            box.GetPositionFromCharIndex(
                            box.GetFirstCharIndexFromLine(i)).Y);
                    else
                    {
                        box.PointToScreen(box.Location);
                        heights.Add(box.ClientRectangle.Height - 1 -
                            box.GetPositionFromCharIndex(
                            box.GetFirstCharIndexFromLine(i)).Y);
                    }
                }

                // Links are scanned as "<Link>...<Target>target</Link>" in the plain text. Any
                // incomplete link ends the whole scan.
                while (index > -1)
                {
                    index = box.Text.IndexOf(linkstart, index);
                    if (index == -1) break;

                    var prevLinkPosInPatent = box.GetPositionFromCharIndex(index + linkstart.Length);
                    var prevLineNo = box.GetLineFromCharIndex(index + linkstart.Length);

                    int loc = box.Text.IndexOf(middle, index + linkstart.Length);
                    if (loc == -1) break;

                    int end = box.Text.IndexOf(linkend, loc + middle.Length);
                    if (end == -1) break;

                    Point pos = box.GetPositionFromCharIndex(loc);
                    int post_lineno = box.GetLineFromCharIndex(end);

                    string target = box.Text.Substring(loc + middle.Length, end - (loc + middle.Length));
                    index = end + linkend.Length;
                    // On a single line, the area runs from the end of "<Link>" to the start of
                    // "<Target>".
                    if (prevLineNo == post_lineno)
                    {
                        result.Add(new TextLink(prevLinkPosInPatent.X, prevLinkPosInPatent.Y,
                            pos.X - prevLinkPosInPatent.X, heights[prevLineNo], target));
                    }
                    else if (post_lineno - prevLineNo == 1)
                    {
                        Point offsetInSingleRow = box.GetPositionFromCharIndex(
                            box.GetFirstCharIndexFromLine(prevLineNo + 1) - 1);
                        result.Add(new TextLink(prevLinkPosInPatent.X, prevLinkPosInPatent.Y,
                            box.ClientRectangle.Width - 1 - prevLinkPosInPatent.X,
                            heights[prevLineNo],
                            target));

                        offsetInSingleRow = box.GetPositionFromCharIndex(
                            box.GetFirstCharIndexFromLine(post_lineno));
                        result.Add(new TextLink(offsetInSingleRow.X, offsetInSingleRow.Y,
                            pos.X - offsetInSingleRow.X, heights[post_lineno],
                            target));
                    }
                    else if (post_lineno - prevLineNo >= 2)
                    {
                        Point offsetInFirstStr = box.GetPositionFromCharIndex(
                            box.GetFirstCharIndexFromLine(prevLineNo + 1) - 1);
                        result.Add(new TextLink(prevLinkPosInPatent.X, prevLinkPosInPatent.Y,
                            box.ClientRectangle.Width - 1 - prevLinkPosInPatent.X,
                            heights[prevLineNo],
                            target));

                        offsetInFirstStr = box.GetPositionFromCharIndex(
                            box.GetFirstCharIndexFromLine(prevLineNo + 1));

                        box.GetPositionFromCharIndex(
                            box.GetFirstCharIndexFromLine(post_lineno) - 1);

                        int commonHeight = 0;
                        for (int j = prevLineNo + 1; j < post_lineno; j++)
                            commonHeight += heights[j];

                        result.Add(new TextLink(offsetInFirstStr.X, offsetInFirstStr.Y,
                            box.ClientRectangle.Width - 1 - offsetInFirstStr.X,
                            commonHeight,
                            target));

                        offsetInFirstStr = box.GetPositionFromCharIndex(
                            box.GetFirstCharIndexFromLine(post_lineno));
                        result.Add(new TextLink(offsetInFirstStr.X, offsetInFirstStr.Y,
                            pos.X - offsetInFirstStr.X, heights[post_lineno],
                            target));
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Indicates whether the point in the RichTextBox is part of the link
        /// </summary>
        /// <param name="p">
        /// Point in the RichTextBox
        /// </param>
        /// <returns>
        /// True if the specified cursor point points to a link. False if
        /// the link was not found
        /// </returns>
        public bool Contains(Point p)
        {
            // The bounds are inclusive on every side, so a link area is width+1 by height+1
            // pixels.
            if (p.X >= x && p.X <= x + width && p.Y >= y && p.Y <= y + height)
                return true;
            else return false;
        }


        /// <summary>
        /// Returns the area of the link
        /// </summary>
        /// <returns>
        /// Rectangle occupied by the link
        /// </returns>
        public Rectangle GetRectangle()
        {
            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// Inner link opening
        /// </summary>
        static string linkstart = "<Link>";

        /// <summary>
        /// Inner link ending
        /// </summary>
        static string linkend = "</Link>";

        /// <summary>
        /// Inner links separator
        /// </summary>
        static string middle = "<Target>";
    }
}
