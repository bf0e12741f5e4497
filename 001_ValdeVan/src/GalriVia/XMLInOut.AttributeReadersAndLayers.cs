/*
 * Turns attribute strings of the XML element at the current position of the reader input into
 * typed values, and builds drawing layers from layer elements. Each Read…Attribute helper fetches
 * one attribute by name and returns the caller's default when it is absent; many also fall back to
 * the default when the text cannot be parsed. ReadLayer creates a layer from the layer element's
 * own attributes, then hands over to ReadLayerContent. ReadLayerContent advances input through the
 * child elements, turns each into a primitive or a connector, and stops at the first end tag. Both
 * layer readers need input positioned on the layer start tag, and they reuse the member
 * layer_primitives as a scratch list.
 */
namespace GalriVia
{
    public partial class XMLInOut
    {

        /// <summary>
        /// Only a missing attribute gives default_value. Any present string, even an empty one,
        /// goes to FTConvert.GetFTUnitTemp, so what unknown text yields is decided there, not here.
        /// </summary>
        private FTUnitTemp ReadTempUnitAttribute(string internal_name, FTUnitTemp default_value)
        {
            string value = input.GetAttribute(internal_name);
            if (value != null)
            {
                return FTConvert.GetFTUnitTemp(value);
            }
            return default_value;
        }

        /// <summary>
        /// Same pattern as the temperature reader: the default applies only when the attribute is
        /// missing, and otherwise FTConvert.GetFTUnitTime decides the unit.
        /// </summary>
        private FTUnitTime ReadTimeUnitAttribute(string internal_name, FTUnitTime default_value)
        {
            string value = input.GetAttribute(internal_name);
            if (value != null)
            {
                return FTConvert.GetFTUnitTime(value);
            }
            return default_value;
        }

        /// <summary>
        /// Missing attribute gives default_value; present text is converted by
        /// FTConvert.GetFTUnitConductivity without any check here.
        /// </summary>
        private FTUnitConductivity ReadConductivityUnitAttribute(string internal_name, FTUnitConductivity default_value)
        {
            string value = input.GetAttribute(internal_name);
            if (value != null)
            {
                return FTConvert.GetFTUnitConductivity(value);
            }
            return default_value;
        }

        /// <summary>
        /// Missing attribute gives default_value; present text is converted by
        /// FTConvert.GetFTUnitSlewRate without any check here.
        /// </summary>
        private FTUnitSlewRate ReadSlewRateUnitAttribute(string internal_name, FTUnitSlewRate default_value)
        {
            string value = input.GetAttribute(internal_name);
            if (value != null)
            {
                return FTConvert.GetFTUnitSlewRate(value);
            }
            return default_value;
        }

        /// <summary>
        /// Compares the attribute text exactly and case-sensitively with each constant in turn, and
        /// the first match wins. A present value that matches none of the ten falls through to
        /// default_value, just like a missing one.
        /// </summary>
        private LineEndCap ReadLineEndCapAttribute(string internal_name, LineEndCap default_value)
        {
            string value = input.GetAttribute(internal_name);
            if (value != null)
            {
                if (value == ATTR_VALUE_REPAIR_MODE_NONE)
                {
                    return LineEndCap.CAP_NONE;
                }
                else if (value == ATTR_VALUE_CAP_ARROW1)
                {
                    return LineEndCap.CAP_ARROW1;
                }
                else if (value == ATTR_VALUE_CAP_ARROW2)
                {
                    return LineEndCap.CAP_ARROW2;
                }
                else if (value == ATTR_VALUE_CAP_ARROW3)
                {
                    return LineEndCap.CAP_ARROW3;
                }
                else if (value == ATTR_VALUE_CAP_ARROW1R)
                {
                    return LineEndCap.CAP_ARROW1R;
                }
                else if (value == ATTR_VALUE_CAP_ARROW2R)
                {
                    return LineEndCap.CAP_ARROW2R;
                }
                else if (value == ATTR_VALUE_CAP_ARROW3R)
                {
                    return LineEndCap.CAP_ARROW3R;
                }
                else if (value == ATTR_VALUE_CAP_BLIND_PLUG0)
                {
                    return LineEndCap.CAP_BLIND_PLUG0;
                }
                else if (value == ATTR_VALUE_CAP_BLIND_PLUG1)
                {
                    return LineEndCap.CAP_BLIND_PLUG1;
                }
                else if (value == ATTR_VALUE_CAP_BLIND_PLUG2)
                {
                    return LineEndCap.CAP_BLIND_PLUG2;
                }
            }
            return default_value;
        }

        /// <summary>
        /// Accepts decimal text or, with a leading '#', hexadecimal text. Bad decimal text makes
        /// TryParse fail and returns default_value. Bad hex text throws inside Int32.Parse, and the
        /// empty catch below also leads to default_value.
        /// </summary>
        private int ReadIntAttribute(string internal_name, int default_value)
        {
            string value = input.GetAttribute(internal_name);
            try
            {
                if (value != null)
                {
                    int result;
                    if (value.StartsWith("#"))
                    {
                        // Example: "#1F" gives 31, and "#FFFFFFFF" gives -1 because HexNumber
                        // parsing fills all 32 bits as a two's complement value.
                        result = System.Int32.Parse(value.Substring(1), System.Globalization.NumberStyles.HexNumber);
                    }
                    else if (!System.Int32.TryParse(value, out result))
                    {
                        result = default_value;
                    }
                    return result;
                }
            }
            catch
            {
            }
            return default_value;
        }

