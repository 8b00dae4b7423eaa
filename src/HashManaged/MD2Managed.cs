using Org.BouncyCastle.Crypto.Digests;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// MD2 (RFC 1319), computed by BouncyCastle.Cryptography.
    /// </summary>
    public class MD2Managed : DigestManaged
    {
        public MD2Managed()
            : base(new MD2Digest())
        {
        }
    }
}
