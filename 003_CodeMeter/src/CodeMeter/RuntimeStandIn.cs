// Stand-in for the parts of the licence runtime's .NET API that the first commit lacks and that are
// bound to this part's own internals (sessions, transport, handle table). The runtime itself is not
// on this machine: every exchange with it is refused.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CodeMeter.Managing;

namespace CodeMeter
{
    /// <summary>
    /// The text form of a control file kept in memory (the "buffer" variants of the API): sections of
    /// lines, where a line "key=value" is an entry. Configure loads the text and ReadText gives it back.
    /// </summary>
    internal class IniDocument : HexTransportBase
    {
        private readonly List<KeyValuePair<string, List<string>>> sections = new List<KeyValuePair<string, List<string>>>();

        public IniDocument()
        {
            Section = "General";
        }

        public override void Configure(string text, uint flags)
        {
            sections.Clear();
            List<string> lines = null;
            foreach (string raw in (text ?? "").Replace("\r", "").Split('\n'))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    lines = Lines(line.Substring(1, line.Length - 2), true);
                else if (line.Length > 0 && lines != null)
                    lines.Add(line);
            }
        }

        public override string ReadText()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (KeyValuePair<string, List<string>> section in sections)
            {
                sb.Append('[').Append(section.Key).Append("]\r\n");
                foreach (string line in section.Value)
                    sb.Append(line).Append("\r\n");
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        private List<string> Lines(string name, bool create)
        {
            foreach (KeyValuePair<string, List<string>> section in sections)
                if (string.Equals(section.Key, name, StringComparison.OrdinalIgnoreCase))
                    return section.Value;
            if (!create)
                return null;
            List<string> lines = new List<string>();
            sections.Add(new KeyValuePair<string, List<string>>(name, lines));
            return lines;
        }

        private int IndexOfKey(List<string> lines, string key)
        {
            for (int i = 0; lines != null && i < lines.Count; i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public override bool TryOpen() { return Lines(Section, false) != null; }
        public override void Delete(string name) { Section = string.IsNullOrEmpty(name) ? "General" : name; }
        public override void WriteLines(IEnumerable<string> lines)
        {
            List<string> target = Lines(Section, true);
            target.Clear();
            target.AddRange(lines);
        }
        public override void ReadLines(out List<string> names)
        {
            names = new List<string>();
            foreach (KeyValuePair<string, List<string>> section in sections)
                names.Add(section.Key);
        }
        public override void ListEntries(out List<string> names)
        {
            names = new List<string>();
            foreach (string line in Lines(Section, false) ?? new List<string>())
                if (line.IndexOf('=') > 0)
                    names.Add(line.Substring(0, line.IndexOf('=')).Trim());
        }
        public override void Dispatch(string key, uint value) { WriteString(key, value.ToString()); }
        public override bool IsReady() { return true; }
        /// <summary>Like IniFile2, the whole section's text whatever the separator; lines end in a line feed.</summary>
        public override string FormatChar(char delimiter) { return string.Join("\n", (Lines(Section, false) ?? new List<string>()).ToArray()); }
        public override void SetValue(string key, string value)
        {
            List<string> lines = Lines(Section, true);
            int i = IndexOfKey(lines, key);
            if (i < 0)
                lines.Add(key + "=" + value);
            else
                lines[i] = key + "=" + value;
        }
        public override bool HasKey(string key) { return IndexOfKey(Lines(Section, false), key) >= 0; }
        public override string GetStringOrDefault(string key, string defaultValue)
        {
            List<string> lines = Lines(Section, false);
            int i = IndexOfKey(lines, key);
            return i < 0 ? defaultValue : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }
        public override string GetString(string key) { return ReadString(key, ""); }
        public override uint GetUInt32(string key) { return GetUInt32(key, 0u); }
        public override uint GetUInt32(string key, uint defaultValue)
        {
            uint value;
            return uint.TryParse(ReadString(key, defaultValue.ToString()), out value) ? value : defaultValue;
        }
        public override byte[] GetBytes(string key, uint length)
        {
            string text = ReadString(key);
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = (byte)ParseHexInt(text.Substring(2 * i, 2).ToUpper());
            return bytes;
        }
    }

    public partial class CmActLicenseData
    {
        public enum Option { }
    }

    internal abstract partial class HexTransportBase
    {
        /// <summary>The file behind IniFile2 and the section the entry methods work on.</summary>
        protected IniFile Ini;
        protected string Section = "General";
        protected List<string> NewSections;
        protected SortedList SectionIndex;

        protected string ReadString(string key) { return ReadString(key, ""); }
        protected string ReadString(string key, string defaultValue) { return GetStringOrDefault(key, defaultValue); }
        protected void WriteString(string key, string value) { SetValue(key, value); }
        protected void WriteText(string key, string value) { SetValue(key, value); }
        public string GetText(string key) { return GetString(key); }
        public uint GetUInt(string key) { return GetUInt32(key); }
        public uint GetUIntOrDefault(string key, uint defaultValue) { return GetUInt32(key, defaultValue); }

        public abstract void SetValue(string key, string value);
        public abstract bool HasKey(string key);
        public abstract uint GetUInt32(string key);
        public abstract uint GetUInt32(string key, uint defaultValue);
        public abstract string GetString(string key);
        public abstract string GetStringOrDefault(string key, string defaultValue);
        public abstract byte[] GetBytes(string key, uint length);
    }

}
