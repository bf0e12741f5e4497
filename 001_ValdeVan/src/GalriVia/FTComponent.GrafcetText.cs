using System.Collections.Generic;
using System.Text;

namespace GalriVia
{
    public partial class FTComponent
    {
        /// <summary>
        /// Reads the marks of a GRAFCET text: '/' negates the following term (identifier chars and
        /// "_{..}"/"^{..}" groups) or bracketed group, and the keywords RE and FE mark a rising or
        /// falling edge of the term after them. The marks are taken out of the returned text; the
        /// lists get, as indices into it, the overlined ranges (begin, end exclusive, and a level
        /// that is one higher than the highest overline inside), the positions where an up or down
        /// arrow goes, and the places of syntax errors (a '/' with nothing to negate, a ')' without
        /// '(' , an unclosed '(' or an edge keyword at the end). "/(a+/b)" gives "(a+b)" with "b"
        /// overlined at level 0 and "(a+b)" at level 1.
        /// </summary>
        public static unsafe string parse_grafcet_text(string text, List<int> subbeg, List<int> subend, List<int> hijibegin, List<int> upArrows, List<int> downArrows, List<int> errorMarks)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            StringBuilder sb = new StringBuilder(text.Length);
            // For each open '(': its index in the result, whether it is negated and the highest
            // overline level seen inside it (-1: none).
            Stack<int> open_pos = new Stack<int>();
            Stack<bool> open_neg = new Stack<bool>();
            Stack<int> open_inner = new Stack<int>();
            fixed (char* start = text)
            {
                char* p = start;
                while (*p != 0)
                {
                    if (*p == '/')
                    {
                        char* q = p + 1;
                        bool is_sub_super = false;
                        if (*q == '(')
                        {
                            open_pos.Push(sb.Length); open_neg.Push(true); open_inner.Push(-1);
                            sb.Append('(');
                            p = q + 1;
                        }
                        else if (is_token_or_sub_super(q, &is_sub_super))
                        {
                            int beg = sb.Length;
                            while (*q != 0 && is_token_or_sub_super(q, &is_sub_super))
                            {
                                if ((*q == '_' || *q == '^') && q[1] == '{')
                                {
                                    while (*q != 0 && *q != '}')
                                        sb.Append(*q++);
                                    if (*q == '}')
                                        sb.Append(*q++);
                                }
                                else
                                    sb.Append(*q++);
                            }
                            subbeg.Add(beg); subend.Add(sb.Length); hijibegin.Add(0);
                            if (open_inner.Count > 0 && open_inner.Peek() < 0)
                            {
                                open_inner.Pop(); open_inner.Push(0);
                            }
                            p = q;
                        }
                        else
                        {
                            errorMarks.Add(sb.Length);
                            p++;
                        }
                        continue;
                    }
                    if (*p == '(')
                    {
                        open_pos.Push(sb.Length); open_neg.Push(false); open_inner.Push(-1);
                        sb.Append('(');
                        p++;
                        continue;
                    }
                    if (*p == ')')
                    {
                        sb.Append(')');
                        p++;
                        if (open_pos.Count == 0)
                        {
                            errorMarks.Add(sb.Length - 1);
                            continue;
                        }
                        int beg = open_pos.Pop();
                        int inner = open_inner.Pop();
                        if (open_neg.Pop())
                        {
                            inner++;
                            subbeg.Add(beg); subend.Add(sb.Length); hijibegin.Add(inner);
                        }
                        if (open_inner.Count > 0 && open_inner.Peek() < inner)
                        {
                            open_inner.Pop(); open_inner.Push(inner);
                        }
                        continue;
                    }
                    if ((p == start || !IsIdentifierChar(p[-1])) && is_key_word(p))
                    {
                        bool rising = *p == 'R';
                        p += 2;
                        while (*p == ' ')
                            p++;
                        if (*p == 0)
                        {
                            errorMarks.Add(sb.Length);
                            continue;
                        }
                        if (sb.Length > 0 && sb[sb.Length - 1] != ' ')
                            sb.Append(' ');
                        (rising ? upArrows : downArrows).Add(sb.Length);
                        continue;
                    }
                    sb.Append(*p++);
                }
            }
            foreach (int pos in open_pos)
                errorMarks.Add(pos);
            return sb.ToString();
        }
    }
}
