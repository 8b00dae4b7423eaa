/*
 * Encodes bytes as RFC 4648 Base32 by shifting each byte into a bit buffer and emitting 5-bit
 * groups from the top of that buffer.
 */
using System.Text;

namespace RalvoVan.Utilities
{
    /// <summary>
    /// Base32 encoding of RFC 4648: alphabet A-Z2-7, padded with '=' to a multiple of 8 characters.
    /// </summary>
    public static class Base32
    {
        private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        public static string ToBase32String(byte[] data)
        {
            var text = new StringBuilder();
            int buffer = 0;
            int bits = 0;
            foreach (byte b in data)
            {
                // Only the low bits+8 bits of the buffer are ever read, so bits shifted past the
                // top of the int do not change the output.
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    bits -= 5;
                    text.Append(Alphabet[(buffer >> bits) & 31]);
                }
            }
            if (bits > 0)
            {
                // Leftover bits are zero-filled on the right. For example, one byte 0xFF gives '7'
                // from its top five bits, then '4' from 111 followed by 00, then six '='.
                text.Append(Alphabet[(buffer << (5 - bits)) & 31]);
            }
            while (text.Length % 8 != 0)
            {
                text.Append('=');
            }
            return text.ToString();
        }
    }
}
