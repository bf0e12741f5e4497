/*
 * Checks whether a readable, seekable stream starts with the two GZip header bytes 0x1F 0x8B. It
 * reads those bytes from offset 0 and then restores the caller's position, so a stream can be
 * inspected before it is read normally.
 */
using System;
using System.IO;

namespace ValdeVan.Common.Extensions
{
    public static class StreamExtensions
    {
        public static bool IsGZipCompressed(this Stream stream)
        {
            try
            {
                // Null, unreadable or unseekable streams, and any exception from the stream calls,
                // all end in false rather than an error.
                if (stream != null && stream.CanRead && stream.CanSeek)
                {
                    UInt16 magic = 0x8B1F; // It will read Little Endian GZip File Header
                    byte[] head = new byte[2];

                    Int64 originalPosition = stream.Position;

                    stream.Seek(0, SeekOrigin.Begin);
                    stream.Read(head, 0, 2);
                    stream.Seek(0, SeekOrigin.Begin);

                    stream.Position = originalPosition;

                    if (BitConverter.ToUInt16(head, 0) == magic)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
