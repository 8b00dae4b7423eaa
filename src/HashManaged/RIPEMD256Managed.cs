using Org.BouncyCastle.Crypto.Digests;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// RIPEMD-256, computed by BouncyCastle.Cryptography.
    /// </summary>
    public class RIPEMD256Managed : DigestManaged
    {
        public RIPEMD256Managed()
            : base(new RipeMD256Digest())
        {
        }
    }
}
