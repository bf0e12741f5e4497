/*
 * Saves an XmlDocument to a file and loads one from a stream, as gzip-compressed or plain XML.
 * Load detects compression itself through IsGZipCompressed and reports what it found. Both methods
 * return false instead of throwing.
 */
using System;
using System.IO;
using System.Xml;
using System.IO.Compression;

namespace ValdeVan.Common.Extensions
{
    public static class XmlDocumentExtensions
    {
        /// <summary>
        /// Creates or overwrites fileName. A null document returns false before the file is
        /// touched.
        /// </summary>
        public static bool Save(this XmlDocument xmlDocument, string fileName, bool compressed)
        {
            try
            {
                if (xmlDocument != null)
                {
                    using (FileStream writer = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    {
                        if (compressed)
                        {
                            // Disposing the GZipStream before the FileStream flushes the gzip
                            // trailer into the file.
                            using (GZipStream compressor = new GZipStream(writer, CompressionMode.Compress))
                            {
                               xmlDocument.Save(compressor);
                            }
                        }
                        else
                        {
                            xmlDocument.Save(writer);
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// compressed reports which form was found, and it is false on every early or failing path
        /// before detection.
        /// </summary>
        public static bool Load(this XmlDocument xmlDocument, Stream stream, out bool compressed)
        {
            compressed = false;
            if (xmlDocument == null || stream == null) return false;
            try
            {
                // Rewinds a seekable stream first, because detection and parsing both start at
                // offset 0. An unseekable stream is never detected as gzip and is parsed as plain
                // XML.
                if (stream.CanSeek && stream.Position != 0)
                    stream.Seek(0, SeekOrigin.Begin);
                if (stream.IsGZipCompressed())
                {
                    compressed = true;
                    // leaveOpen true keeps the caller's stream open after the decompressor is
                    // disposed.
                    using (GZipStream decompressor = new GZipStream(stream, CompressionMode.Decompress, true))
                    {
                        xmlDocument.Load(decompressor);
                    }
                }
                else
                {
                    xmlDocument.Load(stream);
                }
                return true;
            }
            catch (Exception)
            { }
            return false;
        }
    }
}
