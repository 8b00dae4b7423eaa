using Org.BouncyCastle.Crypto.Digests;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// RIPEMD-128, computed by BouncyCastle.Cryptography.
    /// </summary>
    public class RIPEMD128Managed : DigestManaged
    {
        public RIPEMD128Managed()
            : base(new RipeMD128Digest())
        {
        }
    }
}
