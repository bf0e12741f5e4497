/*
 * Saves and loads an XmlDocument with optional GZip compression. Save creates or truncates the
 * file and, when asked, writes through a GZipStream. Load rewinds a seekable stream, uses
 * IsGZipCompressed to choose between decompressing and reading directly, and reports the path it
 * took through wasCompressed. Both return false instead of throwing when an argument is null or
 * any step fails.
 */
using System;
using System.Xml;

namespace ValdeVan.Common.Extensions
{
    public static class XmlDocumentExtensions
    {
        public static bool Save(this XmlDocument xmlDocument, string fileName, bool compress)
        {
            try
            {
                if (xmlDocument != null)
                {
                    using (var outStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        if (compress)
                        {
                            // Disposing the GZipStream writes the compressed trailer. The outer
                            // using then closes the file.
                            using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(outStream, System.IO.Compression.CompressionMode.Compress))
                            {
                                xmlDocument.Save(gzip);
                            }
                        }
                        else
                        {
                            xmlDocument.Save(outStream);
                        }
                    }

                    return true;
                }
            }
            catch (Exception)
            {

            }

            return false;
        }

        public static bool Load(this XmlDocument xmlDocument, System.IO.Stream stream, out bool wasCompressed)
        {
            wasCompressed = false;

            if (xmlDocument == null || stream == null)
            {
                return false;
            }

            try
            {
                if (stream.CanSeek)
                {
                    // IsGZipCompressed restores the current position, so without this rewind
                    // XmlDocument.Load would start reading mid-stream.
                    if (stream.Position != 0)
                    {
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                    }
                }

                if (stream.IsGZipCompressed())
                {
                    wasCompressed = true;

                    // leaveOpen is true, so disposing the GZipStream leaves the caller's stream
                    // open and still owned by the caller.
                    using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Decompress, true))
                    {
                        xmlDocument.Load(gzip);
                    }
                }
                else
                {
                    xmlDocument.Load(stream);
                }

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
