/*
 * Tests the Hash facade for every HashAlgoMethod member. Each text digest of "abc" is compared
 * with a fixed table. Digests of a byte array are checked against the same data read from one file
 * and from several files. Missing files, multi-algorithm concatenation and the Base64 and Base32
 * output formats are checked too. Each test instance creates a private temporary folder for the
 * files it writes and deletes it when the instance is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using RalvoVan.HashManaged;
using Xunit;
using static RalvoVan.HashManaged.Hash;

namespace RalvoVan.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test and disposes it afterwards, so every test gets
    /// its own empty folder.
    /// </summary>
    public class HashTests : IDisposable
    {
        /// <summary>
        /// Digests of the ASCII text "abc", from independent tools; the HMACs with the key "key".
        /// </summary>
        private static readonly Dictionary<HashAlgoMethod, string> Abc = new Dictionary<HashAlgoMethod, string>
        {
            { HashAlgoMethod.SHA1, "A9993E364706816ABA3E25717850C26C9CD0D89D" },
            { HashAlgoMethod.SHA256, "BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD" },
            { HashAlgoMethod.SHA384, "CB00753F45A35E8BB5A03D699AC65007272C32AB0EDED1631A8B605A43FF5BED8086072BA1E7CC2358BAECA134C825A7" },
            { HashAlgoMethod.SHA512, "DDAF35A193617ABACC417349AE20413112E6FA4E89A97EA20A9EEEE64B55D39A2192992A274FC1A836BA3C23A3FEEBBD454D4423643CE80E2A9AC94FA54CA49F" },
            { HashAlgoMethod.MD5, "900150983CD24FB0D6963F7D28E17F72" },
            { HashAlgoMethod.MD2, "DA853B0D3F88D99B30283A69E6DED6BB" },
            { HashAlgoMethod.MD4, "A448017AAF21D8525FC10AE87AA6729D" },
            { HashAlgoMethod.SHA224, "23097D223405D8228642A477BDA255B32AADBCE4BDA0B3F7E36C9DA7" },
            { HashAlgoMethod.RIPEMD128, "C14A12199C66E4BA84636B0F69144C77" },
            { HashAlgoMethod.RIPEMD160, "8EB208F7E05D987A9B044A8E98C6B087F15A0BFC" },
            { HashAlgoMethod.RIPEMD256, "AFBD6E228B9D8CBBCEF5CA2D03E6DBA10AC0BC7DCBE4680E1E42D2E975459B65" },
            { HashAlgoMethod.RIPEMD320, "DE4C01B3054F8930A79D09AE738E92301E5A17085BEFFDC1B8D116713E74F82FA942D64CDBC4682D" },
            { HashAlgoMethod.TIGER, "2AAB1484E8C158F2BFB8C5FF41B57A525129131C957B5F93" },
            { HashAlgoMethod.ADLER32, "024D0127" },
            { HashAlgoMethod.GOST, "F3134348C44FB1B2A277729E2285EBB5CB5E0F29C975BC753B70497C06A4D51D" },
            { HashAlgoMethod.WHIRLPOOL, "4E2448A4C6F486BB16B6562C73B4020BF3043E3A731BCE721AE1B303D97E6D4C7181EEBDB6C57E277D0E34957114CBD6C797FC9D95D8B582D225292076D4EEF5" },
            { HashAlgoMethod.CKSUM, "48AA78A2" },
            { HashAlgoMethod.ELFHASH, "00006783" },
            { HashAlgoMethod.FNV0_32, "84F09160" },
            { HashAlgoMethod.FNV0_64, "014984000117D8A0" },
            { HashAlgoMethod.FNV1_32, "439C2F4B" },
            { HashAlgoMethod.FNV1_64, "D8DCCA186BAFADCB" },
            { HashAlgoMethod.FNV1A_32, "1A47E90B" },
            { HashAlgoMethod.FNV1A_64, "E71FA2190541574B" },
            { HashAlgoMethod.JHASH, "ED131F5B" },
            { HashAlgoMethod.GHASH323, "00002286" },
            { HashAlgoMethod.GHASH325, "0001A9A6" },
            { HashAlgoMethod.XUM32, "35244386" },
            { HashAlgoMethod.SumSysV, "0126" },
            { HashAlgoMethod.SumBSD, "40AC" },
            { HashAlgoMethod.Snefru2_4_128, "B6029A546373F33217BE9515800C5E15" },
            { HashAlgoMethod.Snefru2_4_256, "BDA1E7EF98134710FDC3A1BFA714993EF35B22D81B1608D09FCA2BE479DF338C" },
            { HashAlgoMethod.Snefru2_8_128, "553D0648928299A0F22A275A02C83B10" },
            { HashAlgoMethod.Snefru2_8_256, "7D033205647A2AF3DC8339F6CB25643C33EBC622D32979C4B612B02C4903031B" },
            { HashAlgoMethod.CRC8, "5F" },
            { HashAlgoMethod.CRC16_IBM, "9738" },
            { HashAlgoMethod.CRC16_CCITT, "514A" },
            { HashAlgoMethod.CRC16_ARC, "9738" },
            { HashAlgoMethod.CRC16_XMODEM, "9DD6" },
            { HashAlgoMethod.CRC16_ZMODEM, "9DD6" },
            { HashAlgoMethod.CRC24, "BA1C7B" },
            { HashAlgoMethod.CRC32, "352441C2" },
            { HashAlgoMethod.CRC32_JAMCRC, "CADBBE3D" },
            { HashAlgoMethod.CRC32_BZIP2, "648CBB73" },
            { HashAlgoMethod.CRC64_ISO, "3776C42000000000" },
            { HashAlgoMethod.CRC64_ECMA, "66501A349A0E0855" },
            { HashAlgoMethod.CRC32_ZIP, "352441C2" },
            { HashAlgoMethod.FCS16, "9E25" },
            { HashAlgoMethod.FCS32, "352441C2" },
            { HashAlgoMethod.HAVAL128, "9E40ED883FB63E985D299B40CDA2B8F2" },
            { HashAlgoMethod.HAVAL160, "B21E876C4D391E2A897661149D83576B5530A089" },
            { HashAlgoMethod.HAVAL192, "A7B14C9EF3092319B0E75E3B20B957D180BF20745629E8DE" },
            { HashAlgoMethod.HAVAL224, "5BC955220BA2346A948D2848ECA37BDD5ECA6ECCA7B594BD32923FAB" },
            { HashAlgoMethod.HAVAL256, "8699F1E3384D05B2A84B032693E2B6F46DF85A13A50D93808D6874BB8FB9E86C" },
            { HashAlgoMethod.HMACSHA1, "4FD0B215276EF12F2B3E4C8ECAC2811498B656FC" },
            { HashAlgoMethod.HMACSHA256, "9C196E32DC0175F86F4B1CB89289D6619DE6BEE699E4C378E68309ED97A1A6AB" },
            { HashAlgoMethod.HMACSHA384, "30DDB9C8F347CFFBFB44E519D814F074CF4047A55D6F563324F1C6A33920E5EDFB2A34BAC60BDC96CD33A95623D7D638" },
            { HashAlgoMethod.HMACSHA512, "3926A207C8C42B0C41792CBD3E1A1AAAF5F7A25704F62DFC939C4987DD7CE060009C5BB1C2447355B3216F10B537E9AFA7B64A4E5391B0D631172D07939E087A" },
            { HashAlgoMethod.HMACMD5, "D2FE98063F876B03193AFB49B4979591" },
            { HashAlgoMethod.HMACRIPEMD160, "67FDCE738EBFC7372BCD38F03C023B5746724D18" }
        };

        /// <summary>
        /// A new GUID under the temp path keeps this folder from colliding with other test
        /// instances or earlier runs.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public HashTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The recursive delete removes every file that WriteFile put in the folder.
            Directory.Delete(_folder, true);
        }

        public static IEnumerable<object[]> Methods()
        {
            // Every enum member becomes one test case, so Abc needs an entry for each member or
            // the text test fails with a missing key.
            return Enum.GetValues(typeof(HashAlgoMethod)).Cast<object>().Select(method => new[] { method });
        }

        private static byte[] KeyFor(HashAlgoMethod method)
        {
            // Only members whose names start with HMAC get the key "key"; all others pass null,
            // which the plain algorithms receive as no key.
            return method.ToString().StartsWith("HMAC") ? Encoding.ASCII.GetBytes("key") : null;
        }

        private static byte[] MadeUpBytes(int count)
        {
            // Gives a fixed, repeatable byte pattern; the cast keeps the low 8 bits. For example,
            // i = 300 gives 2100 + 1 = 2101, stored as 53.
            return Enumerable.Range(0, count).Select(i => (byte)(i * 7 + i / 251)).ToArray();
        }

        private string WriteFile(string name, byte[] content)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllBytes(path, content);
            return path;
        }

        [Theory]
        [MemberData(nameof(Methods))]
        public void TextDigestMatchesReference(HashAlgoMethod method)
        {
            // Hex output is compared as written, so the expected strings must be uppercase with no
            // separators.
            Assert.Equal(Abc[method], new Hash(method).ComputeHashText("abc", OutputFormat.Hex, Encoding.ASCII, KeyFor(method)));
        }

        [Theory]
        [MemberData(nameof(Methods))]
        public void FileDigestEqualsByteDigest(HashAlgoMethod method)
        {
            // 20000 bytes is far more than one block of any algorithm here, so the result also
            // depends on how the file path feeds data to the algorithm in pieces.
            var data = MadeUpBytes(20000);
            var hash = new Hash(method);
            Assert.Equal(hash.ComputeHashByte(data, OutputFormat.Hex, null, KeyFor(method)),
                hash.ComputeHashFile(WriteFile("data", data), OutputFormat.Hex, KeyFor(method)));
        }

        [Theory]
        [MemberData(nameof(Methods))]
        public void FilesHashAsOneStream(HashAlgoMethod method)
        {
            var data = MadeUpBytes(20000);
            // The data is split at 10000 bytes, and an empty file is added at the end. The files
            // must hash as one concatenated stream, and an empty file must add nothing.
            var files = new[]
            {
                WriteFile("first", data.Take(10000).ToArray()),
                WriteFile("second", data.Skip(10000).ToArray()),
                WriteFile("empty", new byte[0])
            };
            var hash = new Hash(method);
            Assert.Equal(hash.ComputeHashByte(data, OutputFormat.Hex, null, KeyFor(method)),
                hash.ComputeHashFiles(files, OutputFormat.Hex, KeyFor(method)));
        }

        [Fact]
        public void MissingFilesThrow()
        {
            var hash = new Hash(HashAlgoMethod.MD5);
            string missing = Path.Combine(_folder, "missing");
            // A single missing file throws FileNotFoundException, not a digest or an error string.
            Assert.Throws<FileNotFoundException>(() => hash.ComputeHashFile(missing, OutputFormat.Hex, null));
            // The exception still surfaces when an existing file comes first in the list.
            Assert.Throws<FileNotFoundException>(() =>
                hash.ComputeHashFiles(new[] { WriteFile("present", new byte[1]), missing }, OutputFormat.Hex, null));
        }

        [Fact]
        public void MultiHashConcatenatesDigestsInOrder()
        {
            // The instance is created with SHA1, but the explicit MD5 and CRC32 arguments decide
            // the result: their hex digests joined in argument order.
            var hash = new Hash(HashAlgoMethod.SHA1);
            Assert.Equal(Abc[HashAlgoMethod.MD5] + Abc[HashAlgoMethod.CRC32],
                hash.ComputeMultiHashText("abc", OutputFormat.Hex, Encoding.ASCII, null, HashAlgoMethod.MD5, HashAlgoMethod.CRC32));

            // The files "a" and "bc" must give the digests of "abc", so the multi-hash of files
            // also treats the list as one stream.
            var files = new[] { WriteFile("a", Encoding.ASCII.GetBytes("a")), WriteFile("bc", Encoding.ASCII.GetBytes("bc")) };
            Assert.Equal(Abc[HashAlgoMethod.MD5] + Abc[HashAlgoMethod.CRC32],
                hash.ComputeMultiHashFiles(files, OutputFormat.Hex, null, HashAlgoMethod.MD5, HashAlgoMethod.CRC32));
        }

        [Fact]
        public void FormatsRenderTheDigest()
        {
            var hash = new Hash(HashAlgoMethod.MD5);
            // Converts each pair of hex digits in the MD5 reference back to a byte, giving the raw
            // 16-byte digest to compare with the decoded Base64.
            var digest = Enumerable.Range(0, 16).Select(i => Convert.ToByte(Abc[HashAlgoMethod.MD5].Substring(2 * i, 2), 16));
            Assert.Equal(digest, Convert.FromBase64String(hash.ComputeHashText("abc", OutputFormat.Base64, Encoding.ASCII, null)));
            // The Base32 output of the 16-byte digest is 26 characters padded to 32 with six '='.
            Assert.Equal("SAAVBGB42JH3BVUWH56SRYL7OI======", hash.ComputeHashText("abc", OutputFormat.Base32, Encoding.ASCII, null));
        }

        [Theory]
        [InlineData(HashAlgoMethod.CKSUM, "FFFFFFFF")]
        [InlineData(HashAlgoMethod.Snefru2_8_256, "8617F366566A011837F4FB4BA5BEDEA2B892F3ED8B894023D16AE344B2BE5881")]
        public void EmptyInputMatchesReference(HashAlgoMethod method, string expected)
        {
            // With no input, Snefru's padding is a single length block that is all zeros, so only
            // the compression of that block decides the result.
            Assert.Equal(expected, new Hash(method).ComputeHashByte(new byte[0], OutputFormat.Hex, null, null));
        }
    }
}
