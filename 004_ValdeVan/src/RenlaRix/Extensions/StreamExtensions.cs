using System;
using System.IO;


namespace RenlaRix.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Checks if the stream is GZip compressed by it's first two bytes
        /// </summary>
        /// <returns></returns>
        public static bool IsGZipCompressed(this Stream stream)
        {
            try
            {
                // Non-seekable streams always report false because the header cannot be peeked and
                // rewound.
                if (stream == null || !stream.CanRead || !stream.CanSeek)
                {
                    return false;
                }
                //https://stackoverflow.com/questions/51004066/how-can-i-avoid-invalid-start-of-gzip-header-when-i-read-from-stream
                //GZip magic number or signature is : 0x8b1f, decimal 35615
                ushort GZipMagicNumber = 0x8b1f;
                //-- Check magic number --

                byte[] gZipMagicNumberBytes = new byte[2];
                long startPosition = stream.Position;
                stream.Seek(0, SeekOrigin.Begin);
                stream.Read(gZipMagicNumberBytes, 0, 2);
                stream.Seek(0, SeekOrigin.Begin);
                // Restoring the caller's position lets reading carry on where it was.
                stream.Position = startPosition;
                // BitConverter uses machine byte order, so on little-endian systems the bytes 1F
                // 8B read as 0x8b1f. A stream shorter than two bytes never matches.
                if (BitConverter.ToUInt16(gZipMagicNumberBytes, 0) == GZipMagicNumber)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {

            }
            return false;

        }
    }
}
