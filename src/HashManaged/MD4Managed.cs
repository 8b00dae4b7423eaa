using Org.BouncyCastle.Crypto.Digests;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// MD4 (RFC 1320), computed by BouncyCastle.Cryptography.
    /// </summary>
    public class MD4Managed : DigestManaged
    {
        public MD4Managed()
            : base(new MD4Digest())
        {
        }
    }
}
