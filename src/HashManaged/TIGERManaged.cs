using Org.BouncyCastle.Crypto.Digests;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Tiger/192, computed by BouncyCastle.Cryptography.
    /// </summary>
    public class TIGERManaged : DigestManaged
    {
        public TIGERManaged()
            : base(new TigerDigest())
        {
        }
    }
}
