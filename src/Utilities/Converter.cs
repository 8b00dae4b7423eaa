using System.IO;

namespace RalvoVan.Utilities
{
    /// <summary>
    /// Conversions between file names and FileInfo objects, and between bytes and words.
    /// </summary>
    internal static class Converter
    {
        /// <summary>
        /// Returns a FileInfo for each name, in the same order.
        /// </summary>
        internal static FileInfo[] String2FileInfo(string[] fileNames)
        {
            var files = new FileInfo[fileNames.Length];
            for (int i = 0; i < fileNames.Length; i++)
            {
                files[i] = new FileInfo(fileNames[i]);
            }
            return files;
        }

        /// <summary>
        /// Reads count 32-bit words from data, starting at offset, in the given byte order.
        /// </summary>
        internal static void BytesToWords(byte[] data, int offset, uint[] words, int count, EndianType endian)
        {
            for (int i = 0; i < count; i++)
            {
                uint word = 0;
                for (int j = 0; j < 4; j++)
                {
                    int shift = endian == EndianType.LittleEndian ? 8 * j : 24 - 8 * j;
                    word |= (uint)data[offset + 4 * i + j] << shift;
                }
                words[i] = word;
            }
        }

        /// <summary>
        /// Writes the first count words as bytes in the given byte order.
        /// </summary>
        internal static byte[] WordsToBytes(uint[] words, int count, EndianType endian)
        {
            var data = new byte[4 * count];
            for (int i = 0; i < data.Length; i++)
            {
                int shift = endian == EndianType.LittleEndian ? 8 * (i % 4) : 24 - 8 * (i % 4);
                data[i] = (byte)(words[i / 4] >> shift);
            }
            return data;
        }

        /// <summary>
        /// Writes the low byteCount bytes of value, most significant first.
        /// </summary>
        internal static byte[] ValueToBytes(ulong value, int byteCount)
        {
            var data = new byte[byteCount];
            for (int i = 0; i < byteCount; i++)
            {
                data[i] = (byte)(value >> (8 * (byteCount - 1 - i)));
            }
            return data;
        }
    }
}
