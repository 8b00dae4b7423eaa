/*
 * Computes Bob Jenkins' one-at-a-time hash on ChecksumManaged. Update mixes each byte into a
 * 32-bit value that starts at 0, and Finish applies the closing shifts before the low 32 bits
 * become the digest.
 */
namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Bob Jenkins' one-at-a-time hash.
    /// </summary>
    public class JHASHManaged : ChecksumManaged
    {
        public JHASHManaged()
            : base(32, 0)
        {
        }

        protected override ulong Update(ulong value, byte input)
        {
            uint hash = (uint)value + input;
            hash += hash << 10;
            return hash ^ (hash >> 6);
        }

        protected override ulong Finish(ulong value)
        {
            // The final avalanche runs in uint, so every add and shift wraps modulo 2^32.
            uint hash = (uint)value;
            hash += hash << 3;
            hash ^= hash >> 11;
            return hash + (hash << 15);
        }
    }
}
