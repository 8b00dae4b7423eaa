using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Engines;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// GOST R 34.11-94 with the test parameters (S-box "D-Test") that hashing tools call GOST,
    /// computed by BouncyCastle.Cryptography.
    /// </summary>
    public class GOSTManaged : DigestManaged
    {
        public GOSTManaged()
            : base(new Gost3411Digest(Gost28147Engine.GetSBox("D-Test")))
        {
        }
    }
}
