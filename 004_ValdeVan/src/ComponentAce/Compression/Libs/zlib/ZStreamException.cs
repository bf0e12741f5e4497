namespace ComponentAce.Compression.Libs.zlib
{
	/// <summary>
	/// ZStreamException class is inherited from IOException and designed for run-time exception throwing 
	/// </summary>
	internal class ZStreamException : System.IO.IOException
	{
		/// <summary>
		/// Derives from IOException, so handlers for stream I/O errors also catch these.
		/// </summary>
		public ZStreamException()			  : base()			{}
		public ZStreamException(string s)	: base(s) {}
	}

}
