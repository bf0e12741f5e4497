/*
 * Holds the parts of a component's designation: several id strings, a master value _f550_ and a
 * link _f39c6_ to a parent DetailedDesignation. From these it builds display text out of a format
 * template. The template holds bracket groups such as [pre%IN%post]. FillDesignationFormat
 * replaces each group with its value wrapped in the group's own pre and post text, or removes the
 * whole group when the value is empty. For %IN%, %CT%, %LC% and %CM%, ExpandBracketGroup walks the
 * _f39c6_ chain and prepends each ancestor's matching id, so the outermost ancestor comes first.
 * _f39cf_ picks the format by designating system, settles which ids to show and hands everything
 * to FillDesignationFormat.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO.Compression;
using System.Runtime.Caching;
using System.Net.Http;

namespace GalriVia
{
	//Encapsulates the functionality of a component as part of a schematic.
    public partial class FTComponent
    {
        // A data structure that is used to hold the data used to generate the detailed designation data (common to all looks of 1 part)
        // nothing in here is based on any look to lock in or reference ...
        public partial class DetailedDesignation
        {
            // master detailed shared btwn different looks
            public string _f550_;
            public long _f39c5_; // master curr_designation (preserved in one-of-a-kind-ness for history tracking/linked look propagation
            /// <summary>
            /// Property over _f39c5_ with no extra logic, so both names read and write the same
            /// value.
            /// </summary>
            public long _f14d8_
            {
                get
                {
                    return this._f39c5_;
                }
                set
                {
                    this._f39c5_ = value;
                }
            }
            public string _f1d2b_;

            public string _f1292_;
            public string _f1294_;

            public DetailedDesignation _f39c6_;

            public string _f9f9_;

            public string _f39c8_;
            /// <summary>
            /// Property over _f39c8_. ExpandBracketGroup reads it from each ancestor as the id for
            /// %CM% groups.
            /// </summary>
            public string _f39c9_
            {
                get
                {
                    return this._f39c8_;
                }
                set
                {
                    this._f39c8_ = value;
                }
            }

            public string _f1293_;

            public bool _f39cd_;
            public bool _f39ce_;

            /// <summary>
            /// Shallow copy. The clone shares the same _f39c6_ parent, so chain expansion from
            /// either copy walks the same ancestors.
            /// </summary>
            public DetailedDesignation Clone()
            {
                return (DetailedDesignation)this.MemberwiseClone();
            }

            /// <summary>
            /// Returns the filled text and, through the three ref parameters, the source ids
            /// actually used. Each ref id is overwritten from this object's own field unless its
            /// flag (_f39cb_, _f39cd_ or _f39cc_) is set, in which case the caller's value stands.
            /// When _f128e_ is true, a source id equal to the matching display id is set to null,
            /// so its bracket group drops out. The caller also sees those nulls afterwards.
            /// </summary>
            public string _f39cf_(DesignationFormat _f3240_, bool _f128e_, ref string _f34e6_, ref string src_inherited_circ_id, ref string src_inherited_loc_id,
                    string _f34e7_, string disp_inherited_circ_id, string disp_inherited_loc_id, string _f2e30_, string ref_loc)
            {
                string designation = _f9f9_;
                if (!string.IsNullOrEmpty(designation))
                {
                    designation = designation.Replace("\t", "");
                }
                if (!this._f39cb_)
                {
                    _f34e6_= this._f1292_;
                }
                if (!this._f39cd_)
                {
                    src_inherited_circ_id = this._f1294_;
                }
                if (!this._f39cc_)
                {
                    src_inherited_loc_id = this._f1293_;
                }
                string format;
                // The format string is chosen by designating system. Any system other than the two
                // named ones uses general.
                if (this.designating_system == FTComponent.DesignatingSystem.Electric)
                {
                    format = _f3240_.electric;
                }
                else if (this.designating_system == FTComponent.DesignatingSystem._e1a9_)
                {
                    format = _f3240_.fluidic;
                }
                else
                {
                    format = _f3240_.general;
                }
                if (_f128e_)
                {
                    if (_f34e6_ == _f34e7_)
                    {
                        _f34e6_ = null;
                    }
                    if (src_inherited_circ_id == disp_inherited_circ_id)
                    {
                        src_inherited_circ_id = null;
                    }
                    if (src_inherited_loc_id == disp_inherited_loc_id)
                    {
                        src_inherited_loc_id = null;
                    }
                }
                // No %CN% value is supplied on this path, so any %CN% group is removed.
                return FTComponent.DetailedDesignation.FillDesignationFormat(format, _f34e6_, src_inherited_circ_id, designation, this._f39c6_, this.PrefixText, this._f39c9_, this._f39ca_, src_inherited_loc_id, null, _f2e30_, ref_loc);
            }

            /// <summary>
            /// Tokens are handled in a fixed order: %IN%, %CT%, %CM% (joined with %PN% when the two
            /// groups are adjacent), %LC%, then a plain %PN%, %CL%, %RW% and %CN%. The template is
            /// processed only when it contains %CM%. Otherwise, or when an exception occurs, the
            /// result is _f9f8_, or the text &lt;?&gt; when _f9f8_ is empty.
            /// </summary>
            public static string FillDesignationFormat(string format, string _f9f2_, string _f9f3_, string _f2e3b_, DetailedDesignation parent_did, string cm_pre, string _f9f8_, string cm_post, string _f9f4_, string cn_id, string _fa93_, string _f2f1_)
            {
                try
                {
                    bool skipRepeatedMaster = true;
                    string refColumn = null;
                    string refRow = null;
                    // _f2f1_ must split into exactly two tab-separated parts to supply %CL% and
                    // %RW%. Example: "3\tB" turns [-%CL%] into -3 and [/%RW%] into /B. Any other
                    // shape removes both groups.
                    if (_f2f1_ != null)
                    {
                        string[] refParts = _f2f1_.Split('\t');
                        if (refParts.Length == 2)
                        {
                            refColumn = refParts[0];
                            refRow = refParts[1];
                        }
                    }
                    if (format != null && format.Length > 0 && format.Contains("%CM%"))
                    {
                        if (_f9f2_ == null || _f9f2_.Length < 1)
                        {
                            // The pattern cannot cross another bracket, so groups cannot nest.
                            // Every [..%IN%..] group is removed here.
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%IN%[^\[\]]*?\]", "");
                        }
                        else
                        {
                            format = ExpandBracketGroup(format, @"\[(?<pre>[^\[\]]*?)%IN%(?<post>[^\[\]]*?)\]", parent_did, _f9f2_, 1);
                        }
                        if (_f9f3_ == null || _f9f3_.Length < 1)
                        {
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%CT%[^\[\]]*?\]", "");
                        }
                        else
                        {
                            format = ExpandBracketGroup(format, @"\[(?<pre>[^\[\]]*?)%CT%(?<post>[^\[\]]*?)\]", parent_did, _f9f3_, 3);
                        }
                        if (_f9f8_ == null || _f9f8_.Length < 1)
                        {
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%CM%[^\[\]]*?\]", "");
                        }
                        else
                        {
                            // When an _fa93_ value is given and a [..%PN%..] group directly
                            // precedes a [..%CM%..] group, both are expanded together so each
                            // level's master text is written next to its id. That pair is replaced
                            // as a whole, so the later %PN% step only touches other PN groups.
                            if (!string.IsNullOrEmpty(_fa93_) && format.Contains("%PN%") 
                                && format.IndexOf("%PN%") < format.IndexOf("%CM%") &&
                                System.Text.RegularExpressions.Regex.IsMatch(format, @"\[[^\[\]]*?%PN%[^\[\]]*?\]\[[^\[\]]*?%CM%[^\[\]]*?\]"))
                            {
                                format = ExpandBracketGroup(format,
                                        @"\[(?<ppre>[^\[\]]*?)%PN%(?<ppost>[^\[\]]*?)\]\[(?<pre>[^\[\]]*?)%CM%(?<post>[^\[\]]*?)\]",
                                        parent_did, _f9f8_, 0, cm_pre, cm_post, _fa93_, skipRepeatedMaster);
                            }
                            else
                            {
                                format = ExpandBracketGroup(format, @"\[(?<pre>[^\[\]]*?)%CM%(?<post>[^\[\]]*?)\]",
                                    parent_did, _f9f8_, 0, cm_pre, cm_post);
                            }
                        }
                        if (_f9f4_ == null || _f9f4_.Length < 1)
                        {
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%LC%[^\[\]]*?\]", "");
                        }
                        else
                        {
                            format = ExpandBracketGroup(format, @"\[(?<pre>[^\[\]]*?)%LC%(?<post>[^\[\]]*?)\]", parent_did, _f9f4_, 2);
                        }
                        if (_fa93_ == null || _fa93_.Length < 1)
                        {
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%PN%[^\[\]]*?\]", "");
                        }
                        else
                        {
                            // Plain substitution with no parent walk: [pre%PN%post] becomes pre,
                            // then the value, then post.
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[(?<pre>[^\[\]]*?)%PN%(?<post>[^\[\]]*?)\]", "${pre}" + _fa93_ + "${post}");
                        }
                        if (refColumn == null || refColumn.Length < 1)
                        {
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%CL%[^\[\]]*?\]", "");
                        }
                        else
                        {
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[(?<pre>[^\[\]]*?)%CL%(?<post>[^\[\]]*?)\]", "${pre}" + refColumn + "${post}");
                        }
                        if (refRow == null || refRow.Length < 1)
                        {
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%RW%[^\[\]]*?\]", "");
                        }
                        else
                        {
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[(?<pre>[^\[\]]*?)%RW%(?<post>[^\[\]]*?)\]", "${pre}" + refRow + "${post}");
                        }
                        if (cn_id == null || cn_id.Length < 1)
                        {
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%CN%[^\[\]]*?\]", "");
                        }
                        else
                        {
                            format = System.Text.RegularExpressions.Regex.Replace(format, @"\[(?<pre>[^\[\]]*?)%CN%(?<post>[^\[\]]*?)\]", "${pre}" + cn_id + "${post}");
                        }

                        // Tabs and NUL characters are removed from the final text.
                        if (!string.IsNullOrEmpty(format))
                        {
                            format = format.Replace("\t", "").Replace("\0", "");
                        }

                        return format;
                    }
                }
                catch
                {

                }
                if (_f9f8_ != null && _f9f8_.Length >= 1)
                {
                    return _f9f8_;
                }
                else
                {
                    return "<?>";
                }
            }

            /// <summary>
            /// Builds one replacement string for every match of _f6004_, taking pre and post from
            /// the first match. Starting with x_id, each step writes pre + id + post and prepends
            /// it to the result. It then moves to the parent and takes the next id from the field
            /// chosen by n (0: _f39c9_, 1: _f1292_, 2: _f1293_, 3: _f1294_). The walk stops when
            /// the id is null, there is no parent or a parent repeats. On error the groups are
            /// replaced by x_id alone, and if that also fails x_id is returned.
            /// </summary>
            private static string ExpandBracketGroup(string format, string _f6004_, DetailedDesignation parent_did, string x_id, int n,
                string cm_pre = "\0", string cm_post = "\0", string x_pn = null, bool _f128e_ = true)
            {
                try
                {
                    try
                    {
                        HashSet<DetailedDesignation> visited = new HashSet<DetailedDesignation>(); // broadly cycle detection
                        Match match = System.Text.RegularExpressions.Regex.Match(format, _f6004_);
                        // A group name missing from the pattern yields an empty string here, which
                        // is how the single-token patterns get an empty ppre and ppost.
                        string pre = match.Groups["pre"] != null ? match.Groups["pre"].ToString() : "";
                        string post = match.Groups["post"] != null ? match.Groups["post"].ToString() : "";
                        string ppre = match.Groups["ppre"] != null ? match.Groups["ppre"].ToString() : "";
                        string ppost = match.Groups["ppost"] != null ? match.Groups["ppost"].ToString() : "";
                        string result = "";
                        string id = x_id;
                        string pn = x_pn;
                        string pid_master = null;
                        if (parent_did != null)
                        {
                            pid_master = parent_did._f550_;
                        }
                        while (id != null)
                        {
                            // The NUL default marks cm_pre and cm_post as not given, so the
                            // captured pre and post are used. For n = 0 they are replaced after
                            // the first step by each ancestor's PrefixText and _f39ca_.
                            string curPre = cm_pre == "\0" ? pre : cm_pre;
                            string curPost = cm_post == "\0" ? post : cm_post;
                            string part = curPre + id + curPost;
                            // With _f128e_ on, the master text is written only where it differs
                            // from the master of the level above, which is tracked in pid_master.
                            // When it is skipped and the id has no prefix, ppre alone is kept.
                            if (!string.IsNullOrEmpty(pn))
                            {
                                if (!_f128e_ || pn != pid_master)
                                {
                                    part = ppre + pn + ppost + part;
                                    pid_master = pn;
                                }
                                else if (string.IsNullOrEmpty(curPre) && !string.IsNullOrEmpty(ppre))
                                {
                                    part = ppre + part;
                                }
                            }
                            // For n other than 0, a part equal to the whole result so far is
                            // dropped. Example with pattern [%IN%.]: x_id A and a parent whose
                            // _f1292_ is B give A., then B.A., and the group is replaced by B.A.
                            if (n == 0 || part != result)
                            {
                                result = part + result;
                            }
                            if (parent_did != null)
                            {
                                visited.Add(parent_did);
                                switch (n)
                                {
                                    case 0:
                                        id = parent_did._f39c9_;
                                        cm_pre = parent_did.PrefixText;
                                        cm_post = parent_did._f39ca_;
                                        if (x_pn != null)
                                        {
                                            pn = parent_did._f550_;
                                        }
                                        break;
                                    case 1:
                                        id = parent_did._f1292_;
                                        break;
                                    case 2:
                                        id = parent_did._f1293_;
                                        break;
                                    case 3:
                                        id = parent_did._f1294_;
                                        break;
                                }
                                // must pre-advance the parent for assignment of master_id
                                // so that it gets re-referenced below to pull the f550_
                                parent_did = parent_did._f39c6_;
                                if (parent_did != null)
                                {
                                    pid_master = parent_did._f550_;
                                }
                                else
                                {
                                    pid_master = null;
                                }
                                // The walk stops before an ancestor it has already visited, so a
                                // cycle in the _f39c6_ chain ends the walk instead of looping
                                // forever.
                                if (visited.Contains(parent_did))
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        return System.Text.RegularExpressions.Regex.Replace(format, _f6004_, result);
                    }
                    catch
                    {
                    }

                    return System.Text.RegularExpressions.Regex.Replace(format, _f6004_, x_id);
                }
                catch
                {
                }
                return x_id;
            }

            /// <summary>
            /// Draws every value from d, with no inherit flags, no display-id comparison and no
            /// %CN% value. d must not be null, since its fields are read before any try.
            /// </summary>
            public static string FillDesignationFormat(string format, DetailedDesignation d, string _fa93_, string _f2f1_)
            {
                return FillDesignationFormat(format, d._f1292_, d._f1294_, d._f9f9_, d._f39c6_, d.PrefixText, d._f39c9_, d._f39ca_, d._f1293_, null, _fa93_, _f2f1_);
            }
        }
    }
}
