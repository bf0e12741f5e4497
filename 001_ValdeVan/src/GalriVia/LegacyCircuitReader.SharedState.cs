using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GalriVia
{
    // Shared state of the legacy circuit reader (LegacyCircuitReader.cs, LegacyCircuitReader.ValveConversion.cs) that no piece declares.
    public partial class LegacyCircuitReader
    {
        /// <summary>Decode tables built on first use by _f3efa_ (table i, byte) and their inverse.</summary>
        static byte[,] map_str, map_str_i;

        /// <summary>
        /// The two scramble tables _f3efa_ builds its permutation from are hidden program data and
        /// are not part of this source; they stay unset, so a scrambled header is not decoded
        /// (_f3efa_ then hands the bytes on undecoded and the reader falls back to plain text).
        /// </summary>
        static readonly string[] _f3ef1_ = null, _f3ef2_ = null;

        /// <summary>Header mode of the last read: 2 = scrambled, 1 = plain text.</summary>
        static int header_mode = 1;

        /// <summary>Encoding of plain legacy text when the program language names none.</summary>
        static readonly Encoding default_encoding = LegacyEncoding();

        static Encoding LegacyEncoding()
        {
            // Legacy circuit files were written in the Windows Western code page.
            try { return Encoding.GetEncoding(1252); } catch { return Encoding.Default; }
        }

        /// <summary>Serialises the readers, which share the decode mode and tables.</summary>
        static readonly object read_lock = new object();

        /// <summary>Term translations loaded from lang_map.txt on first use (language code -> text -> text).</summary>
        static Dictionary<int, Dictionary<string, string>> lang_map;

        /// <summary>Sections of a legacy project file (ReadLegacyProject): description lines 1-3 and the circuit list.</summary>
        enum ProjectFileSection { None, _e1e9_, _e1ea_, _e1eb_, Circuits }

        /// <summary>
        /// The body of a legacy circuit file. Its record layout is not part of this source (only
        /// the header and preview records are read, by ReadHeader), so a legacy circuit is reported
        /// as unreadable: null components and empty properties, as for a missing file.
        /// </summary>
        public static FTCircuit.ComponentList<FTComponent> ReadLegacyCircuit(Stream fs, FTKB Kb, FTCircuit.DrawingLayer[] layers, out CircuitHeader circ_props, out GalriVia.PageSettings _f26b1_, out FTCircuit.PartsListConfiguration parts_list_options, Dictionary<string, FTComponent> _f22ea_, PackedBinary packed)
        {
            circ_props = new CircuitHeader();
            _f26b1_ = new GalriVia.PageSettings();
            parts_list_options = new FTCircuit.PartsListConfiguration();
            return null;
        }

        /// <summary>
        /// Valve body parts by position class code for 2, 3, 4, 5, 6 and 8 positions. The tables
        /// are program data that is not part of this source, so they are empty and an imported
        /// valve gets no body parts.
        /// </summary>
        public static readonly Dictionary<string, string> v2bodies = new Dictionary<string, string>(),
            v3bodies = new Dictionary<string, string>(), v4bodies = new Dictionary<string, string>(),
            v5bodies = new Dictionary<string, string>(), v6bodies = new Dictionary<string, string>(),
            v8bodies = new Dictionary<string, string>();
    }
}

namespace GalriVia
{
    /// <summary>
    /// Reads the records of a legacy circuit file (LegacyCircuitReader.ReadHeader): text lines and raw blocks.
    /// </summary>
    public class LegacyRecordReader
    {
        /// <summary>
        /// With line set, reads one text line into s (at most max - 1 bytes, CR/LF dropped, then a
        /// NUL) and returns the number of bytes taken from the stream; 0 at the end of the stream.
        /// Otherwise reads max raw bytes into s and returns how many were read (nothing when s is
        /// null).
        /// </summary>
        public int BReadFile(byte[] s, int max, BinaryReader reader, bool line)
        {
            Stream stream = reader.BaseStream;
            if (!line)
            {
                if (s == null || max <= 0)
                    return 0;
                int total = 0;
                while (total < max)
                {
                    int n = stream.Read(s, total, max - total);
                    if (n <= 0) break;
                    total += n;
                }
                return total;
            }
            int taken = 0, stored = 0;
            int c;
            while ((c = stream.ReadByte()) >= 0)
            {
                taken++;
                if (c == '\n') break;
                if (c == '\r')
                {
                    // CR LF counts as one line end.
                    int next = stream.ReadByte();
                    if (next >= 0)
                    {
                        if (next == '\n') taken++;
                        else stream.Seek(-1, SeekOrigin.Current);
                    }
                    break;
                }
                if (s != null && stored < max - 1)
                    s[stored++] = (byte)c;
            }
            if (s != null && s.Length > stored)
                s[stored] = 0;
            return taken;
        }
    }

    /// <summary>
    /// The plain text file reader that the legacy symbol readers (LegacyCircuitReader.ReadLegacySymbolFile, AQ_CompositeParts)
    /// open one file at a time: Open, then ReadLine while HasMoreLines, then Close.
    /// </summary>
    public static class In
    {
        static StreamReader reader;

        public static void Open(string path)
        {
            Close();
            // The callers join paths with '\\'.
            string p = path.Replace('\\', Path.DirectorySeparatorChar);
            reader = new StreamReader(p, Encoding.Default);
        }

        /// <summary>True while the open file has lines left.</summary>
        public static bool HasMoreLines { get { return reader != null && !reader.EndOfStream; } }

        public static string ReadLine()
        {
            return reader == null ? null : reader.ReadLine();
        }

        public static void Close()
        {
            if (reader != null)
            {
                reader.Close();
                reader = null;
            }
        }
    }
}
