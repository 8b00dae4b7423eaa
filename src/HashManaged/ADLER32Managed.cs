namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Adler-32 checksum of RFC 1950: the running value holds the sum B in its high and the sum A
    /// in its low 16 bits.
    /// </summary>
    public class ADLER32Managed : ChecksumManaged
    {
        private const ulong Modulus = 65521;

        public ADLER32Managed()
            : base(32, 1)
        {
        }

        protected override ulong Update(ulong value, byte input)
        {
            ulong a = ((value & 0xFFFF) + input) % Modulus;
            ulong b = ((value >> 16) + a) % Modulus;
            return (b << 16) | a;
        }
    }
}
