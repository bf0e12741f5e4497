namespace GalriVia
{
    // The names under which part 004 (help books, browser, presentation editor) uses members of
    // PackedBinary that AQ_CompositeParts.cs declares under another name.
    public partial class PackedBinary
    {
        public string RootPath { get { return DirectoryName; } }
        public string FileName { get { return FilePath; } }
        public byte[] GetReader(string name) { return ReadBytes(name); }
        public byte[][] GetMultipleHTMLFiles(string[] names) { return ReadBytes(names); }
        public string[][] GetFile(string[] names) { return ReadLines(names); }
        public string[] GetFile(string name) { return ReadLines(name); }
        public static string GetString(byte[] compressed) { return Decompress(compressed); }
    }
}
