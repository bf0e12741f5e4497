/*
 * Checks whether a seekable stream starts with the gzip magic bytes, leaving its current position
 * where it was.
 */
using System;
using System.IO;

namespace ValdeVan.Common.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Returns false for a null, unreadable or unseekable stream, or on any exception. The
        /// first two bytes are read from offset 0 and compared as a ushort; BitConverter uses
        /// machine byte order, so on a little-endian machine the bytes 1F 8B become 0x8B1F.
        /// </summary>
        public static bool IsGZipCompressed(this System.IO.Stream stream)
        {
            try
            {
                if (stream == null) return false;
                if (!stream.CanRead) return false;
                if (!stream.CanSeek) return false;

                ushort GZIP_MAGIC = 0x8B1F;
                byte[] buffer = new byte[2];
                long position = stream.Position;
                stream.Seek(0L, System.IO.SeekOrigin.Begin);
                stream.Read(buffer, 0, 2);
                stream.Seek(0L, System.IO.SeekOrigin.Begin);
                // Restores the caller's position so detection has no visible side effect on later
                // reads.
                stream.Position = position;

                return BitConverter.ToUInt16(buffer, 0) == GZIP_MAGIC;
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
