/*
 * Implements a diagram text box whose role is set by the pos field. A value of zero or above makes
 * it one column cell of a row's text-box row; negative values make it a free text or a box
 * attached to a signal, a signal line or a frame. For column cells, size edits are not local:
 * SetWidth, Resize and ShiftBoxes change the same column in every DsdRow of the current Dsd and
 * move the later columns, while SetHeight becomes the row height. UpdatePrimitives turns the text
 * and the alignment and negate bits in fontAttributes into drawing primitives, splitting lines on
 * newlines and cells on tabs and shrinking the font when lines do not fit. The mouse handlers
 * mark, drag, resize and format boxes and copy text between column cells, and Read, Write and
 * ReadLegacy persist the same state as XML or as a legacy token stream.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Linq;

using GObject = FT_FunctionDiagram.GraphicObject;
using SignalLine = FT_FunctionDiagram.DsdSignalLine;
using TextBoxRow = FT_FunctionDiagram.DsdDescriptionColumn;
using DsdFrame = FT_FunctionDiagram.DsdDiagramColumn;

namespace FT_FunctionDiagram
{
    internal class DsdText : GObject
    {
        /// <summary>
        /// Bit set for text layout: horizontal and vertical alignment bits, the negate bit and,
        /// after Read of a negative position, the free-text bit. The constructor, SetHAlign,
        /// SetVAlign, OnMouseDown and ShowEditDialog each leave one horizontal and one vertical bit
        /// set, while SetFontAttributes and ReadLegacy store whatever value they are given.
        /// </summary>
        private int fontAttributes;

        private Font font;

        /// <summary>
        /// Role code. Zero or above is this box's column index, used with GetBox and
        /// GetColumnCount; -1 is a deletable free box. Read maps the is-diagram-textbox,
        /// is-signalline-description, is-signalline-additional-description and
        /// is-signal-description attributes to -3, -4, -5 and -2.
        /// </summary>
        private int pos;

        private Color textColor;

        private string text;

        public DsdText()
        {
            textColor = Dsd.DefaultTextColor;
            text = "";
            font = Dsd.DefaultFont;
            fontAttributes = 0;
            // New boxes start at -1, so SetWidth, SetHeight and Resize act on this box alone until
            // SetPos gives it a column index.
            pos = -1;
            // The diagram-wide default alignment becomes one horizontal bit; any value other than
            // Center or Right falls back to left, and the vertical branch below works the same
            // way.
            if (Dsd.DefaultHAlign == HorizontalAlignment.Center)
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagAlignCenter, value: true);
            }
            else if (Dsd.DefaultHAlign == HorizontalAlignment.Right)
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagAlignRight, value: true);
            }
            else
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagAlignLeft, value: true);
            }

            if (Dsd.DefaultVAlign == VerticalAlignment.Center)
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagVAlignCenter, value: true);
            }
            else if (Dsd.DefaultVAlign == VerticalAlignment.Bottom)
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagVAlignBottom, value: true);
            }
            else
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagVAlignTop, value: true);
            }

            GObject.SetFlag(ref fontAttributes, GObject.FlagNegate, Dsd.DefaultNegate);
        }

        /// <summary>
        /// For a column box the width change applies to that column in every row. The delta is w
        /// minus the current width, so widening a 100-wide column to 140 gives 40; this is checked
        /// against the limit, written as base width into column num of each DsdRow's text-box row,
        /// and then added to the x of every later column.
        /// </summary>
        public override void SetWidth(double w)
        {
            int num = GetPos();
            // A box with a negative pos takes the width directly, with no limit check.
            if (num < 0)
            {
                base.SetWidth(w);
                return;
            }

            double num2 = w - GetWidth();
            Dsd obj = Dsd.GetCurrent();
            // The diagram's current width plus the growth must stay within 4850; otherwise a
            // message is shown and nothing changes. A negative delta lowers the sum, so narrowing
            // passes unless the diagram is already far past the limit.
            if (num2 + obj.GetWidth() > 4850.0)
            {
                Dsd.ShowMessage("DIAG_WIDTH_EXCEEDED");
                return;
            }

            TextBoxRow lines = null;
            if (obj.GetChildren() != null)
            {
                foreach (GObject item in obj.GetChildren())
                {
                    if (!(item is DsdRow))
                    {
                        continue;
                    }

                    lines = ((DsdRow)item).GetTextBoxRow();
                    if (lines != null)
                    {
                        DsdText obj2 = lines.GetBox(num);
                        if (obj2 != null)
                        {
                            obj2.SetBaseWidth(w);
                        }
                    }
                }
            }

            // Columns to the right, from num + 1 on, move by the same delta, and ShiftBoxes also
            // changes the diagram width by it.
            ShiftBoxes(num + 1, num2);
        }

        /// <summary>
        /// A column box has no height of its own: the request becomes the current diagram's row
        /// height, and nothing happens when there is no current diagram.
        /// </summary>
        public override void SetHeight(double h)
        {
            if (GetPos() < 0)
            {
                base.SetHeight(h);
            }
            else
            {
                Dsd.GetCurrent()?.SetRowHeight(h);
            }
        }

        /// <summary>
        /// Setting text redraws at once, using the font and alignment in place at that moment;
        /// ShowEditDialog and OnMouseUp change those afterwards, and their callers or the methods
        /// themselves redraw again.
        /// </summary>
        public void SetText(string text)
        {
            this.text = text;
            UpdatePrimitives();
        }

        public string GetText()
        {
            return text;
        }

        public Color GetTextColor()
        {
            return textColor;
        }

        public void SetTextColor(Color c)
        {
            textColor = c;
        }

        public Font GetFont()
        {
            return font;
        }

        public void SetFont(Font font)
        {
            this.font = font;
        }

        /// <summary>
        /// Line height in diagram units: the font's pixel line height from the shared resources
        /// divided by PixelsPerUnit, e.g. 16 px at 4 px per unit gives 4 units.
        /// </summary>
        public double GetLineHeight()
        {
            return GObject.SHARED_RESOURCES.GetLineHeight(font) / (double)FunctionDiagramGUI.DrawSettings.PixelsPerUnit;
        }

        /// <summary>
        /// Counts newline characters plus one, so null or empty text counts as 1 line and "a\nb\n"
        /// as 3; carriage returns are not counted.
        /// </summary>
        public static int CountLines(string text)
        {
            int num = 1;
            if (text != null)
            {
                string text2 = text;
                for (int i = 0; i < text2.Length; i++)
                {
                    if (text2[i] == '\n')
                    {
                        num++;
                    }
                }
            }

            return num;
        }

        public int CountLines()
        {
            return CountLines(text);
        }

        /// <summary>
        /// Counts tab characters; UpdatePrimitives adds one to get the number of equal-width cells
        /// on a line, so "a\tb" has 1 tab and 2 cells.
        /// </summary>
        public static int CountTabs(string text)
        {
            int num = 0;
            if (text != null)
            {
                string text2 = text;
                for (int i = 0; i < text2.Length; i++)
                {
                    if (text2[i] == '\t')
                    {
                        num++;
                    }
                }
            }

            return num;
        }

        public int GetPos()
        {
            return pos;
        }

        public void SetPos(int p)
        {
            pos = p;
        }

        public int GetFontAttributes()
        {
            return fontAttributes;
        }

        public void SetFontAttributes(int fontAttributes)
        {
            this.fontAttributes = fontAttributes;
        }

        /// <summary>
        /// Returns 1 when a resize was applied and 0 when none was, or when the width limit refused
        /// it. Negative roles use the base resize, and a signal-line description is also
        /// re-anchored on its line. Column boxes instead resize the whole column or row, depending
        /// on the hit-test code where the drag started.
        /// </summary>
        public override int Resize(double startX, double startY, double droppedX, double droppedY)
        {
            int num = 0;
            int num2 = GetPos();
            if (num2 < 0)
            {
                if (num2 == -4)
                {
                    if (GetSuper() is SignalLine line)
                    {
                        // Only the copy is transformed into the signal line's coordinates, for
                        // FindNearestSegment below; the base resize receives the untransformed
                        // values.
                        double droppedX2 = droppedX;
                        double droppedY2 = droppedY;
                        TransformTo(ref droppedX2, ref droppedY2, line);
                        num = base.Resize(startX, startY, droppedX, droppedY);
                        if (num == 1)
                        {
                            double num3 = 0.0;
                            double num4 = 0.0;
                            double num5 = 0.0;
                            double num6 = 0.0;
                            int startBox = 0;
                            int endBox = 0;
                            double kMin = 0.5;
                            // FindNearestSegment yields the index of the segment nearest the drop
                            // point, and the two GetPoint calls read that segment's start and end
                            // points.
                            line.FindNearestSegment(ref droppedX2, ref droppedY2, ref startBox);
                            line.GetPoint(startBox, ref num3, ref num4, ref endBox);
                            line.GetPoint(startBox + 1, ref num5, ref num6, ref endBox);
                            // kMin is the drop point's fraction along the segment, measured from
                            // its end point toward its start. With points (0,0) and (100,0) and a
                            // drop at x = 25, k = (25 - 100) / (0 - 100) = 0.75. Near-vertical
                            // segments use y instead, and when both differences are under 0.01 the
                            // default 0.5 is kept.
                            if (Math.Abs(num3 - num5) > 0.01)
                            {
                                kMin = (droppedX2 - num5) / (num3 - num5);
                            }
                            else if (Math.Abs(num4 - num6) > 0.01)
                            {
                                kMin = (droppedY2 - num6) / (num4 - num6);
                            }

                            line.SetDescriptionSegment(startBox);
                            line.SetDescriptionPosition(kMin);
                        }

                        // The line re-lays out even when the base resize returned 0.
                        line.UpdateLayout();
                    }
                }
                else
                {
                    num = base.Resize(startX, startY, droppedX, droppedY);
                }

                return num;
            }

            // Column box path. The hit-test code of the drag start picks which edge moves. The
            // column's new x and width (num9, num10), the width delta (num8) and the neighbour's
            // new x and width (num11, num12) are computed first and applied to every row
            // afterwards.
            Dsd obj2 = Dsd.GetCurrent();
            int num7 = HitTest(startX, startY);
            int count = obj2.GetColumnCount();
            TextBoxRow obj3 = (TextBoxRow)GetSuper();
            bool flag = false;
            bool flag2 = false;
            double num8 = 0.0;
            double num9 = 0.0;
            double num10 = 0.0;
            double num11 = 0.0;
            double num12 = 0.0;
            // Codes 8, 5 and 3 take droppedX as the new width, at least 3. If a column follows,
            // the pair keeps its total width: widths 100 and 80 with droppedX 150 give delta 50,
            // so this column becomes 150 and the next moves right by 50 and shrinks to 30.
            // droppedX is capped at 175 so the neighbour keeps at least 5.
            if (num7 == 8 || num7 == 5 || num7 == 3)
            {
                num = 1;
                flag2 = true;
                droppedX = Math.Max(3.0, droppedX);
                if (num2 + 1 < count)
                {
                    DsdText obj4 = obj3.GetBox(num2 + 1);
                    droppedX = Math.Min(droppedX, GetWidth() + obj4.GetWidth() - 5.0);
                    num = 1;
                    num9 = GetX();
                    num10 = droppedX;
                    num8 = num10 - GetWidth();
                    num11 = obj4.GetX() + num8;
                    num12 = obj4.GetWidth() - num8;
                }
                else
                {
                    num9 = GetX();
                    num10 = droppedX;
                    num8 = num10 - GetWidth();
                }
            }
            else if (num2 == 0)
            {
                // Only the first column can move its left edge. Codes 7, 4 and 2 shrink it by
                // droppedX (capped at width - 5) and keep its x: width 100 and droppedX 20 give
                // width 80 and delta -20, after which ShiftBoxes moves every later column left by
                // 20. A negative droppedX widens it instead.
                if (num7 == 7 || num7 == 4 || num7 == 2)
                {
                    num = 1;
                    flag2 = true;
                    droppedX = Math.Min(droppedX, GetWidth() - 5.0);
                    num8 = 0.0 - droppedX;
                    num9 = GetX();
                    num10 = GetWidth() + num8;
                    flag = true;
                }
            }

            // Height is handled apart from width. Codes 7, 6 and 8 shrink by droppedY while
            // keeping at least 5, and codes 2, 1 and 3 use droppedY as the height, at least 3.
            // Because pos is zero or above, SetHeight here sets the row height.
            if (num7 == 7 || num7 == 6 || num7 == 8)
            {
                num = 1;
                droppedY = Math.Min(droppedY, GetHeight() - 5.0);
                SetHeight(GetHeight() - droppedY);
            }
            else if (num7 == 2 || num7 == 1 || num7 == 3)
            {
                num = 1;
                droppedY = Math.Max(droppedY, 3.0);
                SetHeight(droppedY);
            }

            // Without a width change, the height result alone is returned.
            if (!flag2)
            {
                return num;
            }

            // The width growth is checked against the same 4850 limit as SetWidth before any
            // column is touched; a height change made above is already in effect when this check
            // returns 0.
            if (num8 + (double)obj2.GetWidth() > 4850.0)
            {
                Dsd.ShowMessage("DIAG_WIDTH_EXCEEDED");
                return 0;
            }

            // The same column, and for right-edge drags also its right neighbour, is updated in
            // every DsdRow so all rows stay aligned. obj3 is reassigned for each row, so after the
            // loop it holds the value from the last DsdRow, which the last-column branch reads.
            if (obj2.GetChildren() != null)
            {
                foreach (GObject item in obj2.GetChildren())
                {
                    if (!(item is DsdRow))
                    {
                        continue;
                    }

                    obj3 = ((DsdRow)item).GetTextBoxRow();
                    if (obj3 == null)
                    {
                        continue;
                    }

                    DsdText obj5 = obj3.GetBox(num2);
                    if (obj5 != null)
                    {
                        obj5.SetX(num9);
                        obj5.SetBaseWidth(num10);
                    }

                    // The first-column left-edge drag (flag) and the last column have no neighbour
                    // to adjust.
                    if (flag || num2 + 1 >= count)
                    {
                        continue;
                    }

                    DsdText obj6 = obj3.GetBox(num2 + 1);
                    if (obj6 != null)
                    {
                        obj6.SetX(num11);
                        obj6.SetBaseWidth(num12);
                    }
                }
            }

            // A left-edge drag on column 0 shifts every later column by the delta; a right-edge
            // drag on the last column only changes the diagram width. A drag on a middle column
            // needs neither, because its neighbour absorbed the change.
            if (flag)
            {
                ShiftBoxes(1, num8);
            }
            else if (num2 + 1 == count)
            {
                obj2.SetDiagramWidth(obj3.GetWidth() + num8);
            }

            obj2.UpdateLayout();
            obj2.RefreshPrimitives();
            return num;
        }

        /// <summary>
        /// Adds delta to the x of columns startBox through the last one in every DsdRow, then sets
        /// the diagram width to the last row's text-box row width plus delta. With startBox 2,
        /// delta 15 and 4 columns, columns 2 and 3 move right by 15 in each row. With no DsdRow
        /// children nothing moves and the width is left as it is.
        /// </summary>
        public void ShiftBoxes(int startBox, double delta)
        {
            Dsd obj = Dsd.GetCurrent();
            TextBoxRow obj2 = null;
            int num = obj.GetColumnCount();
            if (obj.GetChildren() != null)
            {
                foreach (GObject item in obj.GetChildren())
                {
                    if (!(item is DsdRow))
                    {
                        continue;
                    }

                    obj2 = ((DsdRow)item).GetTextBoxRow();
                    for (int i = startBox; i < num; i++)
                    {
                        DsdText obj3 = obj2.GetBox(i);
                        obj3.SetX(obj3.GetX() + delta);
                    }
                }
            }

            if (obj2 != null)
            {
                obj.SetDiagramWidth(obj2.GetWidth() + delta);
            }
        }

        /// <summary>
        /// Children are marked or unmarked before the box itself, so objects attached to the box
        /// follow its selection state.
        /// </summary>
        public override void SetMarked(bool flag)
        {
            if (GetChildren() != null)
            {
                foreach (GObject item in GetChildren())
                {
                    item.SetMarked(flag);
                }
            }

            base.SetMarked(flag);
        }

        /// <summary>
        /// Splits on '\n' and drops every '\r', so "a\r\nb\n" gives ["a", "b"]. A trailing newline
        /// adds no empty entry, but an inner empty line does: "a\n\nb" gives ["a", "", "b"]. Null
        /// gives an empty list. For text ending in a newline, the entry count is one less than
        /// CountLines.
        /// </summary>
        public static List<string> SplitLines(string str)
        {
            List<string> list = new List<string>();
            if (str == null)
            {
                return list;
            }

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(str.Length);
            string text = str;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                switch (c)
                {
                    default:
                        stringBuilder.Append(c);
                        break;
                    case '\n':
                        list.Add(stringBuilder.ToString());
                        stringBuilder.Clear();
                        break;
                    case '\r':
                        break;
                }
            }

            if (stringBuilder.Length > 0)
            {
                list.Add(stringBuilder.ToString());
            }

            return list;
        }

        /// <summary>
        /// Rounds the size to the nearest half (10.3 becomes 10.5) and lowers it by 0.5 before each
        /// try, so 10.0, 9.5 and so on are tried until the resulting line height is at most the
        /// limit. lineHeigth is updated to the height actually reached. The last size tried is 1.0,
        /// and a font below 1.5 is returned unchanged.
        /// </summary>
        private Font FindFontLessOrEqualLineHeight(Font font, ref double lineHeigth)
        {
            double num = lineHeigth;
            float num2 = (float)Math.Round(2f * font.Size, MidpointRounding.AwayFromZero) / 2f;
            string name = font.FontFamily.Name;
            FontStyle style = font.Style;
            while ((double)num2 >= 1.5)
            {
                num2 -= 0.5f;
                font = GObject.SHARED_RESOURCES.GetFont(name, num2, style);
                lineHeigth = GObject.SHARED_RESOURCES.GetLineHeight(font) / (double)FunctionDiagramGUI.DrawSettings.PixelsPerUnit;
                if (lineHeigth <= num)
                {
                    break;
                }
            }

            return font;
        }

        /// <summary>
        /// Gives an integer box size for text. Height is 10 plus the line count times the line
        /// height, e.g. 2 lines of 12 units give 34. Null or empty text yields 5 by 5.
        /// </summary>
        public static void MeasureText(string text, Font font, out int width, out int height)
        {
            height = (width = 5);
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            int num = CountLines(text);
            double num2 = GObject.SHARED_RESOURCES.GetLineHeight(font) / (double)FunctionDiagramGUI.DrawSettings.PixelsPerUnit;
            height = (int)(10.0 + (double)num * num2);
            double num3 = 0.0;
            // Each tab piece sets num3 to 10 plus the measured width of the piece with a space
            // appended, or 10 alone for a blank piece. After each line, width keeps the larger of
            // itself and num3.
            foreach (string item in SplitLines(text))
            {
                if (!string.IsNullOrWhiteSpace(item))
                {
                    string[] array = item.Split('\t');
                    for (int num4 = 0; num4 < array.Length; num4++)
                    {
                        string text2 = array[num4];
                        num3 = 10.0;
                        if (!string.IsNullOrWhiteSpace(text2))
                        {
                            num3 += GObject.SHARED_RESOURCES.MeasureTextWidth(font, text2 + " ");
                        }
                    }
                }

                width = (int)Math.Max(width, num3);
            }
        }

        /// <summary>
        /// Rebuilds the drawing list from scratch. A hidden box, or a box whose parent is hidden,
        /// ends up with no primitives at all, not even the mark overlay.
        /// </summary>
        public override void UpdatePrimitives()
        {
            ClearPrimitives();
            if (HasFlag(GObject.FlagHidden) || GetSuper() != null && GetSuper().HasFlag(GObject.FlagHidden))
            {
                return;
            }

            // A frame takes the place of the right border: a framed box gets a rectangle in the
            // text color filled with the window color, otherwise the right-border flag draws one
            // black line at the right edge.
            if (HasFlag(GObject.FlagDrawFrame))
            {
                AddRectangle(0.0, 0.0, GetWidth(), GetHeight(), DashStyle.Solid, textColor, SystemColors.Window, 1f);
            }
            else if (HasFlag(GObject.FlagRightBorder))
            {
                AddLine(GetWidth(), 0.0, GetWidth(), GetHeight(), DashStyle.Solid, Color.Black, 1f);
            }

            if (!string.IsNullOrEmpty(GetText()))
            {
                int num = CountLines();
                double num2 = GetLineHeight();
                // Lines start 3 units from the top. If the font's line height exceeds each line's
                // share, (height - 3) / lines, a smaller font is looked for: height 30 with 3
                // lines allows 9 units, so a 12-unit line height calls
                // FindFontLessOrEqualLineHeight with a limit of 9.
                double num3 = 3.0;
                double num4 = (GetHeight() - num3) / (double)num;
                Font font = this.font;
                if (num2 > num4)
                {
                    num2 = num4;
                    font = FindFontLessOrEqualLineHeight(font, ref num2);
                }

                // Vertical alignment only moves the starting y. Centered places the block's middle
                // at the box's middle, e.g. height 30 with 2 lines of 9 gives (30 - 18) / 2 = 6;
                // bottom leaves 3 units below the last line.
                if (GObject.HasFlag(fontAttributes, GObject.FlagVAlignCenter))
                {
                    num3 = (GetHeight() - (double)num * num2) / 2.0;
                }
                else if (GObject.HasFlag(fontAttributes, GObject.FlagVAlignBottom))
                {
                    num3 = GetHeight() - (double)num * num2 - 3.0;
                }

                // num5 is the overline offset inside a cell and num6 the measured text width; both
                // are recomputed only for negated text.
                double num5 = 0.0;
                double num6 = 1.0;
                // Each line is split into tab cells of equal width (width - 6) / cells, starting
                // at x = 3, so a 106-wide box with "a\tb" gets two cells of 50 at x 3 and 53.
                // Blank cells and blank lines take their space but draw nothing, and y advances by
                // one line height for every line.
                foreach (string item in SplitLines(text))
                {
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        int num7 = CountTabs(item) + 1;
                        double num8 = (GetWidth() - 6.0) / (double)num7;
                        double num9 = 3.0;
                        string[] array = item.Split('\t');
                        foreach (string text in array)
                        {
                            if (string.IsNullOrWhiteSpace(text))
                            {
                                num9 += num8;
                                continue;
                            }

                            // Negated text gets an overline 1 unit above the text's top, as long
                            // as the shorter of the measured text and the cell. It is shifted the
                            // way the alignment shifts the text: by half the spare cell width when
                            // centered, all of it when right-aligned, and none when left-aligned.
                            bool flag = GObject.HasFlag(GetFontAttributes(), GObject.FlagNegate);
                            if (flag)
                            {
                                num6 = GObject.SHARED_RESOURCES.MeasureTextWidth(font, text);
                            }

                            int align;
                            if (GObject.HasFlag(fontAttributes, GObject.FlagAlignCenter))
                            {
                                align = GObject.FlagAlignCenter;
                                if (flag)
                                {
                                    num5 = Math.Max(0.0, (num8 - num6) / 2.0);
                                }
                            }
                            else if (GObject.HasFlag(fontAttributes, GObject.FlagAlignRight))
                            {
                                align = GObject.FlagAlignRight;
                                if (flag)
                                {
                                    num5 = Math.Max(0.0, num8 - num6);
                                }
                            }
                            else
                            {
                                align = GObject.FlagAlignLeft;
                            }

                            if (flag)
                            {
                                AddLine(num9 + num5, num3 - 1.0, num9 + num5 + Math.Min(num6, num8), num3 - 1.0, DashStyle.Solid, textColor, 1f);
                            }

                            AddText(num9, num3, num9 + num8, num3 + num2, text, font, align, textColor);
                            num9 += num8;
                        }
                    }

                    num3 += num2;
                }
            }

            // A marked box gets an overlay in the mark color, with a fully transparent outline and
            // a fill at alpha 128, added last so it lies over the text.
            if (IsMarked())
            {
                AddRectangle(0.0, 0.0, GetWidth(), GetHeight(), DashStyle.Solid, GObject.WithAlpha(Dsd.MarkColor, 0), GObject.WithAlpha(Dsd.MarkColor, 128), 1f);
            }
        }

        /// <summary>
        /// Base handling takes precedence; otherwise only clicks inside the box with a current
        /// diagram count. In mode 0, except at hit code 10, a drag starts at the absolute click
        /// point and the box is brought to front and marked. In mode 16 the diagram's Format
        /// settings (font, color, frame, negate and alignment) are applied to this box.
        /// </summary>
        public override int OnMouseDown(double x, double y)
        {
            int num = base.OnMouseDown(x, y);
            if (num != 0)
            {
                return num;
            }

            if (!Contains(x, y))
            {
                return 0;
            }

            Dsd obj = Dsd.GetCurrent();
            if (obj == null)
            {
                return 0;
            }

            if (Dsd.GetMode() == 0 && HitTest(x, y) != 10)
            {
                num = 1;
                ToAbsolute(ref x, ref y);
                GObject.SetDragStart(this, x, y);
                BringToFront();
                SetMarked(flag: true);
            }
            else if (Dsd.GetMode() == 16)
            {
                num = 1;
                int value = GetFontAttributes();
                SetFont(obj.FormatFont);
                SetTextColor(obj.FormatColor);
                // The frame is switched on only for boxes with a negative pos, but switched off
                // for any box when the format has no frame.
                if (GetPos() < 0 && obj.FormatFrame)
                {
                    SetFlag(GObject.FlagDrawFrame, value: true);
                }
                else if (!obj.FormatFrame)
                {
                    SetFlag(GObject.FlagDrawFrame, value: false);
                }

                // All six alignment bits are cleared first so the format leaves one horizontal and
                // one vertical bit, while other bits such as the free-text bit are kept.
                GObject.SetFlag(ref value, GObject.FlagAlignLeft | GObject.FlagAlignCenter | GObject.FlagAlignRight | GObject.FlagVAlignTop | GObject.FlagVAlignCenter | GObject.FlagVAlignBottom, value: false);
                GObject.SetFlag(ref value, GObject.FlagNegate, obj.FormatNegate);
                if (obj.FormatHAlign == HorizontalAlignment.Center)
                {
                    GObject.SetFlag(ref value, GObject.FlagAlignCenter, value: true);
                }
                else if (obj.FormatHAlign == HorizontalAlignment.Right)
                {
                    GObject.SetFlag(ref value, GObject.FlagAlignRight, value: true);
                }
                else
                {
                    GObject.SetFlag(ref value, GObject.FlagAlignLeft, value: true);
                }

                if (obj.FormatVAlign == VerticalAlignment.Center)
                {
                    GObject.SetFlag(ref value, GObject.FlagVAlignCenter, value: true);
                }
                else if (obj.FormatVAlign == VerticalAlignment.Bottom)
                {
                    GObject.SetFlag(ref value, GObject.FlagVAlignBottom, value: true);
                }
                else
                {
                    GObject.SetFlag(ref value, GObject.FlagVAlignTop, value: true);
                }

                SetFontAttributes(value);
                RefreshPrimitives();
                Dsd.RefreshView();
            }

            return num;
        }

        /// <summary>
        /// Drops text from one column box onto another in mode 0. When the drag started on a
        /// different column box at hit code 9, its text, font attributes, font and color are copied
        /// here, and the drag start is reset so the drop is used only once. For a move the source
        /// text is emptied; for copies and moves alike, the source's has-text flag is cleared and
        /// this box's is set.
        /// </summary>
        public override int OnMouseUp(double x, double y)
        {
            int num = base.OnMouseUp(x, y);
            if (num != 0)
            {
                return num;
            }

            if (!Contains(x, y))
            {
                return 0;
            }

            // The stored drag start is in root coordinates and is converted into the source
            // object's space before its hit test.
            GObject.GetDragStart(out var gobj, out var x2, out var y2);
            if (gobj != null)
            {
                GetRoot().TransformTo(ref x2, ref y2, gobj);
            }

            if (gobj != null && gobj != this && Dsd.GetMode() == 0)
            {
                if (gobj is DsdText obj && GetPos() >= 0 && obj.GetPos() >= 0 && gobj.HitTest(x2, y2) == 9)
                {
                    GObject.SetDragStart(null, -1.0, -1.0);
                    num = 1;
                    SetText(obj.GetText());
                    SetFontAttributes(obj.GetFontAttributes());
                    SetFont(obj.GetFont());
                    SetTextColor(obj.GetTextColor());
                    if (GObject.IsMoveOperation())
                    {
                        obj.SetText("");
                    }

                    obj.SetFlag(GObject.FlagHasText, value: false);
                    obj.UpdatePrimitives();
                    SetFlag(GObject.FlagHasText, value: true);
                    UpdatePrimitives();
                    Dsd.RefreshView();
                }
            }

            return num;
        }

        /// <summary>
        /// Opens the edit dialog on a snapshot of the box's state and writes the results back only
        /// on OK; the dialog result is returned either way. The frame option starts checked only
        /// for boxes with a negative pos whose frame flag is set, and only those boxes store the
        /// dialog's frame choice.
        /// </summary>
        public DialogResult ShowEditDialog()
        {
            DialogResult result = DialogResult.Cancel;
            Color textColor = GetTextColor();
            string text = GetText();
            int attributes = GetAttributes();
            int num = GetFontAttributes();
            int num2 = GetPos();
            double width = GetWidth();
            double height = GetHeight();
            Font font = GetFont();
            bool negate = GObject.HasFlag(num, GObject.FlagNegate);
            bool showFrame = num2 < 0 && GObject.HasFlag(attributes, GObject.FlagDrawFrame);
            HorizontalAlignment hAlign = HorizontalAlignment.Left;
            if (GObject.HasFlag(num, GObject.FlagAlignCenter))
            {
                hAlign = HorizontalAlignment.Center;
            }
            else if (GObject.HasFlag(num, GObject.FlagAlignRight))
            {
                hAlign = HorizontalAlignment.Right;
            }

            VerticalAlignment vAlign = VerticalAlignment.Top;
            if (GObject.HasFlag(num, GObject.FlagVAlignCenter))
            {
                vAlign = VerticalAlignment.Center;
            }
            else if (GObject.HasFlag(num, GObject.FlagVAlignBottom))
            {
                vAlign = VerticalAlignment.Bottom;
            }

            using (TextEditDialog dialog = new TextEditDialog(text, showFrame, negate, hAlign, vAlign, textColor, height, width, font, Dsd.DialogSettings, num2))
            {
                result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SetText(dialog.ResultText);
                    SetTextColor(dialog.TextColor);
                    if (num2 < 0)
                    {
                        GObject.SetFlag(ref attributes, GObject.FlagDrawFrame, dialog.Frame);
                        SetAttributes(attributes);
                    }

                    // Alignment bits are rebuilt from the dialog's values; anything other than
                    // Center or Right becomes left, and anything other than Center or Bottom
                    // becomes top.
                    GObject.SetFlag(ref num, GObject.FlagAlignLeft | GObject.FlagAlignCenter | GObject.FlagAlignRight | GObject.FlagVAlignTop | GObject.FlagVAlignCenter | GObject.FlagVAlignBottom, value: false);
                    hAlign = dialog.HAlign;
                    if (hAlign == HorizontalAlignment.Center)
                    {
                        GObject.SetFlag(ref num, GObject.FlagAlignCenter, value: true);
                    }
                    else if (hAlign == HorizontalAlignment.Right)
                    {
                        GObject.SetFlag(ref num, GObject.FlagAlignRight, value: true);
                    }
                    else
                    {
                        GObject.SetFlag(ref num, GObject.FlagAlignLeft, value: true);
                    }

                    vAlign = dialog.VAlign;
                    if (vAlign == VerticalAlignment.Center)
                    {
                        GObject.SetFlag(ref num, GObject.FlagVAlignCenter, value: true);
                    }
                    else if (vAlign == VerticalAlignment.Bottom)
                    {
                        GObject.SetFlag(ref num, GObject.FlagVAlignBottom, value: true);
                    }
                    else
                    {
                        GObject.SetFlag(ref num, GObject.FlagVAlignTop, value: true);
                    }

                    GObject.SetFlag(ref num, GObject.FlagNegate, dialog.Negate);
                    SetFontAttributes(num);
                    // The size goes through the SetWidth and SetHeight overrides, so for a column
                    // box the whole column and row change, and the width limit can refuse the new
                    // width. The font is then obtained from the shared resources using the
                    // dialog's font.
                    SetWidth(dialog.ResultWidth);
                    SetHeight(dialog.ResultHeight);
                    font = GObject.SHARED_RESOURCES.GetFont(dialog.TextFont);
                    SetFont(font);
                }
            }

            return result;
        }

        /// <summary>
        /// A double-click inside the box opens the edit dialog and reports the event as handled
        /// even if the dialog is cancelled. On OK, a parent signal line re-lays out before this box
        /// redraws.
        /// </summary>
        public override int OnMouseDoubleClick(double x, double y)
        {
            int num = base.OnMouseDoubleClick(x, y);
            if (num != 0)
            {
                return num;
            }

            if (!Contains(x, y))
            {
                return 0;
            }

            num = 1;
            if (ShowEditDialog() == DialogResult.OK)
            {
                if (GetSuper() is SignalLine obj)
                {
                    obj.UpdateLayout();
                }

                UpdatePrimitives();
                Dsd.RefreshView();
            }

            return num;
        }

        /// <summary>
        /// Sets the cursor and the drag offset while hovering or dragging. The stages below run in
        /// order, each only while no earlier stage has produced a nonzero result. num3 and num4
        /// start at 0, so transforming them to the root gives this box's origin in root
        /// coordinates.
        /// </summary>
        public override int OnMouseMove(double x, double y)
        {
            double num = 0.0;
            double num2 = 0.0;
            double num3 = 0.0;
            double num4 = 0.0;
            int num5 = base.OnMouseMove(x, y);
            if (num5 != 0)
            {
                return num5;
            }

            GObject.GetDragStart(out var gobj, out var x2, out var y2);
            // A role -3 box dragged in mode 0 outside its parent frame shows cursor 6, and the
            // later stages are skipped.
            if (gobj == this && Dsd.GetMode() == 0 && GetPos() == -3)
            {
                DsdFrame obj = (DsdFrame)GetSuper();
                double x3 = x;
                double y3 = y;
                TransformTo(ref x3, ref y3, obj);
                if (!obj.Contains(x3, y3))
                {
                    num5 = 1;
                    Dsd.SetCursor(6);
                }
            }
            else if (gobj == this && Dsd.GetMode() == 0 && GetPos() >= 0)
            {
                // A column box dragged from hit code 9 is a text drag. The cursor shows whether it
                // is a move, and the drag offset is the box's root-space origin plus the pointer
                // movement since the drag start, with the last argument true when the operation is
                // not a move.
                double x4 = x2;
                double y4 = y2;
                GetRoot().TransformTo(ref x4, ref y4, gobj);
                if (gobj.HitTest(x4, y4) == 9)
                {
                    num5 = 1;
                    Dsd.SetCursor(GObject.IsMoveOperation() ? 3 : 17);
                    TransformTo(ref num3, ref num4, GetRoot());
                    GetSuper().ToAbsolute(ref x, ref y);
                    double num6 = x - x2;
                    double num7 = y - y2;
                    GObject.SetDragOffset(num3 + num6, num4 + num7, gobj, !GObject.IsMoveOperation());
                }
            }

            // Resizable boxes pick the cursor from the hit-test code. While this box is being
            // dragged, the code comes from the drag start point converted into its own space, so
            // it stays the same for the whole drag. Codes 1, 4, 5 and 6 give column boxes
            // different cursors (14, 15) than other boxes.
            if (num5 == 0 && Dsd.GetMode() == 0 && HasFlag(GObject.FlagResizable))
            {
                double x5;
                double y5;
                if (gobj != null)
                {
                    x5 = x2;
                    y5 = y2;
                    GetRoot().TransformTo(ref x5, ref y5, this);
                }
                else
                {
                    x5 = x;
                    y5 = y;
                }

                int num8 = HitTest(x5, y5);
                switch (num8)
                {
                    case 1:
                        if (GetPos() < 0)
                        {
                            Dsd.SetCursor(10);
                        }
                        else
                        {
                            Dsd.SetCursor(14);
                        }

                        num5 = 1;
                        break;
                    case 2:
                        Dsd.SetCursor(11);
                        num5 = 1;
                        break;
                    case 3:
                        Dsd.SetCursor(12);
                        num5 = 1;
                        break;
                    case 4:
                        if (GetPos() < 0)
                        {
                            Dsd.SetCursor(13);
                        }
                        else
                        {
                            Dsd.SetCursor(15);
                        }

                        num5 = 1;
                        break;
                    case 5:
                        if (GetPos() < 0)
                        {
                            Dsd.SetCursor(13);
                        }
                        else
                        {
                            Dsd.SetCursor(15);
                        }

                        num5 = 1;
                        break;
                    case 6:
                        if (GetPos() < 0)
                        {
                            Dsd.SetCursor(10);
                        }
                        else
                        {
                            Dsd.SetCursor(14);
                        }

                        num5 = 1;
                        break;
                    case 7:
                        Dsd.SetCursor(12);
                        num5 = 1;
                        break;
                    case 8:
                        Dsd.SetCursor(11);
                        num5 = 1;
                        break;
                }

                // While this box is dragged on a hit code, a drag shadow shows the resized
                // rectangle from GetResizeRect, converted from the parent into the current
                // diagram's space and offset by the diagram's own x and y. Cursors 14 and 15 are
                // excluded, so column-box drags on codes 1, 4, 5 and 6 get no shadow.
                if (num5 != 0 && gobj == this && Dsd.GetCursor() != 14 && Dsd.GetCursor() != 15)
                {
                    GetResizeRect(num8, x, y, ref num, ref num2, ref num3, ref num4);
                    GetSuper().TransformTo(ref num, ref num2, Dsd.GetCurrent());
                    GObject obj2 = GObject.CreateDragShadow(this);
                    obj2.SetX(Dsd.GetCurrent().GetX() + num);
                    obj2.SetY(Dsd.GetCurrent().GetY() + num2);
                    obj2.SetWidth(num3);
                    obj2.SetHeight(num4);
                    obj2.RefreshPrimitives();
                    GObject.SetDragOffset(0.0, 0.0, obj2, false);
                }
            }

            // A movable box can be moved in mode 0 or 9 only while the drag start lies inside it.
            // A child of a signal line is centred on the point FindNearestSegment returns for the
            // pointer, the offset being that centre minus the box's current x and y. Any other box
            // follows the pointer movement from its root-space origin.
            if (num5 == 0 && gobj == this)
            {
                if (Dsd.GetMode() == 0 || Dsd.GetMode() == 9)
                {
                    if (HasFlag(GObject.FlagMovable))
                    {
                        double x6 = x2;
                        double y6 = y2;
                        GetRoot().TransformTo(ref x6, ref y6, this);
                        if (Contains(x6, y6))
                        {
                            Dsd.SetCursor(3);
                            if (GetSuper() is SignalLine obj3)
                            {
                                TransformTo(ref x, ref y, obj3);
                                int startBox = 0;
                                obj3.FindNearestSegment(ref x, ref y, ref startBox);
                                obj3.TransformTo(ref x, ref y, GetRoot());
                                num = x - GetWidth() / 2.0;
                                num2 = y - GetHeight() / 2.0;
                                GObject.SetDragOffset(num - base.x, num2 - base.y, gobj, false);
                            }
                            else
                            {
                                TransformTo(ref num3, ref num4, GetRoot());
                                GetSuper().ToAbsolute(ref x, ref y);
                                double num9 = x - x2;
                                double num10 = y - y2;
                                GObject.SetDragOffset(num3 + num9, num4 + num10, gobj, false);
                            }

                            num5 = 1;
                        }
                    }
                }
            }

            // Hovering inside the box in mode 0 with no drag in progress shows cursor 0.
            if (num5 == 0 && Dsd.GetMode() == 0 && Contains(x, y) && gobj == null)
            {
                Dsd.SetCursor(0);
                num5 = 1;
            }

            return num5;
        }

        /// <summary>
        /// The Delete key on a marked box acts by role and returns 0 in each case. -1 removes the
        /// object; -3 and -2 hide it and redraw the parent; -4 removes the parent signal line's
        /// description; -5 removes the additional description of the grandparent signal line. A
        /// column box only loses its text, so the column stays in place. Unmarked boxes defer to
        /// the base handler.
        /// </summary>
        public override int OnDeleteKey()
        {
            int result = 0;
            if (IsMarked())
            {
                int num = GetPos();
                if (num == -1)
                {
                    Delete_GObject();
                    Dsd.RefreshView();
                }
                else if (num == -3 || num == -2)
                {
                    SetFlag(GObject.FlagHidden, value: true);
                    GetSuper().RefreshPrimitives();
                    Dsd.RefreshView();
                }
                else if (num == -4)
                {
                    ((SignalLine)GetSuper()).RemoveDescription(andSub: false);
                    GetSuper().RefreshPrimitives();
                    Dsd.RefreshView();
                }
                else if (num == -5)
                {
                    if (GetSuper()?.GetSuper() is SignalLine obj)
                    {
                        obj.RemoveAdditionalDescription(andSub: false);
                        obj.RefreshPrimitives();
                        Dsd.RefreshView();
                    }
                }
                else if (num >= 0)
                {
                    text = "";
                    UpdatePrimitives();
                    Dsd.RefreshView();
                }
            }
            else
            {
                result = base.OnDeleteKey();
            }

            return result;
        }

        /// <summary>
        /// After the base fields, expects the keys fontAttributes, fontSize, pos, textColor and
        /// string in exactly this order, each followed by its value; a missing value or any other
        /// key returns false. The parameter pos is the token cursor, which is why the field below
        /// is written through this.pos.
        /// </summary>
        public override bool ReadLegacy(string[] tokens, ref int pos, Dictionary<int, GObject> objectOfId)
        {
            if (!ReadBase(tokens, ref pos, objectOfId))
            {
                return false;
            }

            switch (GObject.NextToken(tokens, ref pos))
            {
                case "fontAttributes":
                    {
                        string value = GObject.NextToken(tokens, ref pos);
                        if (value != null)
                        {
                            fontAttributes = GObject.ParseInt(value, 1);
                            break;
                        }

                        return false;
                    }
                default:
                    return false;
            }

            float num = 11f;
            switch (GObject.NextToken(tokens, ref pos))
            {
                case "fontSize":
                    {
                        string value;
                        if ((value = GObject.NextToken(tokens, ref pos)) != null)
                        {
                            num = GObject.ParseInt(value, 1);
                            break;
                        }

                        return false;
                    }
                default:
                    return false;
            }

            // Once the size is read, the font is rebuilt as regular Arial at that size, replacing
            // any font the box had.
            font = GObject.SHARED_RESOURCES.CreateFont("Arial", num, FontStyle.Regular);
            switch (GObject.NextToken(tokens, ref pos))
            {
                case "pos":
                    {
                        string value;
                        if ((value = GObject.NextToken(tokens, ref pos)) != null)
                        {
                            this.pos = GObject.ParseInt(value, 1);
                            break;
                        }

                        return false;
                    }
                default:
                    return false;
            }

            // A box that reads pos -1 becomes deletable, as in Read.
            if (this.pos == -1)
            {
                SetFlag(GObject.FlagDeletable, value: true);
            }

            switch (GObject.NextToken(tokens, ref pos))
            {
                case "textColor":
                    {
                        string value;
                        if ((value = GObject.NextToken(tokens, ref pos)) != null)
                        {
                            textColor = GObject.ConvertLegacyColor(GObject.ParseInt(value, 1));
                            break;
                        }

                        return false;
                    }
                default:
                    return false;
            }

            int num2 = 0;
            switch (GObject.NextToken(tokens, ref pos))
            {
                case "string":
                    {
                        string value;
                        if ((value = GObject.NextToken(tokens, ref pos)) != null)
                        {
                            num2 = GObject.ParseInt(value, 1);
                            break;
                        }

                        return false;
                    }
                default:
                    return false;
            }

            // A nonzero length is followed by one hex token whose byte count must match it
            // exactly. The text is decoded with the system default encoding from every byte except
            // the last. A length of 0 leaves the text unchanged.
            if (num2 != 0)
            {
                string value = GObject.NextToken(tokens, ref pos);
                if (value == null)
                {
                    return false;
                }

                byte[] bytes = GObject.HexToBytes(value);
                if (bytes.Length != num2)
                {
                    return false;
                }

                text = System.Text.Encoding.Default.GetString(bytes, 0, num2 - 1);
            }

            return true;
        }

        /// <summary>
        /// Clears the three horizontal bits and sets one: "Centered" or any value starting with an
        /// underscore means center, "Right" means right, and anything else left. Matching is
        /// case-sensitive, and align must not be null; Read meets this by skipping blank values.
        /// </summary>
        private void SetHAlign(string align)
        {
            GObject.SetFlag(ref fontAttributes, GObject.FlagAlignCenter | GObject.FlagAlignRight | GObject.FlagAlignLeft, value: false);
            if (align == "Centered" || align.StartsWith("_"))
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagAlignCenter, value: true);
            }
            else if (align == "Right")
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagAlignRight, value: true);
            }
            else
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagAlignLeft, value: true);
            }
        }

        /// <summary>
        /// Same scheme for the vertical bits, with "Bottom" as the second named value and top as
        /// the fallback.
        /// </summary>
        private void SetVAlign(string align)
        {
            GObject.SetFlag(ref fontAttributes, GObject.FlagVAlignCenter | GObject.FlagVAlignBottom | GObject.FlagVAlignTop, value: false);
            if (align == "Centered" || align.StartsWith("_"))
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagVAlignCenter, value: true);
            }
            else if (align == "Bottom")
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagVAlignBottom, value: true);
            }
            else
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagVAlignTop, value: true);
            }
        }

        /// <summary>
        /// Applies XML attributes over the current values: a blank or missing text, color or font
        /// attribute leaves that field as it is. The method returns 0 in all cases.
        /// </summary>
        public int Read(XElement node)
        {
            base.Read(node);
            string value = node.Attribute("text")?.Value;
            if (!string.IsNullOrWhiteSpace(value))
            {
                text = value;
            }

            value = node.Attribute("color")?.Value;
            if (!string.IsNullOrWhiteSpace(value))
            {
                // The color attribute holds the signed ARGB integer that Write produces.
                int argb = GObject.ParseInt(value, textColor.ToArgb());
                textColor = Color.FromArgb(argb);
            }

            value = node.Attribute("font")?.Value;
            if (!string.IsNullOrWhiteSpace(value))
            {
                font = GObject.SHARED_RESOURCES.GetFont(value);
            }

            // A negative position marks the text as free in fontAttributes. The is-* attributes
            // are then checked in this order, and the last one that is true sets pos, so
            // is-signal-description (-2) overrides the others. The free-text bit is decided before
            // these overrides.
            pos = GObject.ParseInt(node.Attribute("position")?.Value, pos);
            if (pos < 0)
            {
                GObject.SetFlag(ref fontAttributes, FlagFreeText, value: true);
            }

            value = node.Attribute("is-diagram-textbox")?.Value;
            if (!string.IsNullOrWhiteSpace(value) && value.ToLower() == "true")
            {
                pos = -3;
            }

            value = node.Attribute("is-signalline-description")?.Value;
            if (!string.IsNullOrWhiteSpace(value) && value.ToLower() == "true")
            {
                pos = -4;
            }

            value = node.Attribute("is-signalline-additional-description")?.Value;
            if (!string.IsNullOrWhiteSpace(value) && value.ToLower() == "true")
            {
                pos = -5;
            }

            value = node.Attribute("is-signal-description")?.Value;
            if (!string.IsNullOrWhiteSpace(value) && value.ToLower() == "true")
            {
                pos = -2;
            }

            // Only a box that ends up with pos -1 becomes deletable.
            if (pos == -1)
            {
                SetFlag(GObject.FlagDeletable, value: true);
            }

            // draw-frame and negate can only set their flags here, never clear them, so a false
            // value keeps whatever the box had before Read.
            value = node.Attribute("draw-frame")?.Value;
            if (!string.IsNullOrWhiteSpace(value) && value.ToLower() == "true")
            {
                SetFlag(GObject.FlagDrawFrame, value: true);
            }

            value = node.Attribute("negate")?.Value;
            if (!string.IsNullOrWhiteSpace(value) && value.ToLower() == "true")
            {
                GObject.SetFlag(ref fontAttributes, GObject.FlagNegate, value: true);
            }

            value = node.Attribute("valign")?.Value;
            if (!string.IsNullOrWhiteSpace(value))
            {
                SetVAlign(value);
            }

            value = node.Attribute("halign")?.Value;
            if (!string.IsNullOrWhiteSpace(value))
            {
                SetHAlign(value);
            }

            // A stored size above 0.5 that differs from the parsed font's size by more than 1e-6
            // replaces that size, keeping the family and style.
            float num = (float)GObject.ParseDouble(node.Attribute("original-font-size")?.Value, -1.0);
            if (num > 0.5 && Math.Abs(num - font.Size) > 1E-06)
            {
                font = GObject.SHARED_RESOURCES.GetFont(font.FontFamily.Name, num, font.Style);
            }

            return 0;
        }

        /// <summary>
        /// Returns the names SetHAlign recognises, so a Write followed by Read keeps the horizontal
        /// alignment; with no alignment bit set, Left is written.
        /// </summary>
        private string GetHAlignName()
        {
            if (GObject.HasFlag(fontAttributes, GObject.FlagAlignCenter))
            {
                return "Centered";
            }

            if (GObject.HasFlag(fontAttributes, GObject.FlagAlignRight))
            {
                return "Right";
            }

            return "Left";
        }

        private string GetVAlignName()
        {
            if (GObject.HasFlag(fontAttributes, GObject.FlagVAlignCenter))
            {
                return "Centered";
            }

            if (GObject.HasFlag(fontAttributes, GObject.FlagVAlignBottom))
            {
                return "Bottom";
            }

            return "Top";
        }

        /// <summary>
        /// Marks the box as saved and writes every attribute Read looks at. The caller supplies the
        /// role through the four flags, and Read rebuilds pos from those flags rather than from the
        /// position number.
        /// </summary>
        public void Write(XElement node, bool isDiagramTextbox, bool isSignallineDescription, bool isSignallineAdditionalDescription, bool isSignalDescription)
        {
            SetFlag(GObject.FlagSaved, value: true);
            base.Write(node);
            node.Add(new XAttribute("text", string.IsNullOrWhiteSpace(text) ? "" : text));
            // A null font is written as a fixed fallback string, and the original-font-size
            // attribute below is then omitted.
            node.Add(new XAttribute("font", (font == null) ? "Arial, 10pt" : GObject.SHARED_RESOURCES.FontToString(font)));
            // Color is written as the signed ARGB integer, which Read turns back with
            // Color.FromArgb.
            node.Add(new XAttribute("color", textColor.ToArgb().ToString()));
            string value;
            // A diagram text box writes -1 when it is its parent's first child and -2 otherwise;
            // the described boxes write -1 and column boxes write their index. On reading, a true
            // is-* flag overrides this number, so for those roles position only affects the
            // free-text bit.
            if (isDiagramTextbox)
            {
                value = ((GetSuper()?.GetChild(0) == this) ? "-1" : "-2");
                node.Add(new XAttribute("position", value));
            }
            else if (isSignallineDescription || isSignallineAdditionalDescription || isSignalDescription)
            {
                node.Add(new XAttribute("position", "-1"));
            }
            else
            {
                node.Add(new XAttribute("position", pos.ToString()));
            }

            // Flags are written as True or False, and Read compares them case-insensitively with
            // true.
            node.Add(new XAttribute("is-diagram-textbox", isDiagramTextbox ? "True" : "False"));
            node.Add(new XAttribute("is-signalline-description", isSignallineDescription ? "True" : "False"));
            node.Add(new XAttribute("is-signalline-additional-description", isSignallineAdditionalDescription ? "True" : "False"));
            node.Add(new XAttribute("is-signal-description", isSignalDescription ? "True" : "False"));
            node.Add(new XAttribute("draw-frame", HasFlag(GObject.FlagDrawFrame) ? "True" : "False"));
            node.Add(new XAttribute("negate", GObject.HasFlag(GetFontAttributes(), GObject.FlagNegate) ? "True" : "False"));
            node.Add(new XAttribute("valign", GetVAlignName()));
            node.Add(new XAttribute("halign", GetHAlignName()));
            if (font != null)
            {
                // Read reapplies this size when it differs from the size of the font parsed from
                // the font attribute.
                node.Add(new XAttribute("original-font-size", GObject.Double2String(font.Size)));
            }
        }
    }
}
