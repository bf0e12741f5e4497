using ValdeVan.Common.Extensions;
using CircLib;
using System;
using System.IO;
using System.Xml;

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
	/// <summary>
	/// Utility class to read a template file and return it ready for processing.
	/// </summary>
	internal class TemplateFileReader
	{
		/// <summary>
		/// Opens the file and returns a <see cref="XmlReader"/> in order to read the content.
		/// </summary>
		/// <param name="fileName">Template file name</param>
		/// <returns>An XML reader</returns>
		internal static XmlReader CreateXmlReaderFor(string fileName)
		{
			// CloseInput makes disposing the returned reader close the underlying stream, and with
			// it the file.
			XmlReaderSettings settings = new XmlReaderSettings { IgnoreComments = true, IgnoreProcessingInstructions = true, IgnoreWhitespace = false, CloseInput = true };
			Stream stream = null;
			try
			{
				// A missing file yields null rather than an exception, as does any failure below,
				// so callers must check for null.
				if (!File.Exists(fileName)) return null;

				stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

				// determine if the file is compressed
				// the file has to be uncompressed in memory for further processing
				stream = DecompressStreamIfNecessary(stream);

				return XmlReader.Create(stream, settings);
			}
			catch (Exception)
			{
			}
			// Reached only on failure. On success the reader owns the stream and must not be
			// closed here.
			if (stream != null)
			{
				stream.Close();
				stream.Dispose();
				stream = null;
			}
			return null;
		}

		/// <summary>
		/// In case the file is compressed it will be uncompressed in memory
		/// for later reading by <see cref="XmlReader"/>.
		/// </summary>
		/// <param name="stream">Original stream</param>
		/// <returns>Decompressed stream</returns>
		internal static Stream DecompressStreamIfNecessary(Stream stream)
		{
			Stream result = null;

			if (stream.IsGZipCompressed())
			{
				// leaveOpen is false, so closing the GZip stream also closes the file stream.
				result = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Decompress, false);
			}
			else
			{
				result = stream;
			}

			return result;
		}
	}
}