        /// <summary>
        /// Splits on spaces and tabs and drops empty pieces, so "3  4\t5" gives {3, 4, 5}. The
        /// result is all or nothing: one token that Int32.Parse rejects throws, and the catch
        /// returns default_value instead of a partial array. A value with no tokens, such as "" or
        /// only blanks, also returns default_value.
        /// </summary>
        private int[] ReadIntArrayAttribute(string internal_name, int[] default_value)
        {
            string value = input.GetAttribute(internal_name);
            try
            {
                if (value != null)
                {
                    string[] array = value.Split(" \t".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (array.Length > 0)
                    {
                        int[] result = new int[array.Length];
                        for (int i = 0; i < array.Length; i++)
                        {
                            result[i] = System.Int32.Parse(array[i]);
                        }
                        return result;
                    }
                }
            }
            catch
            {
            }
            return default_value;
        }

        /// <summary>
        /// Works like ReadIntAttribute, except that decimal text goes through Int64.Parse. A bad
        /// decimal value therefore throws and reaches the catch rather than failing a TryParse
        /// check, and either way the caller gets default_value.
        /// </summary>
        private long ReadLongAttribute(string internal_name, long default_value)
        {
            string value = input.GetAttribute(internal_name);
            try
            {
                if (value != null)
                {
                    long result;
                    if (value.StartsWith("#"))
                    {
                        result = System.Int64.Parse(value.Substring(1), System.Globalization.NumberStyles.HexNumber);
                    }
                    else
                    {
                        result = System.Int64.Parse(value);
                    }
                    return result;
                }
            }
            catch
            {
            }
            return default_value;
        }

        /// <summary>
        /// Same token rules as ReadIntArrayAttribute, but each token is parsed as a 64-bit value;
        /// one bad token discards the whole list.
        /// </summary>
        private long[] ReadLongArrayAttribute(string internal_name, long[] default_value)
        {
            string value = input.GetAttribute(internal_name);
            try
            {
                if (value != null)
                {
                    string[] array = value.Split(" \t".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (array.Length > 0)
                    {
                        long[] result = new long[array.Length];
                        for (int i = 0; i < array.Length; i++)
                        {
                            result[i] = System.Int64.Parse(array[i]);
                        }
                        return result;
                    }
                }
            }
            catch
            {
            }
            return default_value;
        }

        /// <summary>
        /// Reads bracketed groups of numbers. Splitting on '[' and ']' turns "[1 2][3]" into the
        /// pieces "1 2" and "3", which gives {{1, 2}, {3}}.
        /// </summary>
        private long[][] ReadLongArraysAttribute(string internal_name, long[][] default_value)
        {
            string value = input.GetAttribute(internal_name);
            try
            {
                if (value != null)
                {
                    string[] array1;
                    array1 = value.Split("[]".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    // The outer array is sized by the number of pieces, but a piece holding only
                    // blanks is not stored and n does not advance. So "[1] [2]" splits into "1", "
                    // " and "2", and the third slot stays null. A present but empty attribute
                    // returns an empty outer array rather than default_value.
                    long[][] result = new long[array1.Length][];
                    int n = 0;
                    foreach (string p in array1)
                    {
                        string[] array2 = p.Split(" \t".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        if (array2.Length > 0)
                        {
                            long[] l = new long[array2.Length];
                            for (int i = 0; i < array2.Length; i++)
                            {
                                // Any token Int64.Parse rejects throws out of both loops, so the
                                // catch discards the groups already read and returns
                                // default_value.
                                l[i] = System.Int64.Parse(array2[i]);
                            }
                            result[n++] = l;
                        }
                    }
                    return result;
                }
            }
            catch
            {
            }
            return default_value;
        }

        /// <summary>
        /// Public and static, so callers can convert text without a reader. The text is upper-cased
        /// first, so "ne" and "Ne" both give NE.
        /// </summary>
        public static DesignationPos StringToPos(string value, DesignationPos default_value)
        {
            if (value != null)
            {
                value = value.ToUpper();
                try
                {
                    // Two-letter combinations are tested by containment, in this order, before
                    // single letters are tested by equality. So "NW" gives NW, but "NSEW" gives NE
                    // because the N-and-E test comes first. Text such as "NX" passes none of the
                    // tests and, unless it equals the default keyword, returns default_value.
                    if (value.Contains("N") && value.Contains("E"))
                    {
                        return DesignationPos.NE;
                    }
                    else if (value.Contains("N") && value.Contains("W"))
                    {
                        return DesignationPos.NW;
                    }
                    else if (value.Contains("S") && value.Contains("E"))
                    {
                        return DesignationPos.SE;
                    }
                    else if (value.Contains("S") && value.Contains("W"))
                    {
                        return DesignationPos.SW;
                    }
                    else if (value == "N")
                    {
                        return DesignationPos.N;
                    }
                    else if (value == "E")
                    {
                        return DesignationPos.E;
                    }
                    else if (value == "S")
                    {
                        return DesignationPos.S;
                    }
                    else if (value == "W")
                    {
                        return DesignationPos.W;
                    }
                    else if (value == DESIGNATION_POS_DEFAULT.ToUpper())
                    {
                        // The default keyword is compared after upper-casing both sides, so any
                        // letter case of DESIGNATION_POS_DEFAULT maps to DesignationPos.Default.
                        return DesignationPos.Default;
                    }
                }
                catch
                {
                }
            }
            return default_value;
        }

        /// <summary>
        /// Passes default_value on to StringToPos, so present but unrecognised text still yields
        /// the default rather than an error.
        /// </summary>
        private DesignationPos ReadPosAttribute(string internal_name, DesignationPos default_value)
        {
            string value = input.GetAttribute(internal_name);
            if (value != null)
            {
                return StringToPos(value, default_value);
            }
            return default_value;
        }

        /// <summary>
        /// Only absence gives default_value. A present value is true exactly when it equals
        /// ATTR_VALUE_BOOLEAN_TRUE, ignoring case. Any other present text gives false even when
        /// default_value is true, so a misspelt true value reads as false.
        /// </summary>
        private bool ReadBoolAttribute(string internal_name, bool default_value)
        {
            string d = input.GetAttribute(internal_name);
            if (d != null)
            {
                try
                {
                    return d.ToLowerInvariant() == ATTR_VALUE_BOOLEAN_TRUE.ToLowerInvariant();
                }
                catch
                {
                    return default_value;
                }
            }
            return default_value;
        }

        /// <summary>
        /// Parses a 32-bit ARGB number, hexadecimal with '#' or decimal, and builds the colour with
        /// Color.FromArgb, which takes the top byte as alpha. So "#FFFF0000" is opaque red, while
        /// "#FF0000" leaves alpha at 0 and gives a fully transparent red. Unparsable text throws,
        /// and the catch returns default_value.
        /// </summary>
        private System.Drawing.Color ReadColorAttribute(string internal_name, System.Drawing.Color default_value)
        {
            string value = input.GetAttribute(internal_name);
            try
            {
                if (value != null)
                {
                    int argb;
                    if (value.StartsWith("#"))
                    {
                        argb = System.Int32.Parse(value.Substring(1), System.Globalization.NumberStyles.HexNumber);
                    }
                    else
                    {
                        argb = System.Int32.Parse(value);
                    }
                    return System.Drawing.Color.FromArgb(argb);
                }
            }
            catch
            {
            }
            return default_value;
        }

        /// <summary>
        /// Matches the attribute exactly and case-sensitively against the three repair-mode
        /// constants; anything else, like a missing attribute, returns default_value.
        /// </summary>
        private ProjectSettings.FailureModels.FailureStandard.RepairMode ReadRepairModeAttribute(string internal_name, ProjectSettings.FailureModels.FailureStandard.RepairMode default_value)
        {
            string value = input.GetAttribute(internal_name);
            if (value != null)
            {
                if (value == ATTR_VALUE_REPAIR_MODE_NONE)
                {
                    return ProjectSettings.FailureModels.FailureStandard.RepairMode.None;
                }
                else if (value == ATTR_VALUE_REPAIR_MODE_MIXED)
                {
                    return ProjectSettings.FailureModels.FailureStandard.RepairMode._e1d3_;
                }
                else if (value == ATTR_VALUE_REPAIR_MODE_BROWN)
                {
                    return ProjectSettings.FailureModels.FailureStandard.RepairMode._e1d4_;
                }
            }
            return default_value;
        }

        /// <summary>
        /// Three recognised placements, matched exactly; other text returns default_value.
        /// </summary>
        private FTComponent.ComponentGraphics.ZLocation ReadZLocationAttribute(string internal_name, FTComponent.ComponentGraphics.ZLocation default_value)
        {
            string value = input.GetAttribute(internal_name);
            if (value != null)
            {
                if (value == ATTR_VALUE_ZLOCATION_FOREGROUND)
                {
                    return FTComponent.ComponentGraphics.ZLocation.Foreground;
                }
                else if (value == ATTR_VALUE_ZLOCATION_SYMBOL)
                {
                    return FTComponent.ComponentGraphics.ZLocation.Symbols;
                }
                else if (value == ATTR_VALUE_ZLOCATION_BACKGROUND)
                {
                    return FTComponent.ComponentGraphics.ZLocation.Background;
                }
            }
            return default_value;
        }

        /// <summary>
        /// Horizontal alignment from one of three constants by exact match, otherwise
        /// default_value.
        /// </summary>
        private FTComponent.ComponentGraphics.TextAlignHor ReadHAlignAttribute(string internal_name, FTComponent.ComponentGraphics.TextAlignHor default_value)
        {
            string value = input.GetAttribute(internal_name);
            if (value != null)
            {
                if (value == ATTR_VALUE_TEXT_HORZ_ALIGNMENT_LEFT)
                {
                    return FTComponent.ComponentGraphics.TextAlignHor.Left;
                }
                else if (value == ATTR_VALUE_TEXT_HORZ_ALIGNMENT_CENTER)
                {
                    return FTComponent.ComponentGraphics.TextAlignHor.Center;
                }
                else if (value == ATTR_VALUE_TEXT_HORZ_ALIGNMENT_RIGHT)
                {
                    return FTComponent.ComponentGraphics.TextAlignHor.Right;
                }
            }
            return default_value;
        }

        /// <summary>
        /// Vertical alignment from four constants by exact match, in the order shown. The Center
        /// case is compared with ATTR_VALUE_TEXT_HORZ_ALIGNMENT_CENTER, so vertical centring is
        /// read from the same text as horizontal centring.
        /// </summary>
        private FTComponent.ComponentGraphics.TextAlignVer ReadVAlignAttribute(string internal_name, FTComponent.ComponentGraphics.TextAlignVer default_value)
        {
            string value = input.GetAttribute(internal_name);
            if (value != null)
            {
                if (value == ATTR_VALUE_TEXT_VERT_ALIGNMENT_TOP)
                {
                    return FTComponent.ComponentGraphics.TextAlignVer.Top;
                }
                else if (value == ATTR_VALUE_TEXT_HORZ_ALIGNMENT_CENTER)
                {
                    return FTComponent.ComponentGraphics.TextAlignVer.Center;
                }
                else if (value == ATTR_VALUE_TEXT_VERT_ALIGNMENT_BASELINE)
                {
                    return FTComponent.ComponentGraphics.TextAlignVer.Baseline;
                }
                else if (value == ATTR_VALUE_TEXT_VERT_ALIGNMENT_BOTTOM)
                {
                    return FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                }
            }
            return default_value;
        }

        /// <summary>
        /// StringToFontStyle catches its own errors and returns a result in every case. A present
        /// attribute therefore always yields that result, and default_value is used only when the
        /// attribute is missing.
        /// </summary>
        private System.Drawing.FontStyle ReadFontStyleAttribute(string internal_name, System.Drawing.FontStyle default_value)
        {
            try
            {
                string value = input.GetAttribute(internal_name);
                if (value != null)
                {
                    return StringToFontStyle(value);
                }
            }
            catch
            {
            }
            return default_value;
        }
        /// <summary>
        /// Builds a flag set that starts at Regular and ORs in one flag for each token that exactly
        /// matches a style constant. The value is split on comma, semicolon, space, full stop,
        /// colon and tab, so separators may be mixed, and adjacent separators produce empty tokens
        /// that match nothing. Matching is case-sensitive, repeated tokens change nothing, and
        /// unknown tokens are ignored. A null value throws at Split, and the catch returns Regular.
        /// </summary>
        public static System.Drawing.FontStyle StringToFontStyle(string value)
        {
            System.Drawing.FontStyle result = System.Drawing.FontStyle.Regular;
            try
            {
                foreach (string item in value.Split(new char[] { ',', ';', ' ', '.', ':', '\t' }))
                {
                    if (item == ATTR_VALUE_FONTSTYLE_BOLD)
                    {
                        result |= System.Drawing.FontStyle.Bold;
                    }
                    if (item == ATTR_VALUE_FONTSTYLE_ITALIC)
                    {
                        result |= System.Drawing.FontStyle.Italic;
                    }
                    if (item == ATTR_VALUE_FONTSTYLE_STRIKEOUT)
                    {
                        result |= System.Drawing.FontStyle.Strikeout;
                    }
                    if (item == ATTR_VALUE_FONTSTYLE_UNDERLINE)
                    {
                        result |= System.Drawing.FontStyle.Underline;
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Reads the current element's text as binary data of a declared size. The length attribute
        /// gives the byte count, and the type attribute gives the encoding, base64 unless stated
        /// otherwise. The result is null when the length is missing or not positive, when the
        /// encoding is neither base64 nor BinHex, when fewer bytes than declared are decoded, or
        /// when decoding throws. In the first of these cases the element content is not read at
        /// all.
        /// </summary>
        private byte[] ReadBinaryContent()
        {
            try
            {
                byte[] result = null;
                int len = ReadIntAttribute(ATTR_NAME_BINARYTEXT_LENGTH, 0);
                if (len > 0)
                {
                    string encoding = ReadStringAttribute(ATTR_NAME_TYPE, ATTR_VALUE_BINARYTEXT_ENCODING_BASE64);
                    result = new byte[len];
                    if (encoding == ATTR_VALUE_BINARYTEXT_ENCODING_BASE64)
                    {
                        // A single call must return the full length. A short read, such as 10
                        // bytes decoded for a declared length of 16, discards the buffer.
                        if (input.ReadElementContentAsBase64(result, 0, len) != len)
                        {
                            result = null;
                        }
                    }
                    else if (encoding == ATTR_VALUE_BINARYTEXT_ENCODING_BINHEX)
                    {
                        if (input.ReadElementContentAsBinHex(result, 0, len) != len)
                        {
                            result = null;
                        }
                    }
                    else
                    {
                        result = null;
                    }
                }
                return result;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Advances input node by node from the layer start tag and turns each child element into
        /// one LayerPrimitive, or into a connector on new_layer. It stops at the first end tag and
        /// treats it as the end of the layer. The collected primitives reach new_layer in one batch
        /// at that point. Afterwards, text primitives that carry an id are linked to connectors of
        /// the same name. graphics and old_designation_mapping are not used here, and the method
        /// always returns true.
        /// </summary>
        private bool ReadLayerContent(FTComponent.ComponentGraphics graphics,
            FTComponent.ComponentGraphics.LayerInfo new_layer, System.Collections.Generic.List<XMLInOut.ConnectorTextDisplay> connector_links,
            System.Collections.Generic.Dictionary<string, string> file_mapping, System.Collections.Generic.Dictionary<string, string> old_designation_mapping)
        {
            // Maps each text element's id to the index its primitive takes in layer_primitives;
            // the linking step after the loop uses it.
            System.Collections.Generic.Dictionary<string, int> txt_note_indices = new System.Collections.Generic.Dictionary<string, int>();
            // layer_primitives outlives a single call, so it is emptied first to drop anything
            // left over from an earlier layer.
            layer_primitives.Clear();
            while (input.Read())
            {
                if (input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // A fresh primitive is made for every element. It is kept only if its type is
                    // no longer None once the branch below has run.
                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive new_prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                    // A layer element met among the children overwrites the name, description and
                    // reference point already set on new_layer, using empty text and 0 for missing
                    // attributes.
                    if (input.Name == ELEM_NAME_LAYER)
                    {
                        if (input.HasAttributes)
                        {
                            new_layer.name = ReadStringAttribute(ELEM_ATTR_NAME_NAME, "");
                            new_layer.description = ReadStringAttribute(ATTR_NAME_DESCRIPTION, "");
                            new_layer.reference_x = ReadDoubleAttribute(ATTR_NAME_X, 0);
                            new_layer.reference_y = ReadDoubleAttribute(ATTR_NAME_Y, 0);
                        }
                    }
                    else if (input.Name == ELEM_NAME_LINE)
                    {
                        // Defaults that apply when the line element carries no attributes at all.
                        double line_thickness = DEF_LINE_THICKNESS;
                        System.Drawing.Color line_color = System.Drawing.Color.Black;
                        LineStyle line_style = LineStyle.STY_STDLINE;
                        LineEndCap line_begin_cap = LineEndCap.CAP_NONE;
                        LineEndCap line_end_cap = LineEndCap.CAP_NONE;
                        bool line_junction = false;
                        if (input.HasAttributes)
                        {
                            line_thickness = ReadDoubleAttribute(ATTR_NAME_THICKNESS, DEF_LINE_THICKNESS);
                            line_color = ReadColorAttribute(ATTR_NAME_COLOR, System.Drawing.Color.Black);
                            line_style = ReadLineStyleAttribute(ATTR_NAME_STYLE, LineStyle.STY_STDLINE);
                            line_begin_cap = ReadLineEndCapAttribute(ATTR_NAME_BEGARCCAP, LineEndCap.CAP_NONE);
                            line_end_cap = ReadLineEndCapAttribute(ATTR_NAME_ENDARCCAP, LineEndCap.CAP_NONE);
                            line_junction = ReadBoolAttribute(ELEM_NAME_LINE_ATTR_JUNCTION, false);
                        }
                        // A line with content stores its coordinates as BinHex bytes; an empty
                        // line element stores them as attributes instead.
                        if (input.IsEmptyElement == false)
                        {
                            // Four doubles of 8 bytes each, so 32 bytes of BinHex data are read.
                            int ptcount = 4;
                            if (ptcount > 0)
                            {
                                int coord_count = ptcount * 8;
                                byte[] coord = new byte[coord_count];
                                // If fewer than 32 bytes are decoded, the line is silently
                                // dropped.
                                if (input.ReadElementContentAsBinHex(coord, 0, coord_count) == coord_count)
                                {
                                    double[] values = BytesToDoubles(coord, ptcount, 0);
                                    // The line is dropped only when FTCompare._f3bf1_ holds both
                                    // for values[0] with values[1] and for values[2] with
                                    // values[3]. AddLine then receives the values in the order 0,
                                    // 2, 1, 3.
                                    if (!FTCompare._f3bf1_(values[0], values[1]) || !FTCompare._f3bf1_(values[2], values[3]))
                                    {
                                        new_prim.AddLine(values[0], values[2], values[1], values[3], line_thickness, line_color, line_style, line_begin_cap, line_end_cap, line_junction);
                                    }
                                }
                            }
                        }
                        else if (input.HasAttributes)
                        {
                            PointD a = ReadPointAttributes(ATTR_NAME_X1, 0d, ATTR_NAME_Y1, 0d);
                            // The second point defaults to the first, so a missing x2 or y2 copies
                            // that coordinate from the first point. If both are missing, the
                            // points coincide and FTCompare._f3bf1_ decides whether the line is
                            // dropped.
                            PointD b = ReadPointAttributes(ATTR_NAME_X2, a.X, ATTR_NAME_Y2, a.Y);
                            if (!FTCompare._f3bf1_(a, b))
                            {
                                new_prim.AddLine(a, b, line_thickness, line_color, line_style, line_begin_cap, line_end_cap, line_junction);
                            }
                        }
                    }
                    else if (input.Name == ELEM_NAME_RECTANGLE && input.HasAttributes)
                    {
                        // The rectangle takes its position from x1/y1 and its size from w/h. It is
                        // skipped when FTCompare._f4083_ holds for either the width or the height.
                        PointD ptpos = ReadPointAttributes(ATTR_NAME_X1, 0d, ATTR_NAME_Y1, 0d);
                        SizeD ptext = ReadSizeAttributes(ATTR_NAME_W, 0d, ATTR_NAME_H, 0d);
                        if (!FTCompare._f4083_(ptext.Width) && !FTCompare._f4083_(ptext.Height))
                        {
                            System.Drawing.Color line_color = ReadColorAttribute(ATTR_NAME_COLOR, System.Drawing.Color.Black);
                            System.Drawing.Color fill_color = ReadColorAttribute(ATTR_NAME_FILLCOLOR, System.Drawing.Color.Transparent);
                            // The secondary fill colour defaults to the primary fill colour, so
                            // leaving it out gives one colour.
                            System.Drawing.Color secondary_fill_color = ReadColorAttribute(ATTR_NAME_SECCOLOR, fill_color);
                            new_prim._f36e0_(ptpos, ptext, ReadDoubleAttribute(ATTR_NAME_THICKNESS, DEF_LINE_THICKNESS), line_color, fill_color, secondary_fill_color, ReadLineStyleAttribute(ATTR_NAME_STYLE, LineStyle.STY_STDLINE), ReadGradientDirectionAttribute(ATTR_NAME_DIRECTION, FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.None));
                        }
                    }
                    else if (input.Name == ELEM_NAME_IMAGELINK && input.HasAttributes)
                    {
                        PointD ptpos = ReadPointAttributes(ATTR_NAME_X1, 0d, ATTR_NAME_Y1, 0d);
                        SizeD ptext = ReadSizeAttributes(ATTR_NAME_W, 0d, ATTR_NAME_H, 0d);
                        if (!FTCompare._f4083_(ptext.Width) && !FTCompare._f4083_(ptext.Height))
                        {
                            // A file-name attribute marks the image as embedded. Otherwise the
                            // file id is looked up in file_mapping and the image counts as linked.
                            // A null map, an id missing from the map, or neither attribute leaves
                            // the name empty, and then no image is added.
                            bool embedded = true;
                            string file_name = ReadStringAttribute(ATTR_NAME_FILENAME, "");
                            string img_id = ReadStringAttribute(ATTR_NAME_IMGLINKID, "");
                            if (file_name.Length < 1)
                            {
                                embedded = false;
                                string file_id = ReadStringAttribute(ATTR_NAME_FILEID, "");
                                if (file_mapping != null && file_id.Length > 0 && file_mapping.ContainsKey(file_id))
                                {
                                    file_name = file_mapping[file_id];
                                }
                            }
                            if (file_name.Length > 0)
                            {
                                new_prim.AddImageLink(file_name, ptpos, ptext, embedded, img_id);
                            }
                        }
                    }
                    else if (input.Name == ELEM_NAME_CIRCLE && input.HasAttributes)
                    {
                        // The circle takes its centre and radius from attributes and is skipped
                        // when FTCompare._f4083_ holds for the radius. Its element-in-line flag
                        // defaults to true.
                        PointD ptpos = ReadPointAttributes(ATTR_NAME_CENTERX, 0d, ATTR_NAME_CENTERY, 0d);
                        double r = ReadDoubleAttribute(ATTR_NAME_RADIUS, 0d);
                        if (!FTCompare._f4083_(r))
                        {
                            new_prim._f36e1_(ptpos, r, ReadDoubleAttribute(ATTR_NAME_THICKNESS, DEF_LINE_THICKNESS), ReadColorAttribute(ATTR_NAME_COLOR, System.Drawing.Color.Black), ReadColorAttribute(ATTR_NAME_FILLCOLOR, System.Drawing.Color.Transparent), ReadLineStyleAttribute(ATTR_NAME_STYLE, LineStyle.STY_STDLINE), ReadBoolAttribute(ATTR_NAME_ELEMINCLINE, true));
                        }
                    }
                    else if (input.Name == ELEM_NAME_ARC && input.HasAttributes)
                    {
                        PointD ptpos = ReadPointAttributes(ATTR_NAME_CENTERX, 0d, ATTR_NAME_CENTERY, 0d);
                        double r = ReadDoubleAttribute(ATTR_NAME_RADIUS, 0d);
                        double sa = ReadDoubleAttribute(ATTR_NAME_STARTANGLE, 0d);
                        double ea = ReadDoubleAttribute(ATTR_NAME_ENDANGLE, 0d);
                        // Angles above 360 are reduced by whole turns, so 725 becomes 365 and then
                        // 5. Exactly 360 and negative angles are left unchanged.
                        for (; sa > 360; sa -= 360) ;
                        for (; ea > 360; ea -= 360) ;
                        // The arc is skipped when FTCompare._f4083_ holds for the radius or
                        // FTCompare._f3bf1_ holds for the reduced angles. For example, 370 and 10
                        // are compared as 10 and 10.
                        if (!FTCompare._f4083_(r) && !FTCompare._f3bf1_(sa, ea))
                        {
                            new_prim._f36e3_(ptpos, r, sa, ea, ReadDoubleAttribute(ATTR_NAME_THICKNESS, DEF_LINE_THICKNESS), ReadColorAttribute(ATTR_NAME_COLOR, System.Drawing.Color.Black), ReadColorAttribute(ATTR_NAME_FILLCOLOR, System.Drawing.Color.Transparent), ReadLineStyleAttribute(ATTR_NAME_STYLE, LineStyle.STY_STDLINE), ReadLineEndCapAttribute(ATTR_NAME_BEGARCCAP, LineEndCap.CAP_NONE), ReadLineEndCapAttribute(ATTR_NAME_ENDARCCAP, LineEndCap.CAP_NONE), ReadBoolAttribute(ATTR_NAME_ELEMINCLINE, true));
                        }
                    }
                    else if (input.Name == ELEM_NAME_ELLIPSE && input.HasAttributes)
                    {
                        PointD ptpos = ReadPointAttributes(ATTR_NAME_CENTERX, 0d, ATTR_NAME_CENTERY, 0d);
                        double r1 = ReadDoubleAttribute(ATTR_NAME_RADIUSX, 0d);
                        double r2 = ReadDoubleAttribute(ATTR_NAME_RADIUSY, 0d);
                        // Both radii must fail the FTCompare._f4083_ test; the rotation angle
                        // defaults to 0.
                        if (!FTCompare._f4083_(r1) && !FTCompare._f4083_(r2))
                        {
                            new_prim._f36e2_(ptpos, r1, r2, ReadDoubleAttribute(ATTR_NAME_ANGLE, 0d), ReadDoubleAttribute(ATTR_NAME_THICKNESS, DEF_LINE_THICKNESS), ReadColorAttribute(ATTR_NAME_COLOR, System.Drawing.Color.Black), ReadColorAttribute(ATTR_NAME_FILLCOLOR, System.Drawing.Color.Transparent), ReadLineStyleAttribute(ATTR_NAME_STYLE, LineStyle.STY_STDLINE), ReadBoolAttribute(ATTR_NAME_ELEMINCLINE, true));
                        }
                    }
                    else if (input.Name == ELEM_NAME_ELLIPSEARC && input.HasAttributes)
                    {
                        PointD ptpos = ReadPointAttributes(ATTR_NAME_CENTERX, 0d, ATTR_NAME_CENTERY, 0d);
                        double r1 = ReadDoubleAttribute(ATTR_NAME_RADIUSX, 0d);
                        double r2 = ReadDoubleAttribute(ATTR_NAME_RADIUSY, 0d);
                        double sa = ReadDoubleAttribute(ATTR_NAME_STARTANGLE, 0d);
                        double ea = ReadDoubleAttribute(ATTR_NAME_ENDANGLE, 0d);
                        // Same angle reduction and checks as the arc, applied with two radii
                        // instead of one.
                        for (; sa > 360; sa -= 360) ;
                        for (; ea > 360; ea -= 360) ;
                        if (!FTCompare._f4083_(r1) && !FTCompare._f4083_(r2) && !FTCompare._f3bf1_(sa, ea))
                        {
                            new_prim._f36e4_(ptpos, r1, r2, sa, ea, ReadDoubleAttribute(ATTR_NAME_ANGLE, 0d), ReadDoubleAttribute(ATTR_NAME_THICKNESS, DEF_LINE_THICKNESS), ReadColorAttribute(ATTR_NAME_COLOR, System.Drawing.Color.Black), ReadColorAttribute(ATTR_NAME_FILLCOLOR, System.Drawing.Color.Transparent), ReadLineStyleAttribute(ATTR_NAME_STYLE, LineStyle.STY_STDLINE), ReadLineEndCapAttribute(ATTR_NAME_BEGARCCAP, LineEndCap.CAP_NONE), ReadLineEndCapAttribute(ATTR_NAME_ENDARCCAP, LineEndCap.CAP_NONE), ReadBoolAttribute(ATTR_NAME_ELEMINCLINE, true));
                        }

                    }
                    else if (input.Name == ELEM_NAME_POLYLINE && input.HasAttributes)
                    {
                        // All attributes are read before the coordinates, because reading the
                        // element content with ReadElementContentAsBinHex moves input off the
                        // start tag, after which its attributes can no longer be read.
                        double thickness = ReadDoubleAttribute(ATTR_NAME_THICKNESS, DEF_LINE_THICKNESS);
                        System.Drawing.Color line_color = ReadColorAttribute(ATTR_NAME_COLOR, System.Drawing.Color.Black);
                        System.Drawing.Color fill_color = ReadColorAttribute(ATTR_NAME_FILLCOLOR, System.Drawing.Color.Transparent);
                        LineStyle line_style = ReadLineStyleAttribute(ATTR_NAME_STYLE, LineStyle.STY_STDLINE);
                        LineEndCap line_begin_cap = ReadLineEndCapAttribute(ATTR_NAME_BEGARCCAP, LineEndCap.CAP_NONE);
                        LineEndCap line_end_cap = ReadLineEndCapAttribute(ATTR_NAME_ENDARCCAP, LineEndCap.CAP_NONE);
                        if (input.IsEmptyElement == false)
                        {
                            // With content, the point-count attribute sets the buffer size. For
                            // example, 3 points need 3 x 2 x 8 = 48 bytes: all x values first,
                            // then all y values.
                            int ptcount = ReadIntAttribute(ATTR_NAME_POINTCOUNT, 0);
                            if (ptcount > 0)
                            {
                                int coord_count = ptcount * 2 * 8;
                                byte[] coord = new byte[coord_count];
                                // Both a full read and at least two points are required before
                                // anything is built.
                                if (input.ReadElementContentAsBinHex(coord, 0, coord_count) == coord_count && ptcount > 1)
                                {
                                    double[] x = BytesToDoubles(coord, ptcount, 0);
                                    double[] y = BytesToDoubles(coord, ptcount, ptcount);
                                    // Polylines with more than two points are always kept. A
                                    // two-point polyline is dropped only when FTCompare._f3bf1_
                                    // holds for both its x pair and its y pair.
                                    if (ptcount > 2 || !FTCompare._f3bf1_(x[0], x[1]) || !FTCompare._f3bf1_(y[0], y[1]))
                                    {
                                        new_prim._f36df_(x, y, thickness, line_color, fill_color, line_style, line_begin_cap, line_end_cap);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without content, the coordinates come from one attribute of "x,y"
                            // pairs separated by single spaces; for example, "0,0 5,0 5,5" gives
                            // three points. A missing or empty attribute splits into one piece, so
                            // nothing is added.
                            string[] cstr = ReadStringAttribute(ATTR_NAME_COORDINATES, "").Split(new char[] { ' ' });
                            int ptcount = cstr.Length;
                            if (ptcount > 1)
                            {
                                try
                                {
                                    PointD[] coord = new PointD[ptcount];
                                    for (int i = 0; i < ptcount; i++)
                                    {
                                        string[] cpt = cstr[i].Split(new char[] { ',' });
                                        // A piece that does not contain exactly one comma is
                                        // skipped, and that point keeps its initial value.
                                        if (cpt.Length == 2)
                                        {
                                            // Each number is parsed with the format provider
                                            // _f138_ and passed through TidyReadDouble. One bad
                                            // number throws, and the catch drops the whole
                                            // polyline.
                                            coord[i].X = TidyReadDouble(System.Double.Parse(cpt[0], _f138_));
                                            coord[i].Y = TidyReadDouble(System.Double.Parse(cpt[1], _f138_));
                                        }
                                    }
                                    if (ptcount > 2 || !FTCompare._f3bf1_(coord[0], coord[1]))
                                    {
                                        new_prim._f36df_(coord, thickness, line_color, fill_color, line_style, line_begin_cap, line_end_cap);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    else if (input.Name == ELEM_NAME_RASTERBLOCK && input.HasAttributes)
                    {
                        // Adds a marker with a position, a colour and a data string; the data is
                        // null when its attribute is absent.
                        new_prim.AddMarker(ReadPointAttributes(ATTR_NAME_X1, 0d, ATTR_NAME_Y1, 0d), ReadColorAttribute(ATTR_NAME_COLOR, System.Drawing.Color.Black), ReadStringAttribute(ATTR_NAME_DATA, null));
                    }
                    else if (input.Name == ELEM_NAME_TEXT && input.HasAttributes)
                    {
                        try
                        {
                            // The text id maps to layer_primitives.Count, which is the index this
                            // primitive takes once it is added after the branch. A repeated id
                            // makes Dictionary.Add throw. The catch keeps the first mapping, and
                            // the text is still added below.
                            string txt_id = ReadStringAttribute(ATTR_NAME_TXTID, "");
                            new_prim.is_flagged = ReadBoolAttribute(ATTR_NAME_SCREENORIENTED, false);
                            if (txt_id.Length > 0)
                            {
                                int new_index = layer_primitives.Count;
                                txt_note_indices.Add(txt_id, new_index);
                            }
                        }
                        catch
                        {
                        }
                        // Text defaults: height 10, left and centre alignment, no rotation, word
                        // and line spacing 1, and black text on a transparent fill.
                        new_prim.AddText(ReadPointAttributes(ATTR_NAME_X1, 0d, ATTR_NAME_Y1, 0d), ReadStringAttribute(ATTR_NAME_TEXT, DEF_TEXT), ReadFontStyleAttribute(ATTR_NAME_STYLE, System.Drawing.FontStyle.Regular), ReadDoubleAttribute(ATTR_NAME_H, 10d), ReadHAlignAttribute(ATTR_NAME_HORZALIGNMENT, FTComponent.ComponentGraphics.TextAlignHor.Left), ReadVAlignAttribute(ATTR_NAME_VERTALIGNMENT, FTComponent.ComponentGraphics.TextAlignVer.Center), ReadDoubleAttribute(ATTR_NAME_ANGLE, 0d), ReadDoubleAttribute(ATTR_NAME_WORDSPACE, 1d), ReadDoubleAttribute(ATTR_NAME_LINESPACE, 1d), ReadColorAttribute(ATTR_NAME_COLOR, System.Drawing.Color.Black), ReadColorAttribute(ATTR_NAME_FILLCOLOR, System.Drawing.Color.Transparent), ReadStringArrayAttribute(ELEM_NAME_TEXT, new string[] { "" }), 0);
                    }
                    else if (input.Name == ELEM_NAME_CONNECTOR && input.HasAttributes)
                    {
                        // Connectors go directly onto new_layer, and nothing is added to new_prim
                        // in this branch.
                        FTObject.SymbolType cnrtype = ReadConnectorTypeAttribute(ATTR_NAME_TYPE, FTObject.SymbolType.NA);
                        // An electric connector whose connection-type attribute equals the
                        // single-connection constant becomes ElectricSinglePole.
                        if (cnrtype == FTObject.SymbolType.Electric && ReadStringAttribute(ATTR_NAME_ELECTRIC_CONNTYPE, "") == ATTR_VALUE_ELECTRIC_CONNECTION_SINGLE)
                        {
                            cnrtype = FTObject.SymbolType.ElectricSinglePole;
                        }
                        PointD ptpos = ReadPointAttributes(ATTR_NAME_CENTERX, 0d, ATTR_NAME_CENTERY, 0d);
                        double ptsize = ReadDoubleAttribute(ATTR_NAME_RADIUS, 0d);
                        FTConnector new_cnr = new FTConnector(cnrtype);
                        new_layer.AddConnector(new_cnr);
                        new_cnr.GraphProps._f3a8a_ = new PointD(ptpos.X, ptpos.Y);
                        // The connector's size comes from the radius; for example, a radius of 1.5
                        // gives a 3 by 3 extent.
                        new_cnr.GraphProps.extent = new SizeD(2.0 * ptsize, 2.0 * ptsize);
                        // Name, label and designation overwrite the connector's values only when
                        // present, so a missing attribute keeps whatever the constructor set.
                        string str_val = ReadStringAttribute(ATTR_NAME_NAME, null);
                        if (str_val != null)
                        {
                            new_cnr.name = str_val;
                        }
                        str_val = ReadStringAttribute(ATTR_NAME_LABEL, null);
                        if (str_val != null)
                        {
                            new_cnr.label = str_val;
                        }
                        str_val = ReadStringAttribute(ATTR_NAME_DESIGNATION, null);
                        if (str_val != null)
                        {
                            new_cnr.designation = str_val;
                        }
                        str_val = ReadStringAttribute(ATTR_NAME_AREATYPE, null);
                        // An area type also brings an area point; without it, neither con_state
                        // nor _f3a9f_ is touched.
                        if (str_val != null)
                        {
                            new_cnr.con_state = StringToAlignment(str_val);
                            new_cnr._f3a9f_ = ReadPointAttributes(ATTR_NAME_AREAX, 0d, ATTR_NAME_AREAY, 0d);
                        }
                        // A non-empty connected-to id is added to connector_links, a list owned by
                        // the caller, paired with the connector; nothing is resolved here.
                        string connected_to_id = ReadStringAttribute(ATTR_NAME_CONNECTEDTO, "");

                        if (connected_to_id != null && connected_to_id.Length > 0)
                        {
                            XMLInOut.ConnectorTextDisplay link_info = new XMLInOut.ConnectorTextDisplay(new_cnr, connected_to_id);
                            connector_links.Add(link_info);
                        }
                        // A symbol reference is attached only when creator_app is exactly "Symbol
                        // Editor" and the reference attribute is non-empty.
                        if (creator_app == "Symbol Editor")
                        {
                            string symbol_filename = ReadStringAttribute(ATTR_NAME_SYMBOLREF, null);

                            if (!string.IsNullOrEmpty(symbol_filename))
                            {
                                new_cnr._f3a98_ = new FTConnector.ConnectorLabelInfo();
                                new_cnr._f3a98_._f13f0_ = symbol_filename;
                            }
                        }
                        if (new_cnr.ConnectionType == FTObject.SymbolType.Pneumatic)
                        {
                            // _f3a9d_ holds the opposite of the auto-connect flag. The flag
                            // defaults to true, so a missing attribute sets _f3a9d_ to false.
                            new_cnr._f3a9d_ = !ReadBoolAttribute(ATTR_NAME_PNEUMATIC_AUTOCONNECT, true);
                        }

                        new_cnr.GraphProps.visible = ReadBoolAttribute(ATTR_NAME_VISIBLE, true);
                        new_cnr.GraphProps._f3a8c_ = ReadDoubleAttribute(ATTR_NAME_ANGLE, 0);

                        if (ReadBoolAttribute(ATTR_NAME_SELECTED, false))
                        {
                            new_cnr.GraphProps.state = FTConnector.ConnectorGraphics.State.Selected;
                        }

                        // The stored connector id is applied only when _f4881_ is set. Otherwise,
                        // or when the attribute is missing or unparsable, the id set by the
                        // constructor stays.
                        if (_f4881_)
                        {
                            new_cnr.ID = ReadLongAttribute(ATTR_NAME_CONNECTORID, new_cnr.ID);
                        }
                    }
                    else
                    {
                        // Unknown elements are skipped whole here. So are known ones whose branch
                        // requires attributes but which have none.
                        SkipElement();
                    }
                    // Primitives whose type is still None, for example from a shape that was
                    // dropped, are not stored.
                    if (new_prim._f36d0_ != FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.None)
                    {
                        layer_primitives.Add(new_prim);
                    }
                }
                else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    // At the first end tag, the collected primitives go to new_layer in one call,
                    // and the scratch list is cleared for the next layer.
                    if (layer_primitives.Count > 0)
                    {
                        new_layer._f37e4_(layer_primitives);
                    }
                    layer_primitives.Clear();
                    break;
                }
            }
            // Links text primitives to connectors: a connector whose name equals a text id gets
            // its ID written into the primitive at the recorded index. The index is checked
            // against new_layer.get_prim_count before use, and an exception for one connector only
            // skips that connector.
            if (txt_note_indices.Count > 0 && new_layer.LayerConnectors != null)
            {
                foreach (FTConnector cnr in new_layer.LayerConnectors)
                {
                    try
                    {
                        if (cnr.name != null && txt_note_indices.ContainsKey(cnr.name))
                        {
                            int prim_index = txt_note_indices[cnr.name];
                            if (prim_index >= 0 && prim_index < new_layer.get_prim_count)
                            {
                                new_layer._f37e1_[prim_index]._f400_ = cnr.ID;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads one layer element at the current position of input, and an empty element creates
        /// no layer at all. Otherwise it calls _f3646_ on graphics with the name attribute, which
        /// defaults to DESIGNATION_POS_DEFAULT. The returned layer then gets its attributes, and
        /// ReadLayerContent reads its children. Always returns true; ReadLayerContent's result is
        /// ignored.
        /// </summary>
        private bool ReadLayer(FTComponent.ComponentGraphics graphics,
            System.Collections.Generic.List<XMLInOut.ConnectorTextDisplay> connector_links, System.Collections.Generic.Dictionary<string, string> file_mapping, System.Collections.Generic.Dictionary<string, string> old_designation_mapping)
        {
            if (input.IsEmptyElement == false)
            {
                FTComponent.ComponentGraphics.LayerInfo new_layer = graphics._f3646_(ReadStringAttribute(ATTR_NAME_NAME, DESIGNATION_POS_DEFAULT));
                if (input.HasAttributes)
                {
                    new_layer.description = ReadStringAttribute(ATTR_NAME_DESCRIPTION, "");
                    new_layer.reference_x = ReadDoubleAttribute(ATTR_NAME_X, 0d);
                    new_layer.reference_y = ReadDoubleAttribute(ATTR_NAME_Y, 0d);
                    // Scale factors default to 1 and are read through ReadScaleAttribute.
                    new_layer._f247_ = ReadScaleAttribute(ATTR_NAME_SCALEX, 1d);
                    new_layer._f248_ = ReadScaleAttribute(ATTR_NAME_SCALEY, 1d);
                    new_layer.visible = ReadBoolAttribute(ATTR_NAME_VISIBLE, true);
                    // A clipping rectangle is set only when both width and height are positive,
                    // and x and y default to 0. For example, w=50 with h=0 leaves clipRect
                    // untouched.
                    double clip_w = ReadDoubleAttribute("clipping-w", 0d);
                    double clip_h = ReadDoubleAttribute("clipping-h", 0d);
                    if (clip_w > 0 && clip_h > 0)
                    {
                        double clip_x = ReadDoubleAttribute("clipping-x", 0d);
                        double clip_y = ReadDoubleAttribute("clipping-y", 0d);
                        new_layer.clipRect = new RectangleD(clip_x, clip_y, clip_w, clip_h);
                    }
                    new_layer._f37c5_ = ReadBoolAttribute(ATTR_NAME_LOCK, false);
                    FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions hatching;
                    // Hatching is created only when the hatching flag is true. Each field keeps
                    // the value HatchFillOptions starts with when its attribute is missing.
                    if (ReadBoolAttribute(ELEM_NAME_HATCHING, false))
                    {
                        hatching = new FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions();
                        hatching.angle = ReadDoubleAttribute(ELEM_NAME_HATCHING_ATTR_ANGLE, hatching.angle);
                        hatching.col = ReadColorAttribute(ELEM_NAME_HATCHING_ATTR_COLOR, hatching.col);
                        hatching.spacing = ReadDoubleAttribute(ELEM_NAME_HATCHING_ATTR_SPACING, hatching.spacing);
                        hatching.style = ReadLineStyleAttribute(ELEM_NAME_HATCHING_ATTR_STYLE, hatching.style);
                        hatching.thickness = ReadDoubleAttribute(ELEM_NAME_HATCHING_ATTR_THICKNESS, hatching.thickness);
                        hatching._f1247_ = ReadBoolAttribute(ELEM_NAME_HATCHING_ATTR_USE_GRAY, hatching._f1247_);
                        hatching._f1248_ = ReadBoolAttribute(ELEM_NAME_HATCHING_ATTR_USE_BW, hatching._f1248_);
                        hatching._f36ca_ = ReadBoolAttribute(ELEM_NAME_HATCHING_ATTR_OUTLINE, hatching._f36ca_);
                        hatching._f36c6_ = ReadDoubleAttribute(ELEM_NAME_HATCHING_ATTR_OUTLINE_THICKNESS, hatching._f36c6_);
                        hatching._f36c7_ = ReadColorAttribute(ELEM_NAME_HATCHING_ATTR_OUTLINE_COLOR, hatching._f36c7_);
                        hatching._f36c5_ = ReadDoubleAttribute(ELEM_NAME_HATCHING_ATTR_OUTLINE_GAP, hatching._f36c5_);
                        hatching._f36c8_ = ReadLineStyleAttribute(ELEM_NAME_HATCHING_ATTR_OUTLINE_STYLE, hatching._f36c8_);
                        hatching._f36c9_ = ReadDoubleAttribute(ELEM_NAME_HATCHING_ATTR_OUTLINE_SPACING, hatching._f36c9_);
                        new_layer.Hatching = hatching;
                    }
                    // Five animation bindings follow one pattern: a variable name plus a
                    // multiplier. A binding is stored only when the name is non-empty and
                    // FTCompare._f4083_ does not hold for the multiplier, which defaults to 0.
                    // Animations is created on the first binding stored and shared by the later
                    // ones, so it stays null when no binding is stored.
                    string var_name_sx = ReadStringAttribute("pic-var-sx", null);
                    if (!string.IsNullOrEmpty(var_name_sx))
                    {
                        double var_mult_sx = ReadDoubleAttribute("multiplier-sx", 0);
                        if (!FTCompare._f4083_(var_mult_sx))
                        {
                            if (new_layer.Animations == null)
                            {
                                new_layer.Animations = new FTComponent.ComponentGraphics.LayerInfo.ScaleRotationSettings();
                            }
                            new_layer.Animations.ScaleX._f36c2_ = var_name_sx;
                            new_layer.Animations.ScaleX.Multiplier = var_mult_sx;
                        }
                    }
                    // Vertical scale binding, with the same rules as the horizontal one.
                    string var_name_sy = ReadStringAttribute("pic-var-sy", null);
                    if (!string.IsNullOrEmpty(var_name_sy))
                    {
                        double var_mult_sy = ReadDoubleAttribute("multiplier-sy", 0);
                        if (!FTCompare._f4083_(var_mult_sy))
                        {
                            if (new_layer.Animations == null)
                            {
                                new_layer.Animations = new FTComponent.ComponentGraphics.LayerInfo.ScaleRotationSettings();
                            }
                            new_layer.Animations.ScaleY._f36c2_ = var_name_sy;
                            new_layer.Animations.ScaleY.Multiplier = var_mult_sy;
                        }
                    }
                    // Rotation binding, with the same rules as the scale bindings.
                    string var_name_rot = ReadStringAttribute("pic-var-rot", null);
                    if (!string.IsNullOrEmpty(var_name_rot))
                    {
                        double var_mult_rot = ReadDoubleAttribute("multiplier-rot", 0);
                        if (!FTCompare._f4083_(var_mult_rot))
                        {
                            if (new_layer.Animations == null)
                            {
                                new_layer.Animations = new FTComponent.ComponentGraphics.LayerInfo.ScaleRotationSettings();
                            }
                            new_layer.Animations.Rotation._f36c2_ = var_name_rot;
                            new_layer.Animations.Rotation.Multiplier = var_mult_rot;
                        }
                    }
                    // Binding stored in _f36c3_, with the same rules as the bindings above.
                    string var_name_ox = ReadStringAttribute("pic-var-ox", null);
                    if (!string.IsNullOrEmpty(var_name_ox))
                    {
                        double var_mult_ox = ReadDoubleAttribute("multiplier-ox", 0);
                        if (!FTCompare._f4083_(var_mult_ox))
                        {
                            if (new_layer.Animations == null)
                            {
                                new_layer.Animations = new FTComponent.ComponentGraphics.LayerInfo.ScaleRotationSettings();
                            }
                            new_layer.Animations._f36c3_._f36c2_ = var_name_ox;
                            new_layer.Animations._f36c3_.Multiplier = var_mult_ox;
                        }
                    }
                    // Binding stored in _f36c4_, with the same rules as the bindings above.
                    string var_name_oy = ReadStringAttribute("pic-var-oy", null);
                    if (!string.IsNullOrEmpty(var_name_oy))
                    {
                        double var_mult_oy = ReadDoubleAttribute("multiplier-oy", 0);
                        if (!FTCompare._f4083_(var_mult_oy))
                        {
                            if (new_layer.Animations == null)
                            {
                                new_layer.Animations = new FTComponent.ComponentGraphics.LayerInfo.ScaleRotationSettings();
                            }
                            new_layer.Animations._f36c4_._f36c2_ = var_name_oy;
                            new_layer.Animations._f36c4_.Multiplier = var_mult_oy;
                        }
                    }
                }
                // All layer attributes must be read before this call, because ReadLayerContent
                // moves input off the layer start tag with its first Read.
                ReadLayerContent(graphics, new_layer, connector_links, file_mapping, old_designation_mapping);
            }
            return true;
        }
    }
}
