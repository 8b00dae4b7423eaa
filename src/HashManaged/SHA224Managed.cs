using Org.BouncyCastle.Crypto.Digests;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// SHA-224 (FIPS 180-4), computed by BouncyCastle.Cryptography.
    /// </summary>
    public class SHA224Managed : DigestManaged
    {
        public SHA224Managed()
            : base(new Sha224Digest())
        {
        }
    }
}
