/*
 * Round-trips five bytes that include 0x00, 0x7F, 0x80 and 0xFF through Hex via the IEncoder
 * interface, checking the returned counts and both decoding entry points.
 */
using System.IO;
using RalvoVan.Utilities;
using Xunit;

namespace RalvoVan.Tests
{
    public class HexTests
    {
        [Fact]
        public void DecodeGivesBackWhatEncodeWrote()
        {
            var data = new byte[] { 0x00, 0x7F, 0x80, 0xAB, 0xFF };
            IEncoder encoder = new Hex();
            var encoded = new MemoryStream();
            // Encode returns the number of characters written, two per byte.
            Assert.Equal(10, encoder.Encode(data, 0, data.Length, encoded));
            Assert.Equal("007F80ABFF", System.Text.Encoding.ASCII.GetString(encoded.ToArray()));

            var decoded = new MemoryStream();
            // Decode returns the number of bytes produced, half the character count.
            Assert.Equal(5, encoder.Decode(encoded.ToArray(), 0, 10, decoded));
            Assert.Equal(data, decoded.ToArray());

            decoded = new MemoryStream();
            // Lower-case digits decode to the same bytes.
            Assert.Equal(5, encoder.DecodeString("007f80abff", decoded));
            Assert.Equal(data, decoded.ToArray());
        }
    }
}
