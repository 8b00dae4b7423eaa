using Org.BouncyCastle.Crypto.Digests;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// RIPEMD-320, computed by BouncyCastle.Cryptography.
    /// </summary>
    public class RIPEMD320Managed : DigestManaged
    {
        public RIPEMD320Managed()
            : base(new RipeMD320Digest())
        {
        }
    }
}
