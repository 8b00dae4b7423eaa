namespace RalvoVan.HashManaged
{
    /// <summary>
    /// The BSD checksum (sum -r): a 16-bit sum rotated right by one bit before each byte is added.
    /// </summary>
    public class SumBSDManaged : ChecksumManaged
    {
        public SumBSDManaged()
            : base(16, 0)
        {
        }

        protected override ulong Update(ulong value, byte input)
        {
            return ((value >> 1) + ((value & 1) << 15) + input) & 0xFFFF;
        }
    }
}
