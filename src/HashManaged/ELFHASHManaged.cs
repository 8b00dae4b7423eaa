namespace RalvoVan.HashManaged
{
    /// <summary>
    /// The ELF (Unix System V object file) symbol hash.
    /// </summary>
    public class ELFHASHManaged : ChecksumManaged
    {
        public ELFHASHManaged()
            : base(32, 0)
        {
        }

        protected override ulong Update(ulong value, byte input)
        {
            uint hash = ((uint)value << 4) + input;
            uint high = hash & 0xF0000000;
            if (high != 0)
            {
                hash ^= high >> 24;
            }
            return hash & ~high;
        }
    }
}
