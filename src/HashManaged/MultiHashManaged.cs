/*
 * Runs several HashAlgorithm instances over the same input at once. HashSize is the sum of their
 * sizes, and each block passed in goes to every hasher's TransformBlock. HashFinal completes each
 * hasher with an empty final block and appends its Hash in array order, so a 128-bit hasher
 * followed by a 160-bit one gives a 288-bit digest whose first 16 bytes come from the first.
 */
using System.IO;
using System.Security.Cryptography;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Feeds every block to each of several hashers; the digest is their digests concatenated in
    /// array order.
    /// </summary>
    public class MultiHashManaged : HashAlgorithm
    {
        private readonly HashAlgorithm[] _hashers;

        public MultiHashManaged(HashAlgorithm[] hashers)
        {
            _hashers = hashers;
            foreach (var hasher in hashers)
            {
                // HashSizeValue starts at 0 in HashAlgorithm, so this sum is the concatenated
                // digest's size in bits.
                HashSizeValue += hasher.HashSize;
            }
        }

        public override void Initialize()
        {
            foreach (var hasher in _hashers)
            {
                hasher.Initialize();
            }
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            foreach (var hasher in _hashers)
            {
                // A null output buffer lets each hasher take the input without copying it
                // anywhere.
                hasher.TransformBlock(array, ibStart, cbSize, null, 0);
            }
        }

        protected override byte[] HashFinal()
        {
            using (var digest = new MemoryStream())
            {
                foreach (var hasher in _hashers)
                {
                    // The empty final block completes each hasher, which makes its Hash property
                    // available.
                    hasher.TransformFinalBlock(new byte[0], 0, 0);
                    var hash = hasher.Hash;
                    digest.Write(hash, 0, hash.Length);
                }
                return digest.ToArray();
            }
        }
    }
}
