/*
 * Keeps a designation format as a list of lines, each a bracketed part with a prefix, a
 * placeholder of the form % plus two characters plus %, and a postfix. Setting Format parses the
 * text into Lines with regular expressions, and reading it rebuilds the text from Lines. Text
 * outside brackets and bracketed parts without a placeholder therefore do not survive a round
 * trip. Copies are made by reading one instance's Format and writing it into a new one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ValdeVan.FluidTools.Config.Base
{
    public class DesignationFormatString
    {
        public class FormatStringLine
        {
            private string content;
            public string Prefix { get; set; }
            public string Content
            {
                get { return content; }
                // Brackets around the whole value are removed once, so [x] and x store the same
                // content.
                set
                {
                    if (!string.IsNullOrEmpty(value) && value.StartsWith("[") && value.EndsWith("]"))
                    {
                        content = value.Substring(1, value.Length - 2);
                    }
                    else
                    {
                        content = value;
                    }
                }
            }
            public string Postfix { get; set; }

            public override string ToString()
            {
                // Lines with null or empty Content give an empty string and vanish from the
                // format. For example, prefix "No. " with content %ab% and no postfix gives [No.
                // %ab%].
                if (!string.IsNullOrEmpty(Content))
                {
                    return string.Format("[{0}{1}{2}]", Prefix ?? "", Content, Postfix ?? "");
                }
                return string.Empty;
            }
        }

        public string Format
        {
            get { return CreateFormatString(); }
            set { ParseFormatString(value); }
        }

        /// <summary>
        /// Format under the names the options and the format control use.
        /// </summary>
        public string DesignationFormatInternal { get { return Format; } set { Format = value; } }

        public List<FormatStringLine> Lines { get; private set; }

        public DesignationFormatString(string format)
        {
            Lines = new List<FormatStringLine>();
            Format = format;
        }

        /// <summary>
        /// Copies through the Format text, so the new instance gets new line objects and only lines
        /// with a placeholder carry over.
        /// </summary>
        protected DesignationFormatString(DesignationFormatString copy)
        {
            Lines = new List<FormatStringLine>();
            this.Format = copy.Format;
        }

        public DesignationFormatString CreateCopy()
        {
            return new DesignationFormatString(this);
        }

        /// <summary>
        /// Pads Lines with empty lines until index is valid: index 2 on a list of one line adds
        /// two. A negative index adds nothing.
        /// </summary>
        public void EnsureLineIndexAvailability(int index)
        {
            try
            {
                if (Lines == null) { Lines = new List<FormatStringLine>(); }
                if (Lines.Count < index + 1) { while (Lines.Count < index + 1) { Lines.Add(new FormatStringLine()); } }
            }
            catch (System.Exception)
            { }
        }

        private void ParseFormatString(string format)
        {
            Lines.Clear();

            if (string.IsNullOrEmpty(format))
            {
                return;
            }
            try
            {
                // Regular expression to capture the part within square brackets
                MatchCollection bracketMatches = Regex.Matches(format, @"\[[^\[\]]*?\]");

                // The pattern allows no brackets inside a match, so only innermost brackets are
                // found: in [a[b]c] only [b] matches.
                foreach (Match bracketMatch in bracketMatches)
                {
                    // Inside each captured part, we can apply another regex to capture the prefix, ID, and postfix
                    Match insideMatch = Regex.Match(bracketMatch.Value, @"\[(?<pre>[^\[\]]*?)(?<id>%..%)(?<post>[^\[\]]*?)\]");

                    // Extract values
                    string prefix = insideMatch.Groups["pre"].Value;
                    // A bracket without a placeholder makes the inner match fail and all three
                    // groups empty. That line is still added, with empty Content.
                    string id = insideMatch.Groups["id"].Value;
                    string postfix = insideMatch.Groups["post"].Value;

                    // Create the FormatStringLine object and assign the extracted values
                    Lines.Add(new FormatStringLine
                    {
                        Prefix = prefix,
                        Content = id,
                        Postfix = postfix
                    });
                }
            }
            catch (System.Exception)
            { }
        }

        private string CreateFormatString()
        {
            try
            {
                // Joins the line strings with nothing between them.
                return string.Join("", Lines.ToArray().Select(x => x.ToString()));
            }
            catch (System.Exception)
            { }
            return string.Empty;
        }
    }
}
