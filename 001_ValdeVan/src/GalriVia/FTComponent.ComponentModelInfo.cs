/*
 * Reads and writes entries of the component's Parameter dictionary by name, and unpacks embedded
 * data into _c1ba_. Each setter accepts only the parameter types that suit its value type. It
 * first tries name as a dictionary key, and when that misses or the type is wrong it scans all
 * values for a parameter whose own name matches, returning the first hit or null. The readers find
 * the parameter through _f1641_ and then convert it by type. _c1ba_ can be built either from a
 * byte array that is XORed and then GZip-decompressed, or from a NUL-separated string carrying a
 * version and two text fields.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.IO.Compression;
using System.Runtime.Caching;
using System.Data;
using System.Net.Http;

namespace GalriVia
{
	//Encapsulates the functionality of a component as part of a schematic.
    public partial class FTComponent
    {
        // All the user configurable data for the part ...
        public partial class ComponentModelInfo
        {
            // Indicates whether a value (value includes bool, int, and string) with the specified name is included.
            public bool TryGetIntParameter(string name, out int val)
            {
                // An int parameter gives its own value. A string parameter counts only when its
                // text is a key of mo_value_mapping, and then the mapped int is returned: a text
                // mapped to 3 yields val 3 and true. Every other case, including a null from
                // _f1641_, yields 0 and false.
                FTKB.KBClass.FTParameter p = _f1641_(name);
                if (p != null && p is FTKB.KBClass.FTParameterInt)
                {
                    val = ((FTKB.KBClass.FTParameterInt)p).int_val;
                    return true;
                }

                if (p != null && p is FTKB.KBClass.FTParameterString)
                {
                    string text = ((FTKB.KBClass.FTParameterString)p).string_val;
                    if (!string.IsNullOrEmpty(text)
                        && p.mo_value_mapping != null && p.mo_value_mapping.ContainsKey(text))
                    {
                        val = p.mo_value_mapping[text];
                        return true;
                    }
                }

                val = 0;
                return false;
            }

            /// <summary>
            /// Returns null both when no parameter is found and when the one found is not a string
            /// parameter, so callers cannot tell these apart. A string parameter comes back with
            /// its stored text, even when that text is empty.
            /// </summary>
            public string GetStringParameter(string name)
            {
                FTKB.KBClass.FTParameter p = _f1641_(name);
                if (p != null && p is FTKB.KBClass.FTParameterString)
                {
                    return ((FTKB.KBClass.FTParameterString)p).string_val;
                }

                return null;
            }

            /// <summary>
            /// Sets the flag UseAlternateValue and then applies _f3e11_ through _f3e12_, but only a real
            /// parameter is returned. Any other type matched by name still has its flag set, and
            /// the search goes on.
            /// </summary>
            public FTKB.KBClass.FTParameterReal _f3961_(string name, bool val, double _f3e11_)
            {
                if (this.Parameter != null)
                {
                    // Attempt fast track first: object name = parameter key name
                    if (this.Parameter.ContainsKey(name))
                    {
                        // A key hit that is not a real parameter still has its flag set and then
                        // falls through to the linear scan. That scan can visit the same parameter
                        // again when its own name equals the key.
                        FTKB.KBClass.FTParameter p = this.Parameter[name];
                        p.UseAlternateValue = val;
                        if (p is FTKB.KBClass.FTParameterReal)
                        {
                            FTKB.KBClass.FTParameterReal r = (FTKB.KBClass.FTParameterReal)p;
                            r._f3e12_(_f3e11_);
                            return r;
                        }
                    }

                    // Fall back to linear search if need to ...
                    foreach (FTKB.KBClass.FTParameter pval in this.Parameter.Values)
                    {
                        // The linear search matches on the parameter's own name rather than the
                        // dictionary key. It finds parameters stored under a different key, and
                        // the first match in enumeration order wins.
                        if (pval.name == name)
                        {
                            pval.UseAlternateValue = val;
                            if (pval is FTKB.KBClass.FTParameterReal)
                            {
                                FTKB.KBClass.FTParameterReal r = (FTKB.KBClass.FTParameterReal)pval;
                                r._f3e12_(_f3e11_);
                                return r;
                            }
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Sets a bool parameter by dictionary key or, failing that, by name. Returns the
            /// parameter changed, or null if no bool parameter has that name. A non-bool parameter
            /// with the name is left untouched.
            /// </summary>
            public FTKB.KBClass.FTParameter SetParameterValue(string name, bool val)
            {
                if (this.Parameter != null)
                {
                    // Attempt fast track first: object name = parameter key name
                    if (this.Parameter.ContainsKey(name))
                    {
                        FTKB.KBClass.FTParameter p = this.Parameter[name];
                        if (p is FTKB.KBClass.FTParameterBool)
                        {
                            p.SetValue(val);
                            return p;
                        }
                    }

                    // Fall back to linear search if need to ...
                    foreach (FTKB.KBClass.FTParameter pval in this.Parameter.Values)
                    {
                        // When the key holds a non-bool parameter, the scan still runs and can
                        // change a different bool parameter whose own name matches.
                        if (pval.name == name
                            && pval is FTKB.KBClass.FTParameterBool)
                        {
                            pval.SetValue(val);
                            return pval;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Accepts int and real parameters alike and passes an empty string as the second
            /// SetValue argument. A parameter of any other type with the matching name is skipped,
            /// and null is returned when nothing suitable is found.
            /// </summary>
            public FTKB.KBClass.FTParameter SetParameterValue(string name, int val)
            {
                if (this.Parameter != null)
                {
                    // Attempt fast track first: object name = parameter key name
                    if (this.Parameter.ContainsKey(name))
                    {
                        FTKB.KBClass.FTParameter p = this.Parameter[name];
                        if (p is FTKB.KBClass.FTParameterInt || p is FTKB.KBClass.FTParameterReal)
                        {
                            p.SetValue(val, "");
                            return p;
                        }
                    }

                    // Fall back to linear search if need to ...
                    foreach (FTKB.KBClass.FTParameter pval in this.Parameter.Values)
                    {
                        if (pval.name == name)
                        {
                            if (pval is FTKB.KBClass.FTParameterInt || pval is FTKB.KBClass.FTParameterReal)
                            {
                                pval.SetValue(val, "");
                                return pval;
                            }
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Uses the same lookup and type rule as the int overload, so a double is also passed
            /// to int parameters.
            /// </summary>
            public FTKB.KBClass.FTParameter SetParameterValue(string name, double val)
            {
                if (this.Parameter != null)
                {
                    // Attempt fast track first: object name = parameter key name
                    if (this.Parameter.ContainsKey(name))
                    {
                        FTKB.KBClass.FTParameter p = this.Parameter[name];
                        if (p is FTKB.KBClass.FTParameterInt || p is FTKB.KBClass.FTParameterReal)
                        {
                            p.SetValue(val, "");
                            return p;
                        }
                    }

                    // Fall back to linear search if need to ...
                    foreach (FTKB.KBClass.FTParameter pval in this.Parameter.Values)
                    {
                        if (pval.name == name)
                        {
                            if (pval is FTKB.KBClass.FTParameterInt || pval is FTKB.KBClass.FTParameterReal)
                            {
                                pval.SetValue(val, "");
                                return pval;
                            }
                        } 
                    }
                }

                return null;
            }

            /// <summary>
            /// Only string parameters are changed, first by key and then by their own name. Null is
            /// returned otherwise.
            /// </summary>
            public FTKB.KBClass.FTParameter SetParameterValue(string name, string val)
            {
                if (this.Parameter != null)
                {
                    // Attempt fast track first: object name = parameter key name
                    if (this.Parameter.ContainsKey(name))
                    {
                        FTKB.KBClass.FTParameter p = this.Parameter[name];
                        if (p is FTKB.KBClass.FTParameterString)
                        {
                            p.SetValue(val, "");
                            return p;
                        }
                    }

                    // Fall back to linear search if need to ...
                    foreach (FTKB.KBClass.FTParameter pval in this.Parameter.Values)
                    {
                        if (pval.name == name
                            && pval is FTKB.KBClass.FTParameterString)
                        {
                            pval.SetValue(val, "");
                            return pval;
                        }
                    }
                }

                return null;
            }

            public bool _f3931_ = true;

            public bool _f15b8_ = true;

            /// <summary>
            /// Holds a version and up to three text fields unpacked from embedded data. When
            /// unpacking fails, version stays 0 and the two main text fields stay null.
            /// </summary>
            public class _c1ba_
            {
                public int version;
                public string _f3932_;
                public string _f3933_;
                public string _f3934_;
                public byte[] binary;

                /// <summary>
                /// Works on a clone, so ori_bytes is left unchanged and can be kept in binary on
                /// success. Every byte except indices 5 to 7 is XORed with a value derived from the
                /// array length or with a fixed constant, and the result is read as a GZip stream.
                /// The text is split on NUL characters. Two or more parts set the first two fields,
                /// version and binary, and a third part also sets _f3934_. An array shorter than
                /// nine bytes throws on the index writes and ends in the catch.
                /// </summary>
                public _c1ba_(byte[] ori_bytes, int v)
                {
                    try
                    {
                        byte[] bytes = (byte[])ori_bytes.Clone();
                        int bytesLength = bytes.Length;
                        // Example: for a 100-byte array, byte 0 is XORed with 100, byte 1 with 200
                        // % 255 = 200, byte 2 with 300 % 255 = 45, and byte 9 with 900 % 255 =
                        // 135.
                        bytes[0] ^= (byte)(bytesLength % 255);
                        bytes[1] ^= (byte)((bytesLength * 2) % 255);
                        bytes[2] ^= (byte)((bytesLength * 3) % 255);
                        bytes[3] ^= 125;
                        bytes[4] ^= 200;
                        bytes[8] ^= 88;
                        for (int i = 9; i < bytesLength; i++)
                        {
                            bytes[i] ^= (byte)((bytesLength * i) % 255);
                        }
                        using (MemoryStream ms = new MemoryStream(bytes))
                        {
                            using (GZipStream gzip = new GZipStream(ms, CompressionMode.Decompress, false))
                            {
                                StringBuilder text = new StringBuilder();
                                // Each chunk of up to 1000 bytes is decoded as UTF-8 on its own
                                // before it is appended.
                                byte[] buffer = new byte[1000];
                                while (true)
                                {
                                    int n_len = gzip.Read(buffer, 0, buffer.Length);
                                    if (n_len == 0)
                                    {
                                        break;
                                    }
                                    text.Append(System.Text.Encoding.UTF8.GetString(buffer, 0, n_len));
                                }
                                string[] parts = text.ToString().Split('\0');
                                // With fewer than two parts nothing is assigned, so version keeps
                                // its default 0 and binary stays null.
                                if (parts.Length > 1)
                                {
                                    this._f3932_ = parts[0];
                                    this._f3933_ = parts[1];
                                    this.version = v;
                                    this.binary = ori_bytes;
                                }
                                if (parts.Length > 2)
                                {
                                    this._f3934_ = parts[2];
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any exception, whether from the index writes, a bad GZip stream or
                        // decoding, resets version, the two main fields and binary.
                        version = 0;
                        this._f3932_ = this._f3933_ = null;
                        this.binary = null;
                    }
                }

                /// <summary>
                /// Expects exactly three NUL-separated parts: an integer version followed by the
                /// two main text fields. Any other count leaves all fields at their defaults. A
                /// version that is not an integer throws inside int.Parse and is caught, leaving
                /// version 0 and both fields null. _f3934_ and binary are never set here.
                /// </summary>
                public _c1ba_(string embed_str)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(embed_str))
                        {
                            string[] embed_strs = embed_str.Split('\0');
                            if (embed_strs.Length == 3)
                            {
                                this.version = int.Parse(embed_strs[0]);
                                this._f3932_ = embed_strs[1];
                                this._f3933_ = embed_strs[2];
                            }
                        }
                    }
                    catch
                    {
                        version = 0;
                        _f3932_ = _f3933_ = null;
                    }
                }
            }
        }
    }
}
