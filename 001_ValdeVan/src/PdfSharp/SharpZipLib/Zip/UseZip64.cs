namespace PdfSharp.SharpZipLib.Zip
{
	/// <summary>
	/// The possible ways of using Zip64 for creating or updating Zip archives.
	/// </summary>
	public enum UseZip64 {
		/// <summary>
		/// Zip64 extensions are never used.
		/// </summary>
		Off,

		/// <summary>
		/// Zip64 extensions are used when necessary, e.g. when a input stream of
		/// unknown length exceeds the 4 GB limit while creating an archive entry.
		/// This mode is preferred for creating an archive.
		/// </summary>
		On,

		/// <summary>
		/// Zip64 extensions are used when the source of an archive entry is a file
		/// (String or FileInfo), or if the input stream is known to exceed the limit.
		/// Otherwise the Zip64 extensions are not used by default.
		/// </summary>
		Dynamic,
	}
}
