using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace ICSharpCode.SharpZipLib.BZip2
{
	/// <summary>
	/// Provides simple <see cref="BZip2Stream"/> utilities.
	/// </summary>
	public static class BZip2
	{
		/// <summary>
		/// Decompress the <paramref name="inStream">input</paramref> writing
		/// uncompressed data to the <paramref name="outStream">output stream</paramref>.
		/// </summary>
		/// <param name="inStream">The readable stream containing data to decompress.</param>
		/// <param name="outStream">The output stream to receive the decompressed data.</param>
		/// <param name="isStreamOwner">Both streams are closed on completion if true.</param>
		public static void Decompress(Stream inStream, Stream outStream, bool isStreamOwner)
		{
			// Both streams are required; a null one is rejected before any stream is opened or
			// closed.
			if (inStream == null || outStream == null)
			{
				throw new Exception ("Null Stream");
			}

			try
			{
#pragma warning disable CA2000 // Dispose objects before losing scope
				using (var bzipInput = new BZip2InputStream(inStream))
#pragma warning restore CA2000 // Dispose objects before losing scope
				{
					// With ownership, disposing the BZip2 stream also closes inStream.
					bzipInput.IsStreamOwner = isStreamOwner;
					// Copies in 4096-byte chunks until the BZip2 input is exhausted.
					ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(bzipInput, outStream, new byte[4096]);
				}
			}
			finally
			{
				// Runs even when decompression fails, so an owned output stream is always closed.
				if (isStreamOwner)
				{
					// inStream is closed by the BZip2InputStream if stream owner
					outStream.Close();
				}
			}
		}

		/// <summary>
		/// Compress the <paramref name="inStream">input stream</paramref> sending
		/// result data to <paramref name="outStream"/>.
		/// </summary>
		/// <param name="inStream">The readable stream to compress.</param>
		/// <param name="outStream">The output stream to receive the compressed data.</param>
		/// <param name="isStreamOwner">Both streams are closed on completion if true.</param>
		/// <param name="level">Block size acts as compression level (1 to 9) with 1 giving
		/// the lowest compression and 9 the highest.</param>
		public static void Compress(Stream inStream, Stream outStream, bool isStreamOwner, int level)
		{
			if (inStream == null || outStream == null)
			{
				throw new Exception ("Null Stream");
			}

			try
			{
#pragma warning disable CA2000 // Dispose objects before losing scope
				// The level sets the block size, from 1 to 9, as described above.
				using (var bzipOutput = new BZip2OutputStream(outStream, level))
#pragma warning restore CA2000 // Dispose objects before losing scope
				{
					// With ownership, disposing the BZip2 stream also closes outStream; disposing
					// it also writes out the remaining compressed data.
					bzipOutput.IsStreamOwner = isStreamOwner;
					ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(inStream, bzipOutput, new byte[4096]);
				}
			}
			finally
			{
				// Runs even on failure, so an owned input stream is always closed.
				if (isStreamOwner)
				{
					// outStream is closed by the BZip2OutputStream if stream owner
					inStream.Close();
				}
			}
		}
	}
}
