/*
 * Saves XmlDocuments to files, optionally GZip-compressed, and loads them from streams, detecting
 * compression from the stream's leading bytes through IsGZipCompressed. Each method reports
 * success as a bool and swallows exceptions instead of throwing. SaveWithoutBOM writes indented
 * UTF-8 without a byte order mark, while Save hands the stream straight to XmlDocument.Save.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;

namespace RenlaRix.Extensions
{
    public static class XmlDocumentExtensions
    {

        public static bool Save(this XmlDocument xmlDocument, string fileName, bool compress)
        {
            try
            { 
                if (xmlDocument != null)
                {
                    // FileMode.Create truncates an existing file; a null document never opens it.
                    using (var outStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    {
                        if (compress)
                        {
                            // The gzip stream is disposed inside the file's block, so its final
                            // compressed data is flushed before the file closes.
                            using (GZipStream gzipStream = new GZipStream(outStream, CompressionMode.Compress))
                            {
                                xmlDocument.Save(gzipStream);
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
            catch (Exception ex)
            {
            }
            return false;
        }

        public static bool Load(this XmlDocument xmlDocument, Stream stream, out bool compressedStream)
        {
            // Assigned first so the out parameter is set on every path, including the early
            // return.
            compressedStream = false;
            if (xmlDocument == null || stream == null)
            {
                return false;
            }
            try
            {
                // Rewinding makes detection and loading start at the stream's beginning rather
                // than the caller's position; non-seekable streams are read from wherever they
                // are.
                if (stream.CanSeek)
                {
                    if(stream.Position != 0)
                    {
                        stream.Seek(0, SeekOrigin.Begin);
                    }
                }
                // IsGZipCompressed returns false for non-seekable streams, so those are always
                // loaded as plain XML.
                if (stream.IsGZipCompressed())
                {
                    // Stays true even if decompression or parsing then fails and false is
                    // returned.
                    compressedStream = true;
                    // leaveOpen keeps the caller's stream open after the decompressor is disposed.
                    using (var unzipped = new GZipStream(stream, CompressionMode.Decompress, true))
                    {
                        xmlDocument.Load(unzipped);
                    }
                }
                else
                {
                    xmlDocument.Load(stream);
                }
                return true;
            }
            catch(Exception ex)
            {

            }
            return false;
            
        }

        public static bool SaveWithoutBOM(this XmlDocument xmlDocument, string filename)
        {
            // Uncompressed by default.
            return SaveWithoutBOM(xmlDocument, filename, false);
        }

        public static bool SaveWithoutBOM(this XmlDocument xmlDocument, string filename, bool compress)
        {
            if (xmlDocument == null || string.IsNullOrWhiteSpace(filename))
            {
                return false;
            }
            //https://stackoverflow.com/questions/6556393/saving-without-the-bom-through-the-xmldocument-save-method
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                // false suppresses the UTF-8 byte order mark.
                settings.Encoding = new UTF8Encoding(false);
                settings.Indent = true;
                if (!compress)
                {
                    using (XmlWriter writer = XmlTextWriter.Create(filename, settings))
                    {
                        xmlDocument.Save(writer);
                    }
                }
                else
                {
                    // Writer, gzip and file streams are nested so disposal runs innermost first,
                    // flushing the XML writer before compression is finished.
                    using (var outStream = new FileStream(filename, FileMode.Create, FileAccess.Write))
                    {
                        using (GZipStream gzipStream = new GZipStream(outStream, CompressionMode.Compress))
                        {
                            using (XmlWriter writer = XmlTextWriter.Create(gzipStream, settings))
                            {
                                xmlDocument.Save(writer);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
