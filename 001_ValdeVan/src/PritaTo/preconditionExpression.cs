/*
 * Parses a small boolean precondition language and evaluates it against an XML tree. The text is
 * split into tokens, then parsed by recursive descent with the precedence OR, AND, NOT, relation,
 * primary, each level a nested class with a static Parse method that advances a shared `pos`
 * cursor. Component references are backslash paths that are resolved from a start element to an
 * `mo` or `parameter` element. Evaluation works on strings, not booleans: results are "true",
 * "false", a parameter value or the "< !undefined! >" marker. Every ToString rebuilds text that
 * can be parsed again.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Xml.Linq;

namespace PritaTo
{
    /// <summary>
    /// Root of the parse tree: a list of terms joined by OR. Instances come only from
    /// ParsePreconditionExpression, since the constructor is private.
    /// </summary>
    public class PreconditionExpression
    {
        /// <summary>
        /// Parsed form of a path such as `.\..\~-1\Width` or `Frame.Width`, stored as a list of
        /// steps that Eval walks from a start element.
        /// </summary>
        public class ComponentReference
        {
            /// <summary>
            /// Steps in path order; a leading "." step only marks where the first name is searched
            /// and is never walked.
            /// </summary>
            List<RelativeIdentifier> m_identifiers = new List<RelativeIdentifier>();
            public ComponentReference(string text)
            {
                
                text = text.Trim();

                // Backslashes separate path segments, and empty segments from doubled or trailing
                // backslashes are dropped.
                string[] identifiers = text.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

                if (identifiers.Length == 0) return;

                int i = 0;
                String s = identifiers[i++];

                // Check if starting with "." for pointing to current node!
                if ((s.Length > 0) && (s[0] == '.') && ((s.Length == 1) || (s[1] != '.')))
                {
                    // Only a lone leading dot counts here; `..` is a parent step. For `.\Width`
                    // the first segment "." adds the "." step and leaves an empty string, which
                    // the loop skips.
                    m_identifiers.Add(new RelativeIdentifier("."));
                    s = s.Substring(1);
                }

                // Group 1 is an optional minus and digits, group 2 the rest; `~-1` gives "-1" and
                // "", `~2x` gives "2" and "x".
                Regex siblingnumberRegex = new Regex("~(-?\\d*)(.*)");
                while (true)
                {
                    s = s.Trim();
                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        if (s == "..")
                        {
                            m_identifiers.Add(new RelativeIdentifier(".."));
                        }
                        else if (s[0] == '~')
                        {
                            Match siblingnumberMatch = siblingnumberRegex.Match(s);

                            string relStartSiblingText = default(string);
                            string name = default(string);
                            if (siblingnumberMatch.Success)
                            {
                                relStartSiblingText = siblingnumberMatch.Groups[1].Value;
                                name = siblingnumberMatch.Groups[2].Value;
                            }
                            // Only a pure offset becomes a sibling step. A bare `~` has empty
                            // groups and falls to the else branch, becoming a name step "~" with
                            // offset 0, which Eval still treats as a sibling step that returns the
                            // same element.
                            if ((!string.IsNullOrWhiteSpace(relStartSiblingText)) && (string.IsNullOrWhiteSpace(name)))
                            {
                                m_identifiers.Add(new RelativeIdentifier("~", int.Parse(relStartSiblingText)));
                            }
                            else
                            {
                                // Any other `~` text, such as `~2x`, is kept whole as an ordinary
                                // name.
                                m_identifiers.Add(new RelativeIdentifier(s));
                            }
                        }
                        else
                        {
                            // Dots inside a segment also separate names, so `Frame.Width` yields
                            // two name steps, just as `Frame\Width` does.
                            string[] names = s.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string name in names)
                            {
                                m_identifiers.Add(new RelativeIdentifier(name.Trim()));
                            }
                        }
                    }
                    // The loop body runs once per segment, the first one having been taken before
                    // the loop.
                    if (i >= identifiers.Length)
                    {
                        break;
                    }
                    else
                    {
                        s = identifiers[i++];
                    }

                }

            }

            /// <summary>
            /// Rebuilds the path with backslashes; names split on dots come back as `Frame\Width`,
            /// which parses to the same steps.
            /// </summary>
            public override string ToString()
            {
                if ((m_identifiers == null) || (m_identifiers.Count == 0)) return "< !undefined! >";
                string str = "";
                foreach (RelativeIdentifier identifier in m_identifiers)
                {
                    if (identifier.name == ".")
                    {
                        str += ".";
                    }
                    else if (identifier.name == "..")
                    {
                        str += @"\..";
                    }
                    else if (identifier.name == "~")
                    {
                        str += string.Format(@"\~{0}", identifier.relStartSibling);
                    }
                    else
                    {
                        str += @"\" + identifier.name;
                    }
                }
                // Every step except "." is written with a leading backslash, so the one at the
                // front is removed; `.\..` keeps its dot because "." is written without one.
                if ((str.Length > 0) && (str.StartsWith(@"\")))
                {
                    str = str.Substring(1);
                }
                return str;
            }

            /// <summary>
            /// Checks the start element itself first, then each ancestor, returning the nearest
            /// `mo` element whose name attribute equals the identifier, or null at the root.
            /// </summary>
            private static XElement _findIdentifierOnParentChain(XElement imxMoNode, string ident)
            {
                while (true)
                {
                    if ((imxMoNode.Name == "mo") && (IMX.GetAttributeValue(imxMoNode, "name") == ident))
                    {
                        return imxMoNode;
                    }
                    if (imxMoNode.Parent == null)
                    {
                        break;
                    }
                    imxMoNode = imxMoNode.Parent;
                }
                return null;
            }

            /// <summary>
            /// Breadth-first search from the start element itself, so the shallowest match wins
            /// and, at equal depth, the one earlier in document order. Unlike the ancestor search,
            /// `parameter` elements match as well as `mo` elements.
            /// </summary>
            private static XElement _findChildIdentifier(XElement imxMoNode, string ident)
            {
                Queue<XElement> queue = new Queue<XElement>();
                queue.Enqueue(imxMoNode);
                while (queue.Count > 0)
                {
                    imxMoNode = queue.Dequeue();
                    if ((imxMoNode.Name == "mo") || (imxMoNode.Name == "parameter"))
                    {
                        if (IMX.GetAttributeValue(imxMoNode, "name") == ident)
                        {
                            return imxMoNode;
                        }
                    }
                    foreach (XElement child in imxMoNode.Elements())
                    {
                        queue.Enqueue(child);
                    }
                }
                return null;
            }

            /// <summary>
            /// Moves by an offset among the `mo` children of the parent, counted in document order;
            /// other element kinds are skipped and do not count.
            /// </summary>
            private static XElement _findRelativeSiblingIdentifier(XElement imxMoNode, int relStartSibling)
            {
                XElement parent = imxMoNode.Parent;
                if (parent == null)
                {
                    return null;
                }
                int identifierIndex = -1;
                List<XElement> identifierSiblings = new List<XElement>();
                foreach (XElement sibling in parent.Elements())
                {
                    if (sibling.Name == "mo")
                    {
                        identifierSiblings.Add(sibling);
                        if (imxMoNode == sibling)
                        {
                            identifierIndex = identifierSiblings.Count - 1;
                        }
                    }
                }
                // Fails if the start element is not itself an `mo` or the target index is out of
                // range. With siblings mo A, parameter, mo B, mo C and start B (index 1), offset
                // -1 gives A, while offset 2 gives index 3 and null.
                if ((identifierIndex < 0) || ((identifierIndex + relStartSibling) < 0) || ((identifierIndex + relStartSibling) >= identifierSiblings.Count))
                {
                    return null;
                }
                imxMoNode = identifierSiblings[identifierIndex + relStartSibling];
                return imxMoNode;
            }

            /// <summary>
            /// Walks the steps from the start element. Any failed lookup returns the undefined
            /// marker. A result is produced only when the last step is a name: a `parameter` gives
            /// its value attribute and any other element gives "true". A path ending in `..` or
            /// `~n` falls through to the marker.
            /// </summary>
            public string Eval(XElement imxMoNode)
            {
                string str = "< !undefined! >";
                if ((m_identifiers == null) || (m_identifiers.Count == 0))
                {
                    return str;
                }
                // The first name is searched once, in a way set by how the path starts; every
                // later name goes through IMX.GetParentChainMoParameter from the current element.
                bool goUpOnFirstIdentifier = false;
                bool goDeepOnNextIdentifier = false;
                RelativeIdentifier identifier = m_identifiers[0];
                int i = 0;
                // With a leading "." the first name is searched among descendants. The "." step is
                // skipped because it is only a marker.
                if (identifier.name == ".")
                {
                    i += 1;
                    goUpOnFirstIdentifier = true;
                }
                else if (identifier.name == "..")
                {
                    // A leading ".." also selects the descendant search for the first name, but
                    // the ".." step is not skipped and is walked by the loop first.
                    goUpOnFirstIdentifier = true;
                }
                while (i < m_identifiers.Count)
                {
                    identifier = m_identifiers[i++];
                    if (identifier.name == "..")
                    {
                        // A null result means there is no element to move to, and the marker is
                        // returned at once.
                        imxMoNode = IMX.GetParentMo(imxMoNode);
                        if (imxMoNode == null)
                        {
                            return str;
                        }
                    }
                    else if (identifier.name == "~")
                    {
                        // Uses the offset parsed from `~n`; a bare `~` has offset 0 and stays on
                        // the current element.
                        imxMoNode = _findRelativeSiblingIdentifier(imxMoNode, identifier.relStartSibling);
                        if (imxMoNode == null)
                        {
                            return str;
                        }
                    }
                    else
                    {
                        if (goDeepOnNextIdentifier)
                        {
                            imxMoNode = IMX.GetParentChainMoParameter(imxMoNode, identifier.name);
                            if (imxMoNode == null)
                            {
                                return str;
                            }
                        }
                        else
                        {
                            goDeepOnNextIdentifier = true;
                            // Without a leading "." or "..", `Frame\Width` finds Frame on the
                            // ancestor chain and then looks up Width from there.
                            imxMoNode = goUpOnFirstIdentifier ? _findChildIdentifier(imxMoNode, identifier.name) : _findIdentifierOnParentChain(imxMoNode, identifier.name);
                            if (imxMoNode == null)
                            {
                                return str;
                            }
                        }
                        // Reached only after a name step; `i` already points past it, so equality
                        // means the path has been fully consumed.
                        if (i == m_identifiers.Count)
                        {
                            if (imxMoNode.Name == "parameter")
                            {
                                string paramString = IMX.GetAttributeValue(imxMoNode, "value");
                                if (paramString != null)
                                {
                                    return paramString;
                                }
                                return str;
                            }
                            else
                            {
                                // A matched non-parameter element, such as an `mo`, makes the path
                                // an existence test.
                                return "true";
                            }
                        }
                    }
                }
                return str;
            }

            /// <summary>
            /// One path step: ".", "..", "~" with an offset, or a name.
            /// </summary>
            public class RelativeIdentifier
            {
                public string name = "";
                public int relStartSibling;
                public RelativeIdentifier(string name, int relStartSibling = 0)
                {
                    this.name = name;
                    this.relStartSibling = relStartSibling;
                }
                /// <summary>
                /// Shows the offset only when it is non-zero, so ("~", -1) prints "~-1" and ("~",
                /// 0) prints "~".
                /// </summary>
                public override string ToString()
                {
                    if (relStartSibling != 0)
                    {
                        return string.Format("{0}{1}", name, relStartSibling);
                    }
                    return name;
                }
            }

        }

        /// <summary>
        /// Leaf operand: exactly one of a parenthesised sub-expression, quoted text, a component
        /// reference or a number, chosen by ParsePrimary. The private constructor fills one slot
        /// and leaves the others null or NaN.
        /// </summary>
        public class Primary
        {
            PreconditionExpression m_preCodendition;
            string m_string;
            ComponentReference m_componentReference;
            /// <summary>
            /// NaN unless the operand is a number; ToString and Eval reach the number branch only
            /// when the other three fields are null.
            /// </summary>
            double m_number = double.NaN;

            /// <summary>
            /// Relation uses this to put the component reference on the left side of a comparison.
            /// </summary>
            public bool isComponentReference
            {
                get { return m_componentReference != null; }
            }

            /// <summary>
            /// Reads one operand at `pos` and leaves `pos` after it; returns null on failure, which
            /// every caller passes up unchanged.
            /// </summary>
            public static Primary ParsePrimary(List<string> textList, ref int pos)
            {
                if (pos >= textList.Count) return null;
                Primary primary = null;

                // Recurses into the top-level parser, which stops at the first token that is not
                // AND or OR, so a `)` ends the sub-expression.
                if (textList[pos] == "(")
                {
                    pos++;
                    PreconditionExpression preconditionExpression = PreconditionExpression.ParsePreconditionExpression(textList, ref pos);
                    if (preconditionExpression == null) return null;
                    // A sub-expression that consumed every token has no closing ")" and fails.
                    if ((pos >= textList.Count) || (textList[pos] != ")")) return null;
                    pos++;
                    // Parentheses are kept in the tree so that ToString writes them back.
                    primary = new Primary(preconditionExpression, null, null, double.NaN);
                }
                else if (textList[pos] == "\"")
                {
                    // Joins the tokens up to the next quote with nothing between them. The
                    // tokenizer has already dropped spaces, so `"a b"` becomes "ab", while `(` or
                    // `=` inside the quotes are kept.
                    pos++;
                    string text = "";
                    while (pos < textList.Count)
                    {
                        if (textList[pos] == "\"")
                        {
                            pos++;
                            primary = new Primary(null, text, null, double.NaN);
                            break;
                        }
                        else
                        {
                            text += textList[pos++];
                        }
                    }
                    // No closing quote before the end of the tokens fails.
                    if (primary == null) return null;
                }
                else
                {
                    double num;
                    // NumberStyles.Any also accepts group separators and a currency sign, so
                    // "1,000" becomes 1000. Any token that does not parse, including AND, OR or
                    // NOT in an operand position, becomes a component reference.
                    if (double.TryParse(textList[pos], NumberStyles.Any, CultureInfo.InvariantCulture, out num))
                    {
                        primary = new Primary(null, null, null, num);
                        pos++;
                    }
                    else
                    {
                        ComponentReference rcid = new ComponentReference(textList[pos]);
                        primary = new Primary(null, null, rcid, double.NaN);
                        pos++;
                    }
                }

                return primary;
            }

            public override string ToString()
            {
                string str = "";
                if (m_preCodendition != null)
                {
                    str = string.Format("({0})", m_preCodendition);
                }
                else if (m_string != null)
                {
                    str = "\"" + m_string + "\"";
                }
                else if (m_componentReference != null)
                {
                    str = string.Format("{0}", m_componentReference);
                }
                else
                {
                    // The round-trip format "g16" with the invariant culture prints "1.50" as
                    // "1.5".
                    str = m_number.ToString("g16", CultureInfo.InvariantCulture);
                }
                return str;
            }

            public string Eval(XElement imxMoNode)
            {
                if (m_preCodendition != null)
                {
                    return m_preCodendition.Eval(imxMoNode);
                }
                else if (m_string != null)
                {
                    return m_string;
                }
                else if (m_componentReference != null)
                {
                    return m_componentReference.Eval(imxMoNode);
                }
                // Numbers are compared as text, so `1.50` on the pattern side becomes the pattern
                // "1.5".
                return m_number.ToString("g16", CultureInfo.InvariantCulture);
            }

            private Primary(PreconditionExpression preCodendition, string text, ComponentReference componentReference, double number)
            {
                m_preCodendition = preCodendition;
                m_string = text;
                m_componentReference = componentReference;
                m_number = number;
            }
        }

        /// <summary>
        /// Comparison of two operands, or a single operand when there is no operator.
        /// </summary>
        public class Relation
        {
            public enum RelOps
            {
                Less,
                LessOrEqual,
                Greater,
                GreaterOrEqual,
                Equal,
                NotEqual,
                Undefined
            }

            /// <summary>
            /// Maps an operator back to the text that ParseRelation accepts.
            /// </summary>
            public static string ToString(RelOps value)
            {
                switch (value)
                {
                    case RelOps.Less:
                        return "<";
                    case RelOps.LessOrEqual:
                        return "<=";
                    case RelOps.Greater:
                        return ">";
                    case RelOps.GreaterOrEqual:
                        return ">=";
                    case RelOps.Equal:
                        return "=";
                    case RelOps.NotEqual:
                        return "<>";
                    default:
                        return "< !undefined! >";
                }
            }

            private Primary m_primary1;
            private Primary m_primary2;

            /// <summary>
            /// Undefined marks a relation that is a single operand.
            /// </summary>
            private RelOps m_relOp = RelOps.Undefined;

            public static Relation ParseRelation(List<string> textList, ref int pos)
            {
                if (pos >= textList.Count) return null;

                Primary primary1 = Primary.ParsePrimary(textList, ref pos);
                if (primary1 == null) return null;

                // A lone operand at the end of the tokens is a complete relation.
                if (pos >= textList.Count)
                {
                    return new Relation(primary1, RelOps.Undefined, null);
                }
                RelOps relop = RelOps.Undefined;
                // The tokenizer emits `<`, `>` and `=` as single tokens, so `<=`, `<>` and `>=`
                // are rebuilt here from two tokens.
                if (textList[pos] == "<")
                {
                    pos++;
                    // An operator at the very end of the text has no right operand and fails.
                    if (pos >= textList.Count) return null;
                    if (textList[pos] == "=")
                    {
                        pos++;
                        relop = RelOps.LessOrEqual;
                    }
                    else if (textList[pos] == ">")
                    {
                        pos++;
                        relop = RelOps.NotEqual;
                    }
                    else
                    {
                        relop = RelOps.Less;
                    }
                }
                else if (textList[pos] == ">")
                {
                    pos++;
                    if (pos >= textList.Count) return null;
                    if (textList[pos] == "=")
                    {
                        pos++;
                        relop = RelOps.GreaterOrEqual;
                    }
                    else
                    {
                        relop = RelOps.Greater;
                    }
                }
                else if (textList[pos] == "=")
                {
                    relop = RelOps.Equal;
                    pos++;
                }
                else
                {
                    // Any other token, such as AND, OR or `)`, ends the relation without consuming
                    // anything.
                    return new Relation(primary1, RelOps.Undefined, null);
                }

                Primary primary2 = Primary.ParsePrimary(textList, ref pos);
                if (primary2 == null) return null;

                return new Relation(primary1, relop, primary2);
            }

            public override string ToString()
            {
                // A relation with an operator but no right operand has no valid text.
                if ((m_primary1 == null) || ((m_relOp != RelOps.Undefined) && (m_primary2 == null))) return "< !undefined! >";
                string str = m_primary1.ToString();
                if (m_relOp != RelOps.Undefined)
                {
                    str += string.Format(" {0} {1}", ToString(m_relOp), m_primary2);
                }
                return str;
            }

            /// <summary>
            /// A single operand passes its own value through, such as a parameter value or "true".
            /// Only = and &lt;&gt; yield "true" or "false"; any other operator returns the
            /// undefined marker.
            /// </summary>
            public string Eval(XElement imxMoNode)
            {
                if (m_primary1 == null)
                {
                    return "false";
                }
                if (m_primary2 == null)
                {
                    return m_primary1.Eval(imxMoNode);
                }
                string p1 = m_primary1.Eval(imxMoNode);
                string p2 = m_primary2.Eval(imxMoNode);
                if (m_relOp == RelOps.Equal)
                {
                    // The right value is used as a regular-expression pattern and searched
                    // anywhere in the left value, not compared for equality. A reference value
                    // "Steel-S235" matches the pattern "S235", and so does "XS2350".
                    if (Regex.Match(p1, p2).Success) return "true";
                    return "false";
                }
                else if (m_relOp == RelOps.NotEqual)
                {
                    if (Regex.Match(p1, p2).Success) return "false";
                    return "true";
                }
                return "< !undefined! >";
            }

            private Relation(Primary primary1, RelOps relOp, Primary primary2)
            {
                m_relOp = relOp;
                // If the right operand is a component reference, the two operands are swapped so
                // that the reference value is matched against the literal pattern. `"S235" =
                // Grade` is stored and printed as `Grade = "S235"`. When both sides are
                // references, they are swapped too.
                if ((primary2 != null) && (primary2.isComponentReference))
                {
                    m_primary1 = primary2;
                    m_primary2 = primary1;
                }
                else
                {
                    m_primary1 = primary1;
                    m_primary2 = primary2;
                }
            }

        }

        /// <summary>
        /// A relation with an optional leading NOT.
        /// </summary>
        public class LogicalFactor
        {
            bool m_negated;
            Relation m_relation;

            public static LogicalFactor ParseLogicalFactor(List<string> textList, ref int pos)
            {
                if (pos >= textList.Count) return null;
                bool negated = false;
                // Only one NOT is consumed; a second one is read by ParseRelation as a component
                // reference.
                if (textList[pos] == "NOT")
                {
                    negated = true;
                    pos++;
                }
                Relation relation = Relation.ParseRelation(textList, ref pos);
                if (relation == null) return null;

                return new LogicalFactor(negated, relation);
            }

            public override string ToString()
            {
                if (m_relation == null) return "< !undefined! >";
                return (m_negated ? "NOT " : "") + m_relation.ToString();
            }

            public string Eval(XElement imxMoNode)
            {
                if (m_relation == null)
                {
                    return "false";
                }
                string str = m_relation.Eval(imxMoNode);
                if (m_negated)
                {
                    // Anything other than "true" negates to "true", including "false", the
                    // undefined marker and parameter values such as "5".
                    str = (str == "true") ? "false" : "true";
                }
                return str;
            }

            private LogicalFactor(bool negated, Relation relation)
            {
                m_negated = negated;
                m_relation = relation;
            }
        }

        /// <summary>
        /// Factors joined by AND.
        /// </summary>
        public class LogicalTerm
        {
            List<LogicalFactor> m_logicalfactors;

            public static LogicalTerm ParseLogicalTerm(List<string> textList, ref int pos)
            {
                if (pos >= textList.Count) return null;

                LogicalFactor logicalFactor = LogicalFactor.ParseLogicalFactor(textList, ref pos);
                if (logicalFactor == null) return null;

                List<LogicalFactor> logicalFactors = new List<LogicalFactor>();
                logicalFactors.Add(logicalFactor);

                // Consumes "AND factor" pairs until any other token; a trailing AND with nothing
                // after it fails because ParseLogicalFactor returns null at the end.
                while (pos < textList.Count)
                {
                    if (textList[pos] != "AND")
                    {
                        if (logicalFactors.Count == 0) return null;
                        else break;
                    }

                    pos++;

                    logicalFactor = LogicalFactor.ParseLogicalFactor(textList, ref pos);
                    if (logicalFactor == null) return null;
                    logicalFactors.Add(logicalFactor);
                }

                return new LogicalTerm(logicalFactors);
            }

            public override string ToString()
            {
                if ((m_logicalfactors == null) || (m_logicalfactors.Count == 0)) return "< !undefined! >";
                string str = m_logicalfactors[0].ToString();
                for (int i = 1; i < m_logicalfactors.Count; i++)
                {
                    str += string.Format(" AND {0}", m_logicalfactors[i]);
                }
                return str;
            }

            public string Eval(XElement imxMoNode)
            {
                if ((m_logicalfactors == null) || (m_logicalfactors.Count == 0))
                {
                    return "false";
                }
                // A single factor passes its value through unchanged, so a lone reference can
                // yield a parameter value rather than a boolean.
                if (m_logicalfactors.Count == 1)
                {
                    return m_logicalfactors[0].Eval(imxMoNode);
                }
                // Stops at the first factor that is not exactly "true" and skips the rest; the
                // undefined marker therefore counts as false.
                for (int i = 0; i < m_logicalfactors.Count; i++)
                {
                    if (m_logicalfactors[i].Eval(imxMoNode) != "true") return "false";
                }
                return "true";
            }

            private LogicalTerm(List<LogicalFactor> logicalfactors)
            {
                m_logicalfactors = logicalfactors;
            }
        }

        /// <summary>
        /// Terms joined by OR, at least one when built by the parser.
        /// </summary>
        List<LogicalTerm> m_logicalTerms;

        /// <summary>
        /// Public entry point: tokenizes the text and parses it from the first token. Blank text
        /// returns null.
        /// </summary>
        public static PreconditionExpression ParsePreconditionExpression(string preconditionText)
        {
            if (string.IsNullOrWhiteSpace(preconditionText))
            {
                return null;
            }

            int pos = 0;

            List<string> textList = splitConditionString(preconditionText);

            PreconditionExpression preconditionExpression = ParsePreconditionExpression(textList, ref pos);

            // Leftover tokens fail the whole parse. For `A AND B )`, parsing stops at `)` with pos
            // 3 of 4 tokens, so the result is null.
            if (pos < textList.Count) return null;

            return preconditionExpression;
        }

        public override string ToString()
        {
            if ((m_logicalTerms == null) || (m_logicalTerms.Count == 0)) return "< !undefined! >";
            string str = m_logicalTerms[0].ToString();
            for (int i = 1; i < m_logicalTerms.Count; i++)
            {
                str += string.Format(" OR {0}", m_logicalTerms[i]);
            }
            return str;
        }

        /// <summary>
        /// An expression without terms evaluates to "true". The private constructor is always given
        /// a non-empty list by the parser, so this is reached only through that list.
        /// </summary>
        public string Eval(XElement imxMoNode)
        {
            if ((m_logicalTerms == null) || (m_logicalTerms.Count == 0))
            {
                return "true";
            }
            // A single term passes its value through unchanged, like LogicalTerm with one factor.
            if (m_logicalTerms.Count == 1)
            {
                return m_logicalTerms[0].Eval(imxMoNode);
            }
            // Returns at the first term that evaluates to exactly "true"; all other results count
            // as false.
            for (int i = 0; i < m_logicalTerms.Count; i++)
            {
                if (m_logicalTerms[i].Eval(imxMoNode) == "true") return "true";
            }
           return "false";
        }

        private PreconditionExpression(List<LogicalTerm> logicalTerms)
        {
            m_logicalTerms = logicalTerms;
        }

        private static List<string> splitConditionString(string text)
        {
            // The capture group keeps the delimiters in the result. `Grade<>"S235"` becomes
            // `Grade`, `<`, `>`, `"`, `S235`, `"`. Whitespace and empty pieces are then dropped,
            // so spacing never matters, including inside quotes.
            Regex regex = new Regex(@"([\s<>=\""\(\)])");
            string[] textSplit = regex.Split(text);
            List<string> textList = new List<string>();
            foreach (string t in textSplit)
            {
                if (!string.IsNullOrWhiteSpace(t))
                {
                    textList.Add(t);
                }
            }
            return textList;
        }

        /// <summary>
        /// Shared recursive entry point, used for the whole text and for every parenthesised
        /// sub-expression. It leaves `pos` at the first token it did not consume.
        /// </summary>
        private static PreconditionExpression ParsePreconditionExpression(List<string> textList, ref int pos)
        {
            if (pos >= textList.Count) return null;

            LogicalTerm logicalTerm = LogicalTerm.ParseLogicalTerm(textList, ref pos);
            if (logicalTerm == null) return null;

            List<LogicalTerm> logicalTerms = new List<LogicalTerm>();
            logicalTerms.Add(logicalTerm);

            // Consumes "OR term" pairs and stops at any other token, such as the `)` that
            // ParsePrimary expects after a sub-expression.
            while (pos < textList.Count)
            {
                if (textList[pos] != "OR")
                {
                    if (logicalTerms.Count == 0) return null;
                    else break;
                }

                pos++;

                logicalTerm = LogicalTerm.ParseLogicalTerm(textList, ref pos);
                if (logicalTerm == null) return null;
                logicalTerms.Add(logicalTerm);

            }

            return new PreconditionExpression(logicalTerms);
        }

    }
}
