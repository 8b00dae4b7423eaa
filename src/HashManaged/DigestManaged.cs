/*
 * Adapts a BouncyCastle IDigest to HashAlgorithm. Initialize resets the digest, HashCore passes
 * bytes straight on, and HashFinal asks the digest for its result. HashSize is the digest's own
 * size in bytes times 8.
 */
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Base of the algorithms whose digest BouncyCastle.Cryptography computes: every block goes to
    /// the wrapped IDigest.
    /// </summary>
    public abstract class DigestManaged : HashAlgorithm
    {
        private readonly IDigest _digest;

        protected DigestManaged(IDigest digest)
        {
            _digest = digest;
            HashSizeValue = 8 * digest.GetDigestSize();
        }

        public override void Initialize()
        {
            _digest.Reset();
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            _digest.BlockUpdate(array, ibStart, cbSize);
        }

        protected override byte[] HashFinal()
        {
            // Sized from the IDigest on each call, which matches the HashSizeValue set in the
            // constructor.
            var digest = new byte[_digest.GetDigestSize()];
            _digest.DoFinal(digest, 0);
            return digest;
        }
    }
}
