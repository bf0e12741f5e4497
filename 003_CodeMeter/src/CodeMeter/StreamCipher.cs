/*
 * Exposes to COM a static signature check. It returns false when the data or signature is null or
 * shorter than 64 bytes, or the key is shorter than KeyLength, and otherwise returns
 * ProtocolVerifier's verdict.
 */
using System.Runtime.InteropServices;

namespace CodeMeter
{
    [ComVisible(true)]
    public class StreamCipher
    {
        internal const int HeaderSize = 28;
        public const int KeyLength = 32;

        /// <summary>
        /// Verifies the data against the signature with the key. True = valid.
        /// </summary>
        public static bool TryProcess(byte[] data, byte[] key, byte[] signature)
        {
            if (data == null || data.Length < 64)
            {
                return false;
            }
            if (key == null || key.Length < KeyLength)
            {
                return false;
            }
            if (signature == null || signature.Length < 64)
            {
                return false;
            }
            ProtocolVerifier verifier = new ProtocolVerifier();
            // The signature comes before the key here, unlike in TryProcess's parameters.
            return verifier.VerifyResponse(data, signature, key);
        }
    }
}
