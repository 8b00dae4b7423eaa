/*
 * Computes a CRC of 8 to 64 bits one byte at a time from a 256-entry table that the constructor
 * builds once from a CRCParameters set. Each possible byte value is shifted through eight
 * polynomial steps, either right-shifting (reflected) or left-shifting (normal). Update looks up
 * one entry per input byte, Finish applies the final XOR, and ChecksumManaged keeps the low Width
 * bits as the digest.
 */
namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Table-driven CRC of any width from 8 to 64 bits, given by a CRCParameters set.
    /// </summary>
    public class CRCManaged : ChecksumManaged
    {
        private readonly CRCParameters _parameters;
        private readonly ulong[] _table = new ulong[256];

        public CRCManaged(CRCParameters parameters)
            : base(parameters.Width, parameters.Initial)
        {
            _parameters = parameters;
            // Mask of Width low bits; Width 16 gives 0xFFFF, and Width 64 shifts by 0 and keeps
            // every bit.
            ulong mask = ulong.MaxValue >> (64 - parameters.Width);
            // The reflected form works from the low bit up, so it needs the polynomial's bits
            // reversed; 0x04C11DB7 over 32 bits becomes 0xEDB88320.
            ulong polynomial = parameters.Reflected ? Reflect(parameters.Polynomial, parameters.Width) : parameters.Polynomial;
            ulong topBit = 1UL << (parameters.Width - 1);
            for (uint i = 0; i < 256; i++)
            {
                // A normal CRC places the byte in the register's top 8 bits, a reflected one in
                // its bottom 8.
                ulong r = parameters.Reflected ? i : (ulong)i << (parameters.Width - 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    if (parameters.Reflected)
                    {
                        r = (r & 1) != 0 ? (r >> 1) ^ polynomial : r >> 1;
                    }
                    else
                    {
                        r = (r & topBit) != 0 ? (r << 1) ^ polynomial : r << 1;
                    }
                }
                // Left shifts in the normal form push bits above Width, and the mask drops them.
                _table[i] = r & mask;
            }
        }

        private static ulong Reflect(ulong value, int width)
        {
            ulong reflected = 0;
            for (int i = 0; i < width; i++)
            {
                // Bit i of the input becomes bit width-1-i of the result; bits at or above width
                // are ignored.
                reflected = (reflected << 1) | ((value >> i) & 1);
            }
            return reflected;
        }

        protected override ulong Update(ulong value, byte input)
        {
            if (_parameters.Reflected)
            {
                // The register's low byte meets the input byte to pick the entry, and the rest of
                // the register moves down 8 bits.
                return _table[(value ^ input) & 0xFF] ^ (value >> 8);
            }
            // Bits shifted above the width never come back down, and the digest drops them.
            return _table[((value >> (_parameters.Width - 8)) ^ input) & 0xFF] ^ (value << 8);
        }

        protected override ulong Finish(ulong value)
        {
            return value ^ _parameters.XorOut;
        }
    }
}
