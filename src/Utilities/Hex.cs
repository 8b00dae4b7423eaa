using System;
using System.IO;
using System.Text;

namespace RalvoVan.Utilities
{
    /// <summary>
    /// Hexadecimal encoder: two digits per byte when encoding, pairs of digits of either case when
    /// decoding.
    /// </summary>
    public class Hex : IEncoder
    {
        private const string Digits = "0123456789ABCDEF";

        /// <summary>
        /// Returns the hex digits of data as ASCII bytes.
        /// </summary>
        public static byte[] Encode(byte[] data)
        {
            using (var stream = new MemoryStream())
            {
                new Hex().Encode(data, 0, data.Length, stream);
                return stream.ToArray();
            }
        }

        public int Encode(byte[] data, int off, int length, Stream outStream)
        {
            for (int i = off; i < off + length; i++)
            {
                outStream.WriteByte((byte)Digits[data[i] >> 4]);
                outStream.WriteByte((byte)Digits[data[i] & 0x0F]);
            }
            return 2 * length;
        }

        public int Decode(byte[] data, int off, int length, Stream outStream)
        {
            return DecodeString(Encoding.ASCII.GetString(data, off, length), outStream);
        }

        public int DecodeString(string data, Stream outStream)
        {
            for (int i = 0; i + 1 < data.Length; i += 2)
            {
                outStream.WriteByte(Convert.ToByte(data.Substring(i, 2), 16));
            }
            return data.Length / 2;
        }
    }
}
