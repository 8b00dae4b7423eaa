using System.Security.Cryptography;
using RalvoVan.Utilities;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Ilya O. Levin's XUM32: the CRC32 and the ELF hash of the same bytes, combined as
    /// (crc ^ (elf mod 997)) + byte count, modulo 2^32. The published description ends before its
    /// final step; this combination is the library's reading of it.
    /// </summary>
    public class XUM32Managed : HashAlgorithm
    {
        private readonly CRCManaged _crc = new CRCManaged(CRCParameters.GetParameters(CRCType.CRC32));
        private readonly ELFHASHManaged _elf = new ELFHASHManaged();
        private uint _count;

        public XUM32Managed()
        {
            HashSizeValue = 32;
        }

        public override void Initialize()
        {
            _crc.Initialize();
            _elf.Initialize();
            _count = 0;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            _crc.TransformBlock(array, ibStart, cbSize, null, 0);
            _elf.TransformBlock(array, ibStart, cbSize, null, 0);
            _count += (uint)cbSize;
        }

        protected override byte[] HashFinal()
        {
            return Converter.ValueToBytes((FinalValue(_crc) ^ (FinalValue(_elf) % 997)) + _count, 4);
        }

        private static uint FinalValue(HashAlgorithm hasher)
        {
            hasher.TransformFinalBlock(new byte[0], 0, 0);
            var words = new uint[1];
            Converter.BytesToWords(hasher.Hash, 0, words, 1, EndianType.BigEndian);
            return words[0];
        }
    }
}
