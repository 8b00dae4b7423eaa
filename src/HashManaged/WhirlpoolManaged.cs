using Org.BouncyCastle.Crypto.Digests;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Whirlpool (ISO/IEC 10118-3), computed by BouncyCastle.Cryptography.
    /// </summary>
    public class WhirlpoolManaged : DigestManaged
    {
        public WhirlpoolManaged()
            : base(new WhirlpoolDigest())
        {
        }
    }
}
