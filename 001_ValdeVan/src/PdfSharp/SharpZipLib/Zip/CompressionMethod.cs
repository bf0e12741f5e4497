namespace PdfSharp.SharpZipLib.Zip
{
	/// <summary>
	/// Identifies the compression method used for an archive entry.
	/// </summary>
	public enum CompressionMethod
	{
		/// <summary>
		/// Store without compression
		/// </summary>
		Stored = 0,

		/// <summary>
		/// Compress using largest window - was previously known as deflated.
		/// </summary>
		Deflated = 8,

		/// <summary>
		/// Reserved for future use by <a href="http://www.pkware.com/company/standards/appnote/">Pkware</a>
		/// </summary>
		Deflate64 = 9,

		/// <summary>
		/// BZip2 compression
		/// </summary>
		BZip2 = 11,

		/// <summary>
		/// WinZip special for AES encryption, now so known to Pkware
		/// </summary>
		WinZipAES = 99,
	}
}
