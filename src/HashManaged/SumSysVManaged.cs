namespace RalvoVan.HashManaged
{
    /// <summary>
    /// The System V checksum (sum -s): the byte sum folded to 16 bits.
    /// </summary>
    public class SumSysVManaged : ChecksumManaged
    {
        public SumSysVManaged()
            : base(16, 0)
        {
        }

        protected override ulong Update(ulong value, byte input)
        {
            return value + input;
        }

        protected override ulong Finish(ulong value)
        {
            ulong r = (value & 0xFFFF) + ((value >> 16) & 0xFFFF);
            return (r & 0xFFFF) + (r >> 16);
        }
    }
}
