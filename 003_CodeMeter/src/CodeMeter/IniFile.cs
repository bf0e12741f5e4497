/*
 * Wraps the Windows profile functions in kernel32 so that an INI file, given as a directory and a
 * file name, can be read, listed, written and rewritten. Each call rebuilds the full path through
 * FilePath and passes it to the native function, so the file holds the only state between calls.
 * Readers that can return long results start with a 512-character buffer and double it until the
 * result fits. Writes go straight to the file through WritePrivateProfileString or
 * WritePrivateProfileSection, and Save rewrites the whole file from values read back through these
 * same calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace CodeMeter {
    internal class IniFile : IIniStore {
        private const int BufferSize = 512;

        private const string Kernel32 = "Kernel32.dll";

        private const CharSet CharSetAnsi = CharSet.Ansi;

        private const CallingConvention CdeclConvention = CallingConvention.Cdecl;

        private const CallingConvention StdCallConvention = CallingConvention.StdCall;

        [DllImport(Kernel32, EntryPoint = "GetPrivateProfileStringA", CharSet = CharSetAnsi, CallingConvention = StdCallConvention)]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedString, int size, string fileName);

        /// <summary>
        /// Uses a char array instead of a StringBuilder because list results are null-separated,
        /// and a StringBuilder result would end at the first null.
        /// </summary>
        [DllImport(Kernel32, EntryPoint = "GetPrivateProfileStringA", CharSet = CharSetAnsi, CallingConvention = StdCallConvention)]
        private static extern int GetPrivateProfileString(
               string section,
               string key,
               string defaultValue,
               [In] [Out] char[] returnedString,
               int size,
               string fileName);

        [DllImport(Kernel32, EntryPoint = "GetPrivateProfileSectionA", CharSet = CharSetAnsi, CallingConvention = StdCallConvention)]
        private static extern uint GetPrivateProfileSection(string section, StringBuilder returnedString, int size, string fileName);

        [DllImport(Kernel32, EntryPoint = "GetPrivateProfileSectionA", CharSet = CharSetAnsi, CallingConvention = StdCallConvention)]
        private static extern int GetPrivateProfileSection(string section, byte[] returnedString, int size, string fileName);

        [DllImport(Kernel32, EntryPoint = "WritePrivateProfileSectionA", CharSet = CharSetAnsi, CallingConvention = StdCallConvention)]
        private static extern int WritePrivateProfileSection(string section, string data, string fileName);

        [DllImport(Kernel32, EntryPoint = "WritePrivateProfileStringA", CharSet = CharSetAnsi, CallingConvention = StdCallConvention)]
        private static extern int WritePrivateProfileString(string section, string key, string value, string fileName);

        private readonly string directory = string.Empty;

        private readonly string fileName = string.Empty;

        /// <summary>
        /// Both parts must be non-empty, or an ArgumentException is thrown. If the file is missing,
        /// it is created empty so later reads and writes have a target.
        /// </summary>
        public IniFile(string A_0, string A_1) {
            if (string.IsNullOrEmpty(A_0) || string.IsNullOrEmpty(A_1)) {
                throw new ArgumentException();
            }

            directory = A_0;
            this.fileName = A_1;
            if (!File.Exists(Path.Combine(A_0, A_1))) {
                using (StreamWriter a = File.CreateText(FilePath())) {
                }
            }

            Initialize();
        }

        /// <summary>
        /// When the value is cut short, the function returns size minus one. Any return of k-1 or
        /// more therefore doubles the buffer and retries, for example 512, then 1024. A missing key
        /// yields A_2.
        /// </summary>
        public string ReadValue(string A_0, string A_1, string A_2) {
            int k = BufferSize;
            StringBuilder a = new StringBuilder(k);
            while (GetPrivateProfileString(A_0, A_1, A_2, a, k, FilePath()) >= k - 1) {
                k *= 2;
                a = new StringBuilder(k);
            }

            return a.ToString();
        }

        /// <summary>
        /// A null section asks for every section name, given as null-separated names ending in a
        /// double null. A cut-short list returns size minus two, so only a count below c-2 is taken
        /// as complete. Otherwise the buffer doubles and the call repeats.
        /// </summary>
        public ICollection<string> ListSections() {
            List<string> b = new List<string>();
            int c = BufferSize;
            while (true) {
                char[] d = new char[c];
                int a = GetPrivateProfileString((string)null, (string)null, "", d, c, FilePath());
                if (a == 0) {
                    return b;
                }

                if (a < (c - 2)) {
                    string e = new string(d, 0, a);
                    string[] f = e.Split(new char[1], StringSplitOptions.RemoveEmptyEntries);
                    b.AddRange(f);
                    return b;
                }

                c *= 2;
            }
        }

        /// <summary>
        /// A null key asks for the key list. If that comes back empty, the raw section contents are
        /// checked as well. Only a nonzero count matters here, so 64 characters are enough.
        /// </summary>
        public bool SectionExists(string A_0) {
            const int k = 64;
            StringBuilder a = new StringBuilder(k);
            if (GetPrivateProfileString(A_0, null, null, a, k, FilePath()) == 0) {
                return GetPrivateProfileSection(A_0, a, k, FilePath()) != 0;
            }

            return true;
        }

        /// <summary>
        /// Works like ListSections, but the null key lists the key names of section A_0. A missing
        /// or empty section returns an empty list.
        /// </summary>
        public ICollection<string> GetKeyNames(string A_0) {
            int k = BufferSize;
            List<string> r = new List<string>();

            while (true) {
                char[] l = new char[k];
                int a = GetPrivateProfileString(A_0, null, "", l, k, FilePath());
                if (a == 0) {
                    return r;
                }

                if (a < (k - 2)) {
                    string s = new string(l, 0, a);
                    return new List<string>(s.Split(new char[1], StringSplitOptions.RemoveEmptyEntries));
                }

                k *= 2;
            }
        }

        /// <summary>
        /// A non-empty value is found on the first try. For an empty value or a missing key, the
        /// read is repeated with default "*". A missing key copies "*" and returns 1, while an
        /// existing empty key returns 0. So a result of 0 means the key exists.
        /// </summary>
        public bool KeyExists2(string A_0, string A_1) {
            string b = "";
            StringBuilder a = new StringBuilder(BufferSize);

            if (GetPrivateProfileString(A_0, A_1, b, a, BufferSize, Path.Combine(directory, this.fileName)) != 0) {
                return true;
            }

            b = "*";
            if (GetPrivateProfileString(A_0, A_1, b, a, BufferSize, FilePath()) == 0) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// WritePrivateProfileSection replaces all of the section's contents with the serialized
        /// pairs.
        /// </summary>
        public void WriteSection(string A_0, List<KeyValuePair<string, string>> A_1) {
            this.WriteSectionData(A_0, this.SerializeEntries(A_1));
        }

        public void WriteSectionData(string A_0, string A_1) {
            WritePrivateProfileSection(A_0, A_1, FilePath());
        }

        /// <summary>
        /// Builds the double-null format the section writer expects. For example,
        /// [("a","1"),("b","2")] becomes "a=1\0b=2\0\0". An empty list gives a single "\0".
        /// </summary>
        public string SerializeEntries(List<KeyValuePair<string, string>> A_0) {
            StringBuilder a = new StringBuilder();

            foreach (KeyValuePair<string, string> b in A_0) {
                a.AppendFormat("{0}={1}", b.Key, b.Value);
                a.Append('\0');
            }

            a.Append('\0');
            return a.ToString();
        }

        public void WriteValue(string A_0, string A_1, string A_2) {
            WritePrivateProfileString(A_0, A_1, A_2, FilePath());
        }

        /// <summary>
        /// The text holds only section headers and key=value lines read back through the API, with
        /// a blank line after each section.
        /// </summary>
        public StringBuilder BuildContent(List<string> A_0) {
            StringBuilder a = new StringBuilder();

            foreach (string b in this.ListSections()) {
                a.AppendLine(string.Format("[{0}]", b));
                foreach (string c in this.GetKeyNames(b)) {
                    a.AppendLine(string.Format("{0}={1}", c, this.ReadValue(b, c, string.Empty)));
                }

                a.AppendLine();
            }

            return a;
        }

        /// <summary>
        /// FileMode.Create truncates the existing file before the rebuilt text is written. Any
        /// exception, from building the text or from writing it, returns false.
        /// </summary>
        public bool Save(List<string> A_0) {
            try {
                StringBuilder a = this.BuildContent(A_0);
                using (FileStream b = new FileStream(FilePath(), FileMode.Create)) {
                    using (TextWriter c = TextWriter.Synchronized(new StreamWriter(b))) {
                        c.Write(a.ToString());
                        c.Flush();
                    }
                }
            }
            catch (Exception) {
                return false;
            }

            return true;
        }

        public ICollection<KeyValuePair<string, string>> GetEntries(string A_0) {
            List<KeyValuePair<string, string>> a = new List<KeyValuePair<string, string>>();
            if (this.SectionExists(A_0)) {
                // Trailing nulls from the buffer in ReadSection are trimmed before the split. Each
                // line is split at the first '=' only, so values may contain '='. Lines without
                // '=' are skipped.
                string[] b = this.ReadSection(A_0).Trim(new char[1]).Split(new char[1]);
                for (int c = 0; c < b.Length; c++) {
                    string[] d = b[c].Split(new char[] { '=' }, 2);
                    if (d.Length < 2) {
                        continue;
                    }

                    a.Add(new KeyValuePair<string, string>(d[0], d[1]));
                }
            }

            return a;
        }

        public bool DeleteSection(string A_0) {
            // A null key tells WritePrivateProfileString to remove the whole section. The result
            // is true when the native call reports success.
            return WritePrivateProfileString(A_0, null, null, FilePath()) != 0;
        }

        public bool KeyExists(string A_0, string A_1) {
            // Passing a null value removes key A_1 from section A_0, and the result reports
            // whether the native call succeeded.
            return WritePrivateProfileString(A_0, A_1, null, FilePath()) != 0;
        }

        protected void Initialize() {
        }

        private string FilePath() {
            return Path.Combine(directory, this.fileName);
        }

        /// <summary>
        /// Returns the section as null-separated key=value lines. Because the whole byte buffer is
        /// decoded as ASCII, trailing null characters are kept. As in ListSections, a count of b-2
        /// or more means the result was cut short, so the buffer doubles and the read repeats.
        /// </summary>
        public string ReadSection(string A_0) {
            if (!this.SectionExists(A_0)) {
                return string.Empty;
            }

            int b = BufferSize;
            while (true) {
                byte[] c = new byte[b];
                int a = GetPrivateProfileSection(A_0, c, b, FilePath());
                if (a == 0) {
                    return string.Empty;
                }

                if (a < (b - 2)) {
                    return System.Text.Encoding.ASCII.GetString(c);
                }

                b *= 2;
            }
        }
    }
}
