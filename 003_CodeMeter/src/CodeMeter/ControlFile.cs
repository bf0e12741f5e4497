/*
 * Reads and writes a file's control header through a transport that the constructor picks from the
 * mode. SetData must supply the EntryHeader profile first, because BuildControlText, Load and
 * ParseField all read from it. Save and SaveChecked set the path. BuildControlText writes the
 * Guid, Description, Version and Encoding keys as lines, and Load reads Guid, Specification and
 * Version back through ParseField, checking each against the profile. The remaining members wrap
 * transport calls for keys, line lists, separator-split text, numbers, byte blocks and Base64
 * content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using CodeMeter.Managing.RemoteActivation;

namespace CodeMeter
{
    class ControlFile
    {
        /// <summary>
        /// These are the header keys that Load checks in the "TELDEVEL-SYSTEMS Control File"
        /// section.
        /// </summary>
        internal enum ControlField:int
        {
            /// <summary>
            /// The numeric values give the order in which Load checks the fields.
            /// </summary>
            Guid = 1, Specification = 2, Version = 3
        }
        /// <summary>
        /// Single-bit masks tested against the uint flag arguments; in this class FlagBit0,
        /// FlagBit1, FlagBit3 and FlagBit13 are read.
        /// </summary>
        public static readonly uint FlagNone = 0u;
        public static readonly uint FlagBit0 = 1u;
        public static readonly uint FlagBit1 = 2u;

        public static readonly uint FlagBit2 = 4;
        public static readonly uint FlagBit3 = 8;
        public static readonly uint FlagBit4 = 16;
        public static readonly uint FlagBit5 = 32;
        public static readonly uint FlagBit6 = 64;
        public static readonly uint FlagBit7 = 128;
        public static readonly uint FlagBit8 = 256;
        public static readonly uint FlagBit9 = 512;
        public static readonly uint FlagBit10 = 1024;
        public static readonly uint FlagBit11 = 2048;
        public static readonly uint FlagBit12 = 4096;
        public static readonly uint FlagBit13 = 8192;
        public static readonly uint FlagBit14 = 16384;
        /// <summary>
        /// Twice 16384, which is 32768.
        /// </summary>
        public static readonly uint FlagBit15 = 2 * FlagBit14;

        /// <summary>
        /// the created file profile.
        /// </summary>
        private EntryHeader profile;
        /// <summary>
        /// the name of the file treated as the file profile.
        /// </summary>
        private string fileName;
        /// <summary>
        /// true if a valid file type guid was read from the file.
        /// </summary>
        private bool guidRead;
        /// <summary>
        /// the file type guid read from the file
        /// </summary>
        private System.Guid fileTypeGuid;
        /// <summary>
        /// the specification read from the file
        /// </summary>
        private string specification;
        /// <summary>
        /// Set by SetKeepOpen and BeginEdit, which both return the value it held before.
        /// </summary>
        private bool keepOpen;
        /// <summary>
        /// the base class that implements the actual control file access
        /// </summary>
        private readonly HexTransportBase transport;
        /// <summary>
        /// Primary mode uses IniFile2 and Secondary mode uses IniDocument; every other method
        /// reaches the file through the transport chosen here.
        /// </summary>
        public ControlFile(HexTransportBase.Mode A_0)
        {
            this.keepOpen = false;
            this.profile = null;
            if (A_0 == HexTransportBase.Mode.Primary)
            {
                this.transport = new IniFile2();
                return;
            }
            if (A_0 != HexTransportBase.Mode.Secondary)
            {
                return;
            }
            this.transport = new IniDocument();
            return;
        }

        public string GetContent()
        {
            return this.transport.ReadText();
        }

        public void SetData(EntryHeader A_0)
        {
            this.profile = A_0;
        }

        /// <summary>
        /// An empty path keeps the file name from an earlier SetFilePath. An existing file is
        /// deleted before the transport is pointed at the path, so the control header is written to
        /// a fresh file.
        /// </summary>
        public void Save(string A_0, uint A_1)
        {
            if (A_0.Length > 0)
            {
                this.SetFilePath(A_0);
            }
            FileInfo fi = new FileInfo(this.fileName);
            if (fi.Exists)
            {
                fi.Delete();
            }
            this.transport.SetPath(this.fileName);
            this.BuildControlText();
        }

        /// <summary>
        /// The transport path changes only when a non-empty path is passed here.
        /// </summary>
        public void SaveChecked(string A_0, uint A_1, bool A_2)
        {
            if (A_0.Length > 0)
            {
                this.SetFilePath(A_0);
                this.transport.SetPath(A_0);
            }
            if (!new FileInfo(this.fileName).Exists)
            {
                // FlagBit13 requires the file to exist already; otherwise, with A_2 set, a missing
                // file first gets a new header so that the Load below has something to check.
                if ((A_1 & FlagBit13) != 0u)
                {
                    throw new FileNotFoundException("", this.fileName);
                }
                if (A_2)
                {
                    this.BuildControlText();
                }
            }
            if (A_2)
            {
                try
                {
                    this.Load();
                }
                catch (Exception ex)
                {
                    // Source is replaced by the file name before rethrowing, so the caller can
                    // tell which file failed the check.
                    ex.Source = this.fileName;
                    throw ex;
                }
            }
        }

        public void WriteEntry(string A_0, uint A_1)
        {
            // Only an exact FlagBit0 takes this path, so FlagBit0 combined with any other bit goes
            // to the branch below.
            if (ControlFile.FlagBit0 == A_1)
            {
                this.transport.Configure(A_0, ControlFile.FlagBit0);
                return;
            }
            // Without FlagBit3 the value is cleared, and an empty value then causes the header to
            // be rewritten. For example, A_1 = 10 (FlagBit1 | FlagBit3) with "x" calls
            // Configure("x", FlagBit1) and writes no header.
            if ((ControlFile.FlagBit3 & A_1) == 0u)
            {
                A_0 = "";
            }
            this.transport.Configure(A_0, ControlFile.FlagBit1);
            if (A_0 == "")
            {
                this.BuildControlText();
            }
        }

        public void CheckReady()
        {
            this.transport.IsReady();
        }

        public void SetFilePath(string A_0)
        {
            this.fileName = A_0;
        }

        /// <summary>
        /// virtual method to write the profile information while creating a new file profile
        /// </summary>
        protected virtual void BuildControlText()
        {
            // The section is removed first so that keys left from an earlier header don't remain
            // beside the new ones.
            this.DeleteEntry("TELDEVEL-SYSTEMS Control File");
            List<string> list = new List<string>();
            // Format "B" gives the braced form, upper-cased here, such as {0A1B...}.
            string item = "Guid=" + this.profile.FileGuid.ToString("B").ToUpper();
            list.Add(item);
            if (this.profile.EncodedName != null)
            {
                item = "Description=" + EncodingHelper.GetString(this.profile.EncodedName, 0, this.profile.EncodedName.Length, EncodingHelper.EncodingKind.Default);
                list.Add(item);
            }
            // A zero major version means no Version key is written.
            if (this.profile.Header.Major != 0)
            {
                // The minor part is padded to two digits, so Major 2 and Minor 5 give "2.05";
                // ParseField reads "05" back as 5.
                item = "Version=" + this.profile.Header.Major.ToString() + "." + this.profile.Header.Minor.ToString("00");
                list.Add(item);
            }
            list.Add("Encoding=UTF-8");
            this.WriteLines(list);
        }

        /// <summary>
        /// this method is called to read and check the profile information of an existing file.
        /// </summary>
        protected virtual void Load()
        {
            // Both are reset so that values from an earlier Load don't carry over.
            this.guidRead = false;
            this.specification = "";
            string section = "TELDEVEL-SYSTEMS Control File";
            this.DeleteEntry(section);
            // CanRead returns what the transport's TryOpen returns; a false result becomes a
            // localized error that names the section.
            if (!this.CanRead())
            {
                ResourceManager resourceManager = ActivationClient.GetResourceManager();
                WbsErrorCodes errorCode = WbsErrorCodes._ProfileNoPath;
                throw new Exception(string.Format(resourceManager.GetString(errorCode.ToString(), Localization.UiCulture()), section));
            }
            this.BeginEdit();
            // Fields are checked in this order, and the first mismatch throws and stops the rest.
            this.ParseField(ControlFile.ControlField.Guid, "Guid");
            this.ParseField(ControlFile.ControlField.Specification, "Specification");
            this.ParseField(ControlFile.ControlField.Version, "Version");
            // A missing GUID is accepted only when the profile's EntryId has the ReadAccess bit.
            if (!this.guidRead && (this.profile.EntryId & EntryHeader.ReadAccess) == 0u)
            {
                ResourceManager resourceManager = ActivationClient.GetResourceManager();
                WbsErrorCodes errorCode = WbsErrorCodes._BadFile;
                throw new Exception(string.Format(resourceManager.GetString(errorCode.ToString(), Localization.UiCulture()), "(no file type GUID specified)"));
            }
        }

        public void ParseField(ControlFile.ControlField A_0, string A_1)
        {
            string a = "";
            // A missing key leaves the value empty, so an absent or blank field is skipped without
            // any check.
            this.TryGetText(A_1, ref a);
            if (a.Length == 0)
            {
                return;
            }
            switch (A_0)
            {
                case ControlFile.ControlField.Guid:
                    // Only the GUID parse is inside the try, so a string that can't be parsed and
                    // a GUID that differs from the profile's both end as the same BadFile message.
                    try
                    {
                        System.Guid a_ = new System.Guid(a);
                        this.guidRead = true;
                        this.fileTypeGuid = a_;
                    }
                    catch (Exception)
                    {
                        ResourceManager resourceManager = ActivationClient.GetResourceManager();
                        WbsErrorCodes errorCode = WbsErrorCodes._BadFile;
                        throw new Exception(string.Format(resourceManager.GetString(errorCode.ToString(), Localization.UiCulture()), "(invalid file type GUID)"));
                    }
                    if (this.profile.FileGuid != this.fileTypeGuid)
                    {
                        ResourceManager resourceManager = ActivationClient.GetResourceManager();
                        WbsErrorCodes errorCode = WbsErrorCodes._BadFile;
                        throw new Exception(string.Format(resourceManager.GetString(errorCode.ToString(), Localization.UiCulture()), "(invalid file type GUID)"));
                    }
                    break;

                case ControlFile.ControlField.Specification:
                    this.specification = a;
                    // The specification is stored in every case but compared with the profile's
                    // decoded name only when EntryId has the WriteAccess bit.
                    if ((this.profile.EntryId & EntryHeader.WriteAccess) != 0u)
                    {
                        string text = EncodingHelper.GetString(this.profile.EncodedName, 0, this.profile.EncodedName.Length, EncodingHelper.EncodingKind.Default);
                        if (a != text)
                        {
                            ResourceManager resourceManager = ActivationClient.GetResourceManager();
                            WbsErrorCodes errorCode = WbsErrorCodes._FileType;
                            throw new Exception(string.Format(resourceManager.GetString(errorCode.ToString(), Localization.UiCulture()), this.profile.EncodedName));
                        }
                    }
                    break;

                case ControlFile.ControlField.Version:
                    {
                        uint num = 0u;
                        uint num2 = 0u;
                        try
                        {
                            // For "3.07" the dot is at index 1, giving major 3 and minor 7, each
                            // capped at 65535; text without a dot is all major, with no cap.
                            int num3 = a.IndexOf('.');
                            if (num3 > 0)
                            {
                                num2 = Math.Min(Convert.ToUInt32(a.Substring(0, num3)), 65535u);
                                num = Math.Min(Convert.ToUInt32(a.Substring(num3 + 1, a.Length - num3 - 1)), 65535u);
                            }
                            else
                            {
                                num2 = Convert.ToUInt32(a);
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                        // The read version must fall in a range. It may not exceed the profile's
                        // Header Major.Minor, and it may not be below the minimum built from
                        // StateFlags as major and ExtraFlags as minor. Both sides are packed the
                        // same way, so comparing the numbers compares major first and minor
                        // second.
                        uint id = this.CombineVersion((ushort)num, (ushort)num2);
                        uint num4 = this.CombineVersion(this.profile.Header.Minor, this.profile.Header.Major);
                        if (id > num4)
                        {
                            throw new Exception("Wrong File Version: " + num2.ToString() + "." + num.ToString("00"));
                        }
                        uint num5 = this.CombineVersion((ushort)this.profile.ExtraFlags, (ushort)this.profile.StateFlags);
                        if (id < num5)
                        {
                            ResourceManager resourceManager = ActivationClient.GetResourceManager();
                            WbsErrorCodes errorCode = WbsErrorCodes._FileVersion;
                            throw new Exception(string.Format(resourceManager.GetString(errorCode.ToString(), Localization.UiCulture()), num2.ToString() + "." + num.ToString("00")));
                        }
                        break;
                    }
            }
        }

        public bool CanRead()
        {
            return this.transport.TryOpen();
        }

        public bool Exists(string A_0)
        {
            return this.transport.HasKey(A_0);
        }

        public bool BeginEdit()
        {
            return this.SetKeepOpen(true);
        }

        /// <summary>
        /// Returns the previous value, which lets a caller restore it later.
        /// </summary>
        public bool SetKeepOpen(bool A_0)
        {
            bool result = this.keepOpen;
            this.keepOpen = A_0;
            return result;
        }

        public void WriteLines(IEnumerable<string> A_0)
        {
            try
            {
                this.transport.WriteLines(A_0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ReadLines(out List<string> A_0)
        {
            try
            {
                this.transport.ReadLines(out A_0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void StoreEntry(string A_0, uint A_1)
        {
            try
            {
                this.transport.Dispatch(A_0, A_1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only A_3 bytes starting at offset A_2 are copied and written. Array.Copy throws if that
        /// range runs past the end of A_1.
        /// </summary>
        public void WriteBytes(string A_0, byte[] A_1, int A_2, uint A_3)
        {
            byte[] array = new byte[A_3];
            Array.Copy(A_1, A_2, array, 0, (int)A_3);
            this.transport.WriteHex(A_0, array);
        }

        public void DeleteEntry(string A_0)
        {
            this.transport.Delete(A_0);
        }

        public string ReadTerminated(char A_0)
        {
            try
            {
                // The separator is appended twice, so the text always ends with an empty field,
                // and SplitFields uses that to stop.
                return this.transport.FormatChar(A_0) + A_0.ToString() + A_0.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ReadNullSeparated(out List<string> A_0)
        {
            this.SplitFields(out A_0, '\0');
        }

        public void SplitFields(out List<string> A_0, char A_1)
        {
            A_0 = new List<string>();
            try
            {
                string text = this.ReadTerminated(A_1);
                int num = 0;
                int num2 = 0;
                // Scanning stops at the first position that holds the separator, that is, at an
                // empty field. For ',' with "a,b" the text is "a,b,,". The loop yields "a" and
                // "b", then finds ',' at index 4 and stops. With "a,,b" only "a" is returned, and
                // empty content returns an empty list.
                while (text[num] != A_1)
                {
                    // For '\0' the search is not checked for -1 because the appended terminators
                    // always give a match.
                    if (A_1 == '\0')
                    {
                        num2 = text.IndexOf('\0', num, text.Length - num);
                    }
                    else
                    {
                        num2 = text.IndexOf(A_1, num, text.Length - num);
                        if (num2 < 0)
                        {
                            return;
                        }
                    }
                    A_0.Add(text.Substring(num, num2 - num));
                    num = num2 + 1;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to read a string from file profile
        /// </summary>
        /// <param name="A_0">key string</param>
        /// <param name="A_1">receiving the value</param>
        /// <returns>true if successful</returns>
        public bool TryGetText(string A_0, ref string A_1)
        {
            // When the key is missing, A_1 keeps the value the caller passed in.
            if (this.transport.HasKey(A_0))
            {
                A_1 = this.transport.GetText(A_0);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method to read an arbitrary integer type from file profile.
        /// </summary>
        /// <typeparam name="T">the desired output type. supports int and all its derivatives (byte...)</typeparam>
        /// <param name="A_0"></param>
        /// <param name="A_1"></param>
        /// <returns></returns>
        internal bool TryReadValue<T>(string A_0, ref T A_1, int A_2 = 1) where T: struct
        {
            // A_1 changes only when both the lookup and the parse succeed. A_2 is a multiplier, so
            // "12" read as uint with A_2 = 1000 gives 12000.
            string text = "";
            T a = default(T);
            if (!this.TryGetText(A_0, ref text))
            {
                return false;
            }
            if (!this.TryParseValue<T>(text, out a, A_2))
            {
                return false;
            }
            A_1 = a;
            return true;
        }

        /// <summary>
        /// helper method that does the actual 
        /// calculation of string to int.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="A_0"></param>
        /// <param name="A_1"></param>
        /// <param name="A_2"></param>
        /// <returns></returns>
        private bool TryParseValue<T>(string A_0, out T A_1, int A_2 = 1) where T: struct
        {
            bool result;
            A_1 = default(T);
            try
            {
                // Only int, uint, ushort and ulong are handled; any other type returns false
                // without throwing.
                switch (Type.GetTypeCode(typeof(T)))
                {
                    case TypeCode.Int32:
                        A_1 = (T)Convert.ChangeType(int.Parse(A_0) * A_2, typeof(T));
                        result = true;
                        break;
                    case TypeCode.UInt32:
                        A_1 = (T)Convert.ChangeType(uint.Parse(A_0) * (uint)A_2, typeof(T));
                        result = true;
                        break;
                    case TypeCode.UInt16:
                        // Multiplying two ushorts gives an int, and ChangeType then converts it
                        // back to ushort.
                        A_1 = (T)Convert.ChangeType(ushort.Parse(A_0) * (ushort)A_2, typeof(T));
                        result = true;
                        break;
                    case TypeCode.UInt64:
                        A_1 = (T)Convert.ChangeType(ulong.Parse(A_0) * (ulong)A_2, typeof(T));
                        result = true;
                        break;
                    default:
                        result = false;
                        break;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        public uint GetUInt(string A_0)
        {
            return this.transport.GetUInt(A_0);
        }

        public uint GetUIntOrDefault(string A_0, uint A_1)
        {
            return this.transport.GetUIntOrDefault(A_0, A_1);
        }

        public void ReadAllEntries(out List<string> A_0)
        {
            this.transport.ListEntries(out A_0);
        }

        /// <summary>
        /// A missing key gives an empty array, not null.
        /// </summary>
        public byte[] ReadBytes(string A_0, uint A_1)
        {
            if (this.transport.HasKey(A_0))
            {
                return this.transport.GetBytes(A_0, A_1);
            }
            return new byte[0];
        }

        /// <summary>
        /// A_0 fills the low 16 bits and A_1 the high 16 bits, so (7, 3) gives 0x00030007 = 196615.
        /// Callers pass minor first and major second.
        /// </summary>
        private uint CombineVersion(ushort A_0, ushort A_1)
        {
            return A_0 | (uint)A_1 << 16;
        }

        public byte[] DecodeBase64Content()
        {
            string text = this.transport.FormatChar('\0');
            // Spaces, line breaks and line separators are removed so that text wrapped over several
            // lines decodes as one block.
            text = text.Replace(" ", "");
            text = text.Replace("\0", "");
            // Padding is removed together with the whitespace and added back below, so that
            // padding in the middle of the text is dropped.
            text = text.Replace("=", "");
            text = text.Replace("\n", "");
            // The length is rounded up to a multiple of four with '=': 134 characters become 136.
            // A remainder of one still can't be decoded, and FromBase64String throws
            // FormatException.
            int num = text.Length;
            if (num % 4 > 0)
            {
                num += 4 - text.Length % 4;
            }
            text = text.PadRight(num, '=');
            return Convert.FromBase64String(text);
        }

        public void WriteBase64(byte[] A_0)
        {
            string text = Convert.ToBase64String(A_0, 0, A_0.Length);
            // Padding is dropped here and restored by DecodeBase64Content. For example, 100 bytes
            // encode to 136 characters and become 134 after stripping, which are written as lines
            // of 64, 64 and 6.
            text = text.Replace("=", "");
            List<string> list = new List<string>();
            for (int i = 0; i < text.Length; i = i + 64)
            {
                list.Add(text.Substring(i, Math.Min(64, text.Length - i)));
            }
            this.WriteLines(list);
        }
    }
}
