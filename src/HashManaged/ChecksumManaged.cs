using System.Security.Cryptography;
using RalvoVan.Utilities;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Base of the checksums and small hashes that fold each byte into one running value. The
    /// digest is the final value's low HashSize bits, most significant byte first.
    /// </summary>
    public abstract class ChecksumManaged : HashAlgorithm
    {
        private readonly ulong _initialValue;
        private ulong _value;

        protected ChecksumManaged(int hashSize, ulong initialValue)
        {
            HashSizeValue = hashSize;
            _initialValue = initialValue;
            Initialize();
        }

        /// <summary>
        /// Returns the running value after one more byte.
        /// </summary>
        protected abstract ulong Update(ulong value, byte input);

        /// <summary>
        /// Returns the digest's value for the running value; by default the running value itself.
        /// </summary>
        protected virtual ulong Finish(ulong value)
        {
            return value;
        }

        public override void Initialize()
        {
            _value = _initialValue;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (int i = ibStart; i < ibStart + cbSize; i++)
            {
                _value = Update(_value, array[i]);
            }
        }

        protected override byte[] HashFinal()
        {
            return Converter.ValueToBytes(Finish(_value), HashSizeValue / 8);
        }
    }
}
