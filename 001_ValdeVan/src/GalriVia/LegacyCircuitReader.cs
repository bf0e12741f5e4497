/*
 * Reads the header records of a legacy binary circuit file and converts the helper values that
 * file uses: line-style names, packed colour integers, translated label text and cylinder areas.
 * ReadHeader checks the first line with CheckFileKind, then walks the records from the start of
 * the stream, filling a CircuitHeader and, if asked, decoding a square preview bitmap.
 * CheckFileKind sets the static header_mode, and ReadHeaderLine uses it to choose between plain
 * decoding and the byte-remapping in _f3efa_. The static tables map_str, map_str_i and lang_map
 * are built on first use and then reused. ReadHeader holds read_lock so that only one header read
 * at a time touches this shared state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace GalriVia {
  public partial class LegacyCircuitReader {
    static bool _f3ef7_ = false;
    /// <summary>
    /// Maps an exact, case-sensitive style name to its enum value; a null or unknown name returns
    /// default_value, which is STY_STDLINE unless the caller passes another.
    /// </summary>
    public static LineStyle StringToLineStyle(string str, LineStyle default_value = LineStyle.STY_STDLINE) {
      switch (str) {
      case "STY_NOLINE" : return LineStyle.STY_NOLINE;
      case "STY_STDLINE" : return LineStyle.STY_STDLINE;
      case "STY_DASH" : return LineStyle.STY_DASH;
      case "STY_DOT" : return LineStyle.STY_DOT;
      case "STY_DASHDOT" : return LineStyle.STY_DASHDOT;
      case "STY_XOR" : return LineStyle.STY_XOR;
      case "STY_STD_END_CORRECTION" : return LineStyle.STY_STD_END_CORRECTION;
      case "STY_NO_VALUE" : return LineStyle.STY_NO_VALUE;
      }
      return default_value;
    }
    /// <summary>
    /// Inverse of StringToLineStyle for the listed styles; any other enum value comes back as
    /// "STY_STDLINE".
    /// </summary>
    public static string LineStyleToString(LineStyle style) {
      switch (style) {
      case LineStyle.STY_NOLINE : return "STY_NOLINE";
      case LineStyle.STY_STDLINE : return "STY_STDLINE";
      case LineStyle.STY_DASH : return "STY_DASH";
      case LineStyle.STY_DOT : return "STY_DOT";
      case LineStyle.STY_DASHDOT : return "STY_DASHDOT";
      case LineStyle.STY_XOR : return "STY_XOR";
      case LineStyle.STY_STD_END_CORRECTION : return "STY_STD_END_CORRECTION";
      case LineStyle.STY_NO_VALUE : return "STY_NO_VALUE";
      }
      return "STY_STDLINE";
    }

    /// <summary>
    /// The lowest byte of col goes to the red channel and bits 16-23 to blue, so 0x0000FF gives
    /// opaque pure red; the local names b and r describe the opposite order.
    /// </summary>
    public static Color BgrToColor(int col) {
      int b = col & 0xFF;
      int g = (col & 0x00FF00) >> 8;
      int r = (col & 0xFF0000) >> 16;
      return Color.FromArgb(255, (int)b, (int)g, (int)r);
    }
    /// <summary>
    /// Same channel order as the opaque overload, with alpha taken as a fraction: a = 0.5 gives
    /// (byte)127.5 = 127, so a is expected in the range 0..1.
    /// </summary>
    public static Color BgrToColor(int col, double a) {
      int b = col & 0xFF;
      int g = (col & 0x00FF00) >> 8;
      int r = (col & 0xFF0000) >> 16;
      return Color.FromArgb((byte)(a * 255), (int)b, (int)g, (int)r);
    }
    /// <summary>
    /// Reverses a per-byte substitution on a NUL-terminated buffer; the table row is picked by the
    /// text length modulo 8, so a 10-byte header uses row 2. The caller's array is overwritten with
    /// the decoded bytes.
    /// </summary>
    public static string _f3efa_(byte[] str) {
      if (_f3ef1_ == null || _f3ef2_ == null) {
        // Without the scramble tables the bytes are passed on as they are (up to the first NUL);
        // a scrambled header then does not match and the caller rereads it as plain text.
        int len;
        for (len = 0; len < str.Length && str[len] != '\0'; len++) ;
        return default_encoding.GetString(str, 0, len);
      }
      // Both 8x256 tables are built only once and then kept; each row starts as the identity and
      // is turned into a permutation by swapping pairs.
      if (map_str == null) {
        map_str = new byte[8,256];
        map_str_i = new byte[8,256];
        for (int i = 0; i < 8; i++) {
          for (byte j = 0;; j++) {
            map_str[i,j] = j;
            if (j == 255) {
              break;
            }
          }
          for (int j = 0; j <= 255; j++) {
            // Each table entry is a three-digit decimal number stored as characters, read three at
            // a time from position 3*j.
            long c = (_f3ef1_[i][3 * j] - '0') * 100 + (_f3ef1_[i][3 * j + 1] - '0') * 10 + (_f3ef1_[i][3 * j + 2] - '0');
            long d = (_f3ef2_[i][3 * j] - '0') * 100 + (_f3ef2_[i][3 * j + 1] - '0') * 10 + (_f3ef2_[i][3 * j + 2] - '0');
            long cl = c & 0x7f;
            long dl = d & 0x7f;
            // A pair is swapped only when the two values differ and neither of their low seven
            // bits is a backslash, quote, space, 26, NUL, CR or LF; other pairs do not change the
            // row.
            if (cl != '\\' && dl != '\\' && cl != '"' && dl != '"' && cl != ' ' && dl != ' ' && cl != 26 && dl != 26 && cl != dl && cl != '\0' && cl != 10 && cl != 13 && dl != '\0' && dl != 10 && dl != 13) {
              byte tmp = map_str[i,c];
              map_str[i,c] = map_str[i,d];
              map_str[i,d] = tmp;
              if (j == 255) {
                break;
              }
            } else {
              j--;
            }
          }
          // Stores the inverse of each row so that decoding is a single lookup per byte.
          for (byte j = 0;; j++) {
            map_str_i[i,map_str[i,j]] = j;
            if (j == 255) {
              break;
            }
          }
        }
      }
      int n;
      for (n = 0; n < str.Length && str[n] != '\0'; n++) ;
      string x = "";
      for (int i = 0; i < n; i++) {
        // The string is built one char per byte, so bytes above 127 become the Latin-1 code points
        // of the same value, whatever default_encoding is.
        str[i] = map_str_i[n % 8,str[i]];
        x += ((char)str[i]).ToString();
      }
      return x;
    }
    /// <summary>
    /// Reads one header line byte by byte, stopping at CR, LF or NUL; at end of stream ReadByte
    /// throws EndOfStreamException.
    /// </summary>
    public static string ReadHeaderLine(BinaryReader fptr) {
      byte[] s = new byte[1000];
      byte c;
      int i;
      for (i = 0;; ) {
        c = fptr.ReadByte();
        if (c == '\n' || c == '\r') {
          break;
        }
        if (c == '\0') {
          break;
        }
        // At most 999 bytes are kept, so the last buffer byte stays NUL for _f3efa_; longer lines
        // are still read to their end, but the extra bytes are dropped.
        if (i < s.Length - 1) {
          s[i++] = c;
        }
      }
      // Consumes the whole run of CR/LF bytes after the line. At end of stream PeekChar gives -1,
      // which becomes 255 as a byte and ends the loop.
      for (;; ) {
        c = (byte)fptr.PeekChar();
        if (c == '\n' || c == '\r') {
          fptr.ReadByte();
        } else {
          break;
        }
      }
      // An empty line, including one ended at once by NUL, returns null, which the callers treat
      // as a rejected header.
      if (i < 1) {
        return null;
      }
      // Mode 2 passes the whole zero-filled buffer; _f3efa_ finds the same length i from the first
      // NUL.
      if (header_mode == 2) {
        return _f3efa_(s);
      }
      return default_encoding.GetString(s, 0, i);
    }
    /// <summary>
    /// Accepts the header if it splits on space, dot and colon into exactly 8 parts in remapped
    /// form, or at least 8 in plain form, and the second part equals kind. Leaves header_mode at 2
    /// or 1 to match the form that was tried last.
    /// </summary>
    public static bool CheckFileKind(BinaryReader reader, string kind, bool message) {
      // Tries the remapped form first; if that first read gives null or no more than two parts,
      // the method returns false without trying plain text.
      header_mode = 2;
      string focs;
      if ((focs = ReadHeaderLine(reader)) != null) {
        string[] string_params = focs.Split(new char[] {' ', '.', ':'});
        if (string_params.Length > 2) {
          if (string_params[1] != kind || string_params.Length != 8) {
            // Rewinds and reads the same line again as plain text before comparing it.
            header_mode = 1;
            reader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            if ((focs = ReadHeaderLine(reader)) == null) {
              if (1 == 1) {
                return false;
              }
            }
            string_params = focs.Split(new char[] {' ', '.', ':'});
            if (string_params.Length < 8) {
              if (1 == 1) {
                return false;
              }
            }
            if (string_params[1] != kind) {
              if (1 == 1) {
                return false;
              }
            }
          }
          return true;
        }
      }
      return false;
    }
    public static CircuitHeader ReadHeader(string filename) {
      Bitmap preview;
      return ReadHeader(filename, out preview, false);
    }
    public static CircuitHeader ReadHeader(System.IO.Stream stream) {
      Bitmap preview;
      return ReadHeader(stream, out preview, false);
    }
    /// <summary>
    /// A null array and any exception during reading both return an empty CircuitHeader.
    /// </summary>
    public static CircuitHeader ReadHeader(byte[] bin_data) {
      try {
        if (bin_data != null) {
          using (System.IO.MemoryStream stream = new System.IO.MemoryStream(bin_data)) {
            Bitmap preview;
            return ReadHeader(stream, out preview, false);
          }
        }
      } catch {
      }
      return new CircuitHeader();
    }

    public static CircuitHeader ReadHeader(string filename, out Bitmap preview) { return ReadHeader(filename, out preview, true); }
    /// <summary>
    /// Exceptions from opening the file are not caught here, unlike the stream overload, so a
    /// missing file throws to the caller.
    /// </summary>
    public static CircuitHeader ReadHeader(string filename, out Bitmap preview, bool get_preview) {
      using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
        return ReadHeader(stream, out preview, get_preview);
      }
    }

    /// <summary>
    /// Looks up text in a table of equivalent labels per language code and returns it unchanged on
    /// a miss, on null or empty input, or if anything throws.
    /// </summary>
    public static string TranslateLegacyText(string text, string lang_id) {
      try {
        if (String.IsNullOrEmpty(text)) {
          return text;
        }
        // The map is loaded once; if the resource stream is null, the map stays empty and every
        // later call returns the text unchanged.
        if (lang_map == null) {
          lang_map = new Dictionary<int, Dictionary<string, string>>();

          List<string> map_data = new List<string>();
          using (Stream stream = SharedResources.OpenPackedInstallFile(Path.Combine(SharedResources.kb_path, "lang_map.txt"))) {
            if (stream != null) {
              System.Text.Encoding encoding = FTConvert.GetEncodingByLang(SharedResources.language_program, default_encoding);
              using (StreamReader reader = new StreamReader(stream, encoding)) {
                if (reader != null) {
                  string line;
                  while ((line = reader.ReadLine()) != null) {
                    map_data.Add(line);
                  }
                  reader.Close();
                }
              }
              stream.Close();
            }
          }
          // Lines of the form "NNN text" fill one group until a line starting with ';' ends it.
          // For a group with "001 Valve" and "049 Ventil", lang_map[49]["Valve"] becomes "Ventil"
          // and lang_map[1]["Ventil"] becomes "Valve".
          Dictionary<int,string> line_group = new Dictionary<int, string>();
          foreach (string line in map_data) {
            if (line.StartsWith(";")) {
              foreach (int code_1 in line_group.Keys) {
                if (!lang_map.ContainsKey(code_1)) {
                  lang_map.Add(code_1, new Dictionary<string, string>());
                }
                foreach (int code_2 in line_group.Keys) {
                  if (code_2 != code_1) {
                    lang_map[code_1][line_group[code_2]] = line_group[code_1];
                  }
                }
              }
              line_group = new Dictionary<int, string>();
              continue;
            }
            int code;
            if (line.Length > 4 && int.TryParse(line.Substring(0,3), out code)) {
              string codeow = line.Substring(4).Trim(" \t".ToCharArray());
              // A '?' text is left out of its group, so no entry maps to or from it.
              if (codeow != "?") {
                line_group[code] = codeow;
              }
            }
          }
          // Closes the last group when the file does not end with ';'.
          foreach (int code_1 in line_group.Keys) {
            if (!lang_map.ContainsKey(code_1)) {
              lang_map.Add(code_1, new Dictionary<string, string>());
            }
            foreach (int code_2 in line_group.Keys) {
              if (code_2 != code_1) {
                lang_map[code_1][line_group[code_2]] = line_group[code_1];
              }
            }
          }
        }
        if (lang_map != null) {
          // Language IDs not in the switch, including null, use code 1.
          int lang_code = 1;
          switch (lang_id) {
          case "DE": lang_code = 49; break;
          case "FR": lang_code = 33; break;
          case "ES": lang_code = 34; break;
          case "IT": lang_code = 39; break;
          case "PT": lang_code = 55; break;
          case "TR": lang_code = 90; break;
          }
          if (lang_map.ContainsKey(lang_code) && lang_map[lang_code].ContainsKey(text)) {
            return lang_map[lang_code][text];
          }
        }
      } catch {
      }
      return text;
    }
    /// <summary>
    /// Always closes fs before returning, including the rejected and failed paths. An exception,
    /// for example from int.Parse on a bad COPREVIEW size, keeps the fields read so far and sets
    /// preview to null.
    /// </summary>
    public static CircuitHeader ReadHeader(System.IO.Stream fs, out Bitmap preview, bool get_preview) {
      // The lock serializes use of the static header_mode and decoding tables.
      lock (read_lock) {
         preview = null;
        CircuitHeader props = new CircuitHeader();
        try {
          BinaryReader reader = new BinaryReader(fs);
          // Each kind check reads from the stream, so the position is reset before the next kind
          // is tried.
          if (!CheckFileKind(reader, "Schaltkreis4", false)) {
            fs.Position = 0;
            if (!CheckFileKind(reader, "Schaltkreis2", false)) {
              fs.Position = 0;
              if (!CheckFileKind(reader, "Schaltkreis", false)) {
                reader.Close();
                fs.Close();
                return props;
              }
            }
          }
          System.Text.Encoding encoding = FTConvert.GetEncodingByLang(SharedResources.language_program, default_encoding);
          fs.Seek(0, System.IO.SeekOrigin.Begin);
          LegacyRecordReader file_reader = new LegacyRecordReader();
          // The record buffer is five times the stream length; each record's text runs to its
          // first NUL.
          byte[] s = new byte[reader.BaseStream.Length * 5];
          while (file_reader.BReadFile(s, 4000, reader, true) > 0) {
            int i;
            for (i = 0; s[i] != '\0'; i++) ;
            string focs;
            focs = encoding.GetString(s, 0, i);
            if (focs.Length >= 1) {
              string[] string_params = focs.Split(' ');
              // Without a preview request, reading stops at the first COMPRESS, PAPER_SIZE or
              // DESCR3 record; the other records are read only to reach the preview.
              if (string_params[0] == "COMPRESS") {
                if (!get_preview) {
                  break;
                } else {
                  file_reader.BReadFile(null, 0, reader, false);
                }
              } else if (string_params[0] != "PREVIEW") {
                if (string_params[0] == "COPREVIEW") {
                  // A size that is not positive or is larger than the whole stream skips this
                  // record.
                  int preview_size = (int)(int.Parse(string_params[1]) * 1);
                  if (preview_size <= 0 || preview_size > reader.BaseStream.Length) {
                    continue;
                  }
                  file_reader.BReadFile(s, 4, reader, false);
                  byte[] preview_data = new byte[preview_size];
                  file_reader.BReadFile(preview_data, preview_size, reader, false);
                  file_reader.BReadFile(s, 4000, reader, true);
                  for (i = 0; s[i] != '\0'; i++) ;
                  focs = default_encoding.GetString(s, 0, i);
                  // The preview is used only when the data is directly followed by an ENDCOPREVIEW
                  // record.
                  if (focs != "ENDCOPREVIEW") {
                    continue;
                  }
                  // Treated as a square: 40000 bytes gives 10000 and xl = 100, and 100*100*3 bytes
                  // are copied as 24-bit pixels.
                  int xl = (int)Math.Sqrt(preview_size / 4);
                  int yl = xl;
                  byte[] pixels = new byte[xl * yl * 3];
                  // Rows are copied in reverse order, so the first stored row becomes the bottom
                  // row of the bitmap.
                  for (int y = 0; y < yl; y++) {
                    Buffer.BlockCopy(preview_data, y * xl * 3, pixels, (yl - y - 1) * xl * 3, xl * 3);
                  }
                  preview = ImageUtils.GetBitmap(pixels, xl, yl, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                  break;
                } else if (string_params[0] == "DESCR1") {
                  // Substring(7) drops the six-letter keyword and the space after it, so "DESCR1
                  // Pump" yields "Pump".
                  props.descr1 = focs.Substring(7);
                } else if (string_params[0] == "DESCR2") {
                  props.descr2 = focs.Substring(7);
                } else if (string_params[0] == "DESCR3") {
                  props.descr3 = focs.Substring(7);
                  if (get_preview) {
                    continue;
                  } else {
                    break;
                  }
                } else if (string_params[0] == "PAPER_SIZE") {
                  if (!get_preview) {
                    break;
                  }
                }
              }
            }
          }
          reader.Close();
        } catch {
          preview = null;
        }
        fs.Close();
        return props;
      }
    }


    /// <summary>
    /// Replaces a component's graphics with one centred image link sized to the image's pixel size
    /// and keeps the component's centre in place. Any failure is ignored, and changes made before
    /// it remain.
    /// </summary>
    static void ReplaceGraphicsByImage(string source_file, FTComponent comp, string image_file) {
      try {
        // With no separate image, the source file itself is linked; the bool passed to
        // AddImageLink is then true.
        if (image_file == null) image_file = source_file;
        FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] list = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[1];
        System.Drawing.Size s = comp.GraphProps.extent._f3327_();
        try {
          // An SWF source is not loaded as a bitmap, so the current extent is kept as the size.
          if (Path.GetExtension(source_file).ToUpper().EndsWith("SWF")) {
            comp.GraphProps.flag3 = true;
          } else {
            using (Bitmap bm = new Bitmap(image_file)) {
              s = bm.Size;
            }
          }
        } catch {
          s = comp.GraphProps.extent._f3327_();
        }
        // Stores the ratios of the old extent to the new size, for example 200x100 over a 100x50
        // image gives 2 and 2.
        comp.GraphProps._f247_ = comp.GraphProps.extent.Width / s.Width;
        comp.GraphProps._f248_ = comp.GraphProps.extent.Height / s.Height;
        // Moves the origin by half the size difference so the centre stays put: an extent of 200
        // and an image of 100 move X by 100 - 50 = 50.
        comp.GraphProps.origin.X = comp.GraphProps.origin.X + comp.GraphProps.extent.Width / 2 - s.Width / 2f;
        comp.GraphProps.origin.Y = comp.GraphProps.origin.Y + comp.GraphProps.extent.Height / 2 - s.Height / 2f;
        SizeD extent = new SizeD(s);
        // The image's corner is placed at minus half its size, so the image is centred on the new
        // origin.
        list[0].AddImageLink(image_file, new PointD(-extent.Width / 2, -extent.Height / 2), extent, (source_file == image_file), (string)null);
        comp.GraphProps.extent = new SizeD(s);
        comp.GraphProps._f37e5_(list, 0, 1);
      } catch {
      }
    }

    /// <summary>
    /// Converts areas into diameters with d = 2*sqrt(A/PI), rounded to 5 decimals, and uses ak_r
    /// and ar_l only when ak is not positive. Any exception leaves the values already set in place.
    /// </summary>
    static void SetCylinderDiameters(FTComponent c, double ak, double ar, double ak_r, double ar_l) {
      try {
        if (ak > 0) {
          c._f34d1_.SetParameterValue("d_piston", Math.Round(Math.Sqrt(ak / Math.PI) * 2, 5));
          if (ar > 0) {
            // The rod area is the piston area minus ar, for example ak = 12.56637 and ar = 9.42478
            // give d_piston 4 and d_rod 2.
            double rod_area = ak - ar;
            c._f34d1_.SetParameterValue("d_rod", Math.Round(Math.Sqrt(rod_area / Math.PI) * 2, 5));
          }
        } else if (ak_r > 0) {
          c._f34d1_.SetParameterValue("d_piston", Math.Round(Math.Sqrt(ak_r / Math.PI) * 2, 5));
          if (ar_l > 0) {
            double rod_area = ak_r - ar_l;
            // When the two fallback areas differ by less than 0.001, the fixed value 1.22993 is
            // subtracted from the piston area instead.
            if (Math.Abs(rod_area) < 0.001) {
              rod_area = ak_r - 1.22993;
            }
            c._f34d1_.SetParameterValue("d_rod", Math.Round(Math.Sqrt(rod_area / Math.PI) * 2, 5));
          }
        }
      } catch {
      }
    }

    static FTComponent _f3f0b_(FTComponent comp, string label_param_str) {
      return null;
    }

    /// <summary>
    /// A missing file or any exception returns null, with a new, empty object in each out
    /// parameter; the loading itself is done by the stream overload, with no PackedBinary.
    /// </summary>
    public static FTCircuit.ComponentList<FTComponent> ReadLegacyCircuit(string filename, FTKB Kb, FTCircuit.DrawingLayer[] layers, out CircuitHeader circ_props, out GalriVia.PageSettings _f26b1_, out FTCircuit.PartsListConfiguration parts_list_options, Dictionary<string, FTComponent> _f22ea_) {
      try {
        if (File.Exists(filename)) {
          using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
            return ReadLegacyCircuit(stream, Kb, layers, out circ_props, out _f26b1_, out parts_list_options, _f22ea_, (PackedBinary)null);
          }
        }
      } catch {
      }
      circ_props = new CircuitHeader();
      _f26b1_ = new GalriVia.PageSettings();
      parts_list_options = new FTCircuit.PartsListConfiguration();
      return null;
    }
  }
}
