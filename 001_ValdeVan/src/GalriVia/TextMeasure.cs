/*
 * Lays out label text in which "_{...}" marks a lowered, smaller run and "^{...}" a raised,
 * smaller run, and measures its size in pixels. MeasureString calls FmtLabels; it returns the
 * plain GDI+ measurement when the text has no markup, and otherwise bounds the positioned
 * fragments. The FmtLabels overload without a Graphics creates a temporary one from
 * SharedResources.reference_device and passes it on. The main FmtLabels splits the text into lines
 * and cuts each line at every marker, carrying x, y, scale and alignment state from one cut to the
 * next. Each line becomes a LabelTextLine holding its LabelTextFragment pieces.
 */
namespace GalriVia
{
    using System;
    using System.Drawing;
    using System.Collections.Generic;

    /// <summary>
    /// Label text measurement
    /// </summary>
    public static class TextMeasure
    {
        /// <summary>
        /// The layout treats "_{" and "^{" as openers and "}" as the return to the baseline; a lone
        /// "_" or "^" without a brace is plain text.
        /// </summary>
        private const string underscoreOpeningBrace = "_{";
        private const string circumflexOpeningBrace = "^{";
        private const string closingBrace = "}";

        /// <summary>
        /// Measure the size of a string in pixels
        /// </summary>
        /// <param name="g">The graphics instance</param>
        /// <param name="txt">The string</param>
        /// <param name="font">The font</param>
        /// <returns>SizeF</returns>
        public static SizeF MeasureString(Graphics g, string txt, Font font)
        {
            bool haveFmtLabels;
            LabelTextLine[] labels = FmtLabels(g, txt, font, out haveFmtLabels);
            // haveFmtLabels is true when any opener appears anywhere in the text, even if only one
            // line uses it.
            if (!haveFmtLabels)
            {
                return g.MeasureString(txt, font);
            }
            else
            {
                double W = 0;
                double H = 0;
                foreach (var line in labels)
                {
                    foreach (LabelTextFragment c in line.Positions)
                    {
                        W = Math.Max(c.Location.X + c.Width, W);
                    }
                    H += line.Height;
                }
                return new SizeF((float)W, (float)H);
            }
        }

        /// <summary>
        /// Return info for entire label
        /// </summary>
        /// <param name="txt">String to measure</param>
        /// <param name="font">The font</param>
        /// <param name="haveFmtLabels">true if the text contains subscripts or superscript markup</param>
        /// <returns>Positions of each string and position of transformed text</returns>
        // The name under which FTComponent.DrawShapes.cs, FTComponent.SvgPdfText.cs call FmtLabels.

        public static LabelTextLine[] FmtLabels(string txt, Font font, out bool haveFmtLabels)
        {
            // releases the GDI resources immediately after use
            using (Graphics g = SharedResources.reference_device.CreateGraphics())
            {
                // The Graphics is disposed when the using block ends; the returned arrays hold
                // only numbers and strings, so they stay usable after that.
                return FmtLabels(g, txt, font, out haveFmtLabels);
            }
        }

