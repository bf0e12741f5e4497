using System.Collections.Generic;
using System.Text;

namespace CodeMeter
{
    /// <summary>
    /// Non-cryptographic 32-bit hash; suitable for short keys, not for integrity checks.
    /// </summary>
    internal sealed class Fnv1aHasher
    {
        /// <summary>
        /// Calculates the 32-bit FNV-1a hash of the specified text.
        /// </summary>
        ///
        /// <param name="text">         Text to hash. </param>
        ///
        /// <returns>   The hash, or 0 when the text is null. </returns>
        internal static uint ComputeHash(string text)
        {
            if (text == null) { return 0u; }

            // FNV-1a offset basis; each char is XORed in first, then multiplied by the FNV prime,
            // which is what makes this the "1a" variant.
            uint hash = 2166136261u;
            for (int index = 0; index < text.Length; index++)
            {
                // The whole UTF-16 char is XORed, not single bytes, so results differ from
                // byte-wise FNV-1a for chars above 0xFF; unchecked keeps the multiply wrapping mod
                // 2^32.
                hash = unchecked((text[index] ^ hash) * 16777619u);
            }
            return hash;
        }
    }

    internal abstract partial class HexTransportBase
    {
        internal enum Mode
        {
            Primary = 1,
            Secondary = 2
        }

        protected string LastValue = "";

        public HexTransportBase() { }

        /// <summary>
        /// Set Path Name. </summary>
        ///
        /// <param name="Path"> The path to remember. </param>
        public virtual void SetPath(string Path)
        {
            LastValue = Path;
        }

        /// <summary>
        /// Configures the transport. Does nothing by default. </summary>
        ///
        /// <param name="Path"> The path. </param>
        /// <param name="flags"> The flags. </param>
        public virtual void Configure(string Path, uint flags)
        {
        }

        /// <summary>
        /// Reads the text. Returns an empty string by default. </summary>
        public virtual string ReadText()
        {
            return "";
        }

        /// <summary>
        /// Writes a byte array as uppercase hexadecimal text.
        ///
        /// Example: bytes = { 0x4D } gives "4D"
        /// </summary>
        ///
        /// <param name="sValueName">   Name of the value. </param>
        /// <param name="aBytes">   array of bytes. </param>
        public void WriteHex(string sValueName, byte[] aBytes)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // A null array throws here; an empty array writes an empty string.
            byte[] array = aBytes;
            for (int i = 0; i < array.Length; i++)
            {
                byte b = array[i];
                // High nibble first, so 0x4D gives '4' then 'D'; each byte always yields exactly
                // two digits.
                stringBuilder.Append("0123456789ABCDEF"[b >> 4]);
                stringBuilder.Append("0123456789ABCDEF"[b & 15]);
            }
            this.WriteText(sValueName, stringBuilder.ToString());
        }

        /// <summary>
        /// Parses uppercase hexadecimal text of at most 8 digits. </summary>
        ///
        /// <param name="value"> The hexadecimal text. </param>
        ///
        /// <returns>   The value; 0 for empty or too long text, -1 for an invalid digit. </returns>
        protected int ParseHexInt(string value)
        {
            // More than 8 digits would overflow 32 bits, so such text is treated like empty input
            // and yields 0.
            if (value.Length > 8)
            {
                return 0;
            }
            if (value.Length == 0)
            {
                return 0;
            }
            // All digits are checked before any are combined, so an invalid digit anywhere gives
            // -1 rather than a partial value.
            for (int index = 0; index < value.Length; index++)
            {
                if (!this.IsHexDigit(value[index]))
                {
                    return -1;
                }
            }
            int result = this.HexDigitValue(value[0]);
            for (int index = 1; index < value.Length; index++)
            {
                // Eight digits can set the sign bit, e.g. "FFFFFFFF" gives -1, the same value as
                // the invalid-digit result.
                result = (result << 4 | this.HexDigitValue(value[index]));
            }
            return result;
        }

        /// <summary>
        /// Hexcode = 'F'
        ///
        /// returns = 15
        /// </summary>
        ///
        /// <param name="hexcode">  The hexcode. </param>
        ///
        /// <returns>   The digit value, or -1. </returns>
        protected int HexDigitValue(char hexcode)
        {
            // Only uppercase digits are found; 'a' to 'f' give -1.
            return "0123456789ABCDEF".IndexOf(hexcode);
        }

        /// <summary>
        /// returns true if the character is an uppercase hexadecimal digit.
        /// </summary>
        /// <param name="hexcode"> The character to test. </param>
        protected bool IsHexDigit(char hexcode)
        {
            return this.HexDigitValue(hexcode) >= 0;
        }

        public abstract bool TryOpen();

        public abstract void WriteLines(IEnumerable<string> lines);

        public abstract void ReadLines(out List<string> lines);
        public abstract void ListEntries(out List<string> names);

        public abstract void Dispatch(string filename, uint Flags);

        public abstract bool IsReady();
        public abstract void Delete(string name);
        public abstract string FormatChar(char value);
    }
}
