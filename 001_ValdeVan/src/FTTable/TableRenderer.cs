/*
 * Takes a table's XML in a memory stream and returns a reworked stream, or null on failure. It
 * works either by writing and reading fixed files on disk, or by loading the XML into a Table,
 * applying its relative size and offsets, and saving it again. LineDefinition holds a line's kind,
 * level, colour and list of positions. PinConnection holds a connection's kind, up to three pins,
 * a link and a label. Both expose the same fields under more than one property name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using FTDC;
using FTExtendedTable;

namespace FTTable {
    public class TableRenderer
    {
        /// <summary>
        /// Modifies the contents of the XML stream in InputTable to represent the arrangement of connectors, attaches them and returns the XML stream
        /// with the connectors attached 
        /// </summary>
        /// <param name="InputTable">Memory stream which contains the XML representation of the table</param>
        /// <param name="CreateFiles">exchange the table through files instead of converting it in memory</param>
        /// <returns>the modified XML stream, or null on failure</returns>
        public MemoryStream _f6754_(MemoryStream InputTable, bool CreateFiles) {
            // Forwards unchanged to Render, so both names give the same result.
            return Render(InputTable, CreateFiles);
        }

        /// <summary>
        /// Picks one of two paths based on CreateFiles. Neither path passes an exception to the
        /// caller; both return null instead.
        /// </summary>
        public MemoryStream Render(MemoryStream InputTable, bool CreateFiles) {

            MemoryStream OutputTable = null;

            if (CreateFiles) {
                try {
                    // The .circ file is only deleted and read here, never written. Deleting it
                    // first means that if no new file exists when it is opened, the open throws
                    // and the method returns null rather than an earlier result.
                    File.Delete(@"D:\tmp\table-output.circ");
                    // create output XML Stream
                    using (FileStream srcFile = new FileStream(@"D:\tmp\table-output.xml", FileMode.Create)) {

                        // GetBuffer returns the whole underlying array, which can be longer than
                        // the data, so only Length bytes are written.
                        srcFile.Write(InputTable.GetBuffer(), 0, (int) InputTable.Length);
                    }
                    // Waits 100 ms between writing the XML and opening the .circ result.
                    Thread.Sleep(100);
                    using (FileStream srcFile = new FileStream(@"D:\tmp\table-output.circ", FileMode.Open, FileAccess.Read, FileShare.Read, 100000)) {
                        if (null != srcFile) {
                            if (srcFile.CanRead) {
                                byte[] buf = new byte[srcFile.Length];
                                // A single Read may return fewer bytes than requested; a short
                                // read falls through and gives null.
                                if (srcFile.Read(buf, 0, buf.Length) == buf.Length) {
                                    OutputTable = new MemoryStream(buf);
                                    return OutputTable;
                                }
                            }
                        }
                    }
                } catch { }
                return null;
            } else {
                try {
                    bool mustfix = false;
                    Table tbl = Table.Load(InputTable);
                    if (null == tbl) {
                        return null;
                    }
                    // A relative width or height of exactly 1 means no scaling, so only other
                    // values resize the table.
                    if (tbl.RelativeWidth != 1) {
                        tbl.setTableWidthRel(tbl.RelativeWidth, false);
                        mustfix = true;
                    }
                    if (tbl.RelativeHeight != 1) {
                        tbl.setTableHeightRel(tbl.RelativeHeight, false);
                        mustfix = true;
                    }
                    // Offsets within 0.000001 of zero count as zero, so 0.0000005 causes no shift
                    // while 0.00001 does.
                    if (Math.Abs(tbl.HorizontalOffset) > 0.000001) {
                        tbl.ShiftHorizontal(tbl.HorizontalOffset);
                        mustfix = true;
                    }
                    if (Math.Abs(tbl.VerticalOffset) > 0.000001) {
                        tbl.ShiftVertical(tbl.VerticalOffset);
                        mustfix = true;
                    }
                    // fixTable runs only when at least one resize or shift was applied, so an
                    // unchanged table is saved as loaded.
                    if (mustfix) {
                        tbl.fixTable(true);
                    }

                    // The 100000 is only an initial capacity; the stream grows if the saved XML is
                    // larger.
                    OutputTable = new MemoryStream(100000);

                    if (null != OutputTable) {
                        // A failed save gives null, not a partly written stream.
                        if (tbl.Save(OutputTable, false) != 0)
                            return null;
                        // Rewinds so the caller reads the saved XML from its start rather than
                        // from the end of the write.
                        OutputTable.Position = 0;
                    }
                } catch { OutputTable = null; }
                return OutputTable;
            }
        }
    }

    /// <summary>
    /// Immutable description of a line, with its kind chosen by which constructor is used.
    /// </summary>
    public class LineDefinition
    {
        private Type _type;
        private int _level;
        private List<int> _positions;
        private Color _color;

        /// <summary>
        /// Gives a Cable line with level 0. The positions list is stored by reference, so later
        /// changes by the caller show through Positions.
        /// </summary>
        public LineDefinition(Color color, List<int> positions) {

            _type = Type.Cable;
            _level = 0;
            _color = color;
            _positions = positions;
        }

        /// <summary>
        /// Gives a Level line at the given level.
        /// </summary>
        public LineDefinition(int level, Color color, List<int> positions) {

            _type = Type.Level;
            _level = level;
            _color = color;
            _positions = positions;
        }

        public Type LineType {
            get {
                return _type;
            }
        }

        public int Level {
            get {
                return _level;
            }
        }

        public Color LineColor {
            get {
                return _color;
            }
        }

        public List<int> Positions {
            get {
                return _positions;
            }
        }

        /// <summary>
        /// Terminal and _f5fc8_ have the same value as Level, so a line built with the level
        /// constructor compares equal to all three.
        /// </summary>
        public enum Type {
            Level,
            Cable,
            Terminal = Level,
            _f5fc8_ = Level
        }

        // The names the table (Table.cs, links section) and the link cells use.
        public Type LinkType => _type;
        public Type _f5fa1_ => _type;
        public Color Color => _color;
        public List<int> LinkPath => _positions;
        public List<int> _f675b_ => _positions;
    }

    /// <summary>
    /// Mutable record of one pin connection; every field can be replaced through its setter.
    /// </summary>
    public class PinConnection
    {
        private Type _type;
        private String _pin1;
        private String _pin2;
        private String _pin3;
        private String _link;
        private String _label;

        public PinConnection(Type type, String pin1, String pin2, String pin3, String link, String label) {
            _type = type;
            _pin1 = pin1;
            _pin2 = pin2;
            _pin3 = pin3;
            _link = link;
            _label = label;
        }
        public Type ConnectionType {
            get {
                return _type;
            }
            set {
                _type = value;
            }
        }
        public String Pin1 {
            get {
                return _pin1;
            }
            set {
                _pin1 = value;
            }
        }
        public String Pin2 {
            get {
                return _pin2;
            }
            set {
                _pin2 = value;
            }
        }
        public String Pin3 {
            get {
                return _pin3;
            }
            set {
                _pin3 = value;
            }
        }
        public String Link {
            get {
                return _link;
            }
            set {
                _link = value;
            }
        }
        public String Label {
            get {
                return _label;
            }
            set {
                _label = value;
            }
        }
        /// <summary>
        /// Only three distinct values exist. Connection and Contact equal Make, and Jumper and
        /// Changeover equal ChangeOver.
        /// </summary>
        public enum Type {
            Make,
            Break,
            ChangeOver,
            Connection = Make,
            Jumper = ChangeOver,
            Contact = Make,
            Changeover = ChangeOver
        }

        // The names the table (Table.cs, contacts section) and the contact cells use.
        public Type _f6760_ => _type;
        public String _f6761_ => _pin1;
        public String _f6762_ => _pin2;
        public String _f6763_ => _pin3;
        public String _f6764_ => _label;
        /// <summary>
        /// These read the same fields as Pin1 and Pin2.
        /// </summary>
        public String FirstPin => _pin1;
        public String SecondPin => _pin2;

    }
}