        /// <summary>
        /// Return info for entire label
        /// </summary>
        /// <param name="g">Graphics instance</param>
        /// <param name="txt">String to measure</param>
        /// <param name="font">The font</param>
        /// <param name="haveFmtLabels">true if the text contains subscripts or superscript markup</param>
        /// <returns>Positions of each string and position of transformed text</returns>
        public static LabelTextLine[] FmtLabels(Graphics g, string txt, Font font, out bool haveFmtLabels)
        {
            haveFmtLabels = txt.Contains(underscoreOpeningBrace) || txt.Contains(circumflexOpeningBrace);
            double Fh = font.Height;
            var lines = new List<LabelTextLine>();
            // Every piece the split yields, including empty ones, becomes its own LabelTextLine.
            string[] sa0 = txt.Split(Environment.NewLine.ToCharArray());
            foreach (string s in sa0)
            {
                // Each fragment of the line is measured
                // separately from the other text
                var fmtTxt = new List<LabelTextFragment>();

                string fixedTxt = s;
                double x = 0;
                double y = 0;
                // Despite their names, y_sub and y_super hold x positions: a "^" run stores its
                // start x in y_sub and a "_" run stores its start in y_super, and -1 means no run
                // is open.
                double y_sub = -1;
                double y_super = -1;
                // maxX_sub is recorded while y is negative (raised text) and maxX_super while y is
                // positive (lowered text).
                double maxX_sub = 0;
                double maxX_super = 0;
                // Farthest x reached at this level; a "}" sends x back here, so text after a
                // sub/superscript pair follows the longer of the two.
                double maxX_level = 0;
                double theScale = 1.0;
                // excess holds the text from the next marker onward; the do loop runs one pass per
                // fragment until it is empty.
                string excess = "";

                // Label contains formatting
                bool haveFmt = fixedTxt.Contains(underscoreOpeningBrace) || fixedTxt.Contains(circumflexOpeningBrace);

                // The tallest unscaled measured height of any fragment becomes the line height.
                double maxY = 0;
                // Each pass draws a single level substring
                do
                {
                    if (haveFmt)
                    {
                        if (excess.Length > 0)
                        {
                            // TrimEnd drops every trailing "}", since those only return to the
                            // baseline with nothing after them; "_{1}" becomes "_{1".
                            fixedTxt = excess.TrimEnd('}');
                        }
                        excess = "";    // will set on this pass if we find a substr at nested level
                        bool lineDone = false;
                        // Consumes markers at the front of fixedTxt one by one, moving x, y and
                        // scale, until ordinary text leads or no marker remains.
                        for (;  ;)
                        {
                            // At the baseline, a lead that is not "_" or "^" starts fresh text, so
                            // the level end is recorded and all stacking state is cleared.
                            if (FTCompare.IsZero(y))
                            {
                                if (fixedTxt.Length > 0 && fixedTxt[0] != '_' && fixedTxt[0] != '^')
                                {
                                    // end of nesting level
                                    maxX_level = x;
                                    maxX_super = maxX_sub = y_super = y_sub = -1;
                                    theScale = 1.0;
                                }
                            }
                            else if (y < 0)
                            {
                                maxX_sub = x;
                            }
                            else if (y > 0)
                            {
                                maxX_super = x;
                            }
                            if (fixedTxt.Contains(underscoreOpeningBrace) ||
                                fixedTxt.Contains(circumflexOpeningBrace) ||
                                fixedTxt.Contains(closingBrace))
                            {
                                int underscore = fixedTxt.IndexOf(underscoreOpeningBrace);
                                int circumflex = fixedTxt.IndexOf(circumflexOpeningBrace);
                                int closing = fixedTxt.IndexOf(closingBrace);
                                // These two tests leave underscore holding the earliest index of
                                // any of the three markers, or -1 when none is found.
                                if (underscore < 0 ||
                                    (circumflex >= 0 && circumflex < underscore))
                                {
                                    underscore = circumflex;
                                }
                                if (underscore < 0 ||
                                    (closing >= 0 && closing < underscore))
                                {
                                    underscore = closing;
                                }
                                if (underscore == 0)
                                {
                                    if (fixedTxt[0] == '_')
                                    {
                                        // A "^" run already opened at this level, so the lowered
                                        // run starts at that same x and the two stack vertically.
                                        if (y_sub >= 0)
                                        {
                                            // align with the preceding superscript - reset x
                                            x = y_sub;
                                        }
                                        else
                                        {
                                            // new subscript - save its position
                                            x = Math.Max(maxX_super, x);
                                            y_super = x;
                                        }
                                        // Positive y moves the run down a third of the font
                                        // height, since screen y grows downward.
                                        y = Fh / 3.0;
                                        theScale = 0.7;
                                    }
                                    else if (fixedTxt[0] == '^')
                                    {
                                        if (y_super >= 0)
                                        {
                                            // align with the preceding subscript - reset x
                                            x = y_super;
                                        }
                                        else
                                        {
                                            // new superscript - save its position
                                            x = Math.Max(maxX_sub, x);
                                            y_sub = x;
                                        }
                                        // Negative y raises the run by an eighth of the font
                                        // height.
                                        y = -Fh / 8;
                                        theScale = 0.7;
                                    }
                                    else if (fixedTxt[0] == '}')
                                    {
                                        y = 0;
                                        // A closing brace drops back to the baseline at the
                                        // farthest x reached so far.
                                        x = maxX_level;
                                    }
                                    // The marker's first character is removed and then its "{" if
                                    // present, and the loop looks at the new front.
                                    if (fixedTxt.Length > 1)
                                    {
                                        fixedTxt = fixedTxt.Substring(1);
                                        if (fixedTxt[0] == '{')
                                        {
                                            fixedTxt = fixedTxt.Substring(1);
                                        }
                                        continue;
                                    }
                                    else
                                    {
                                        // Only a remaining text of a single "}" reaches this; the
                                        // line then ends without adding another fragment.
                                        lineDone = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    // Text before the marker forms this pass's fragment; for
                                    // "A_{1}", fixedTxt becomes "A" and excess "_{1}".
                                    if (underscore > 0)
                                    {
                                        excess = fixedTxt.Substring(underscore);
                                        fixedTxt = fixedTxt.Substring(0, underscore);
                                    }
                                    break;
                                }
                            }
                            else
                            {
                                // No marker is left, so all remaining text is one fragment.
                                break;
                            }
                        }
                        if (lineDone)
                        {
                            break;
                        }
                    }
                    // Location is an offset within the line, at the x and y the marker handling
                    // left.
                    var tx = new LabelTextFragment { Text = fixedTxt };
                    fmtTxt.Add(tx);
                    var pt = new PointD(x, y);
                    tx.Location = pt;
                    SizeF dims = g.MeasureString(fixedTxt, font);
                    // Width is scaled, then Fh/8 is taken off; with Fh = 16, a 40-pixel run at
                    // scale 0.7 gives 28 - 2 = 26.
                    tx.Width = dims.Width * theScale - Fh / 8;
                    tx.Height = Fh * theScale;
                    maxY = Math.Max(maxY, dims.Height);
                    // Only markup lines advance x, since a line without markup is measured in a
                    // single pass.
                    if (haveFmt)
                    {
                        x += tx.Width;
                        maxX_level = Math.Max(x, maxX_level);
                    }
                    else
                    {
                        maxX_level = Math.Max(dims.Width, maxX_level);
                    }
                } while (excess.Length > 0);
                // The Fh/8 taken off each fragment is added back once to the line width.
                lines.Add(new LabelTextLine
                {
                    Positions = fmtTxt.ToArray(),
                    Width = maxX_level + Fh / 8,
                    Height = maxY
                });
            }
            return lines.ToArray();
        }

        /// <summary>
        /// A positioned fragment of label text
        /// </summary>
        public class LabelTextFragment
        {
            /// <summary>
            /// Offset from the line's top-left corner, with y positive for lowered and negative for
            /// raised runs.
            /// </summary>
            public PointD Location;
            public double Height;
            public double Width;
            public string Text;
        }

        /// <summary>
        /// The fragments and size of one label line
        /// </summary>
        public class LabelTextLine
        {
            /// <summary>
            /// Fragments in the order their text appears in the line.
            /// </summary>
            public LabelTextFragment[] Positions;
            public double Height;
            public double Width;
        }
    }
}
