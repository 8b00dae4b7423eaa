/*
 * Holds the five values that define a CRC and maps each CRCType to its set. Polynomials are
 * written in normal form without the top bit; CRCManaged reverses them itself when Reflected is
 * set. Types that share a case, such as CRC16_IBM and CRC16_ARC or CRC16_XMODEM and CRC16_ZMODEM,
 * get identical parameters and so identical results.
 */
using System;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Width, polynomial, initial value, reflection (of input and output together) and final XOR
    /// of a CRC.
    /// </summary>
    public class CRCParameters
    {
        public int Width { get; }
        public ulong Polynomial { get; }
        public ulong Initial { get; }
        public bool Reflected { get; }
        public ulong XorOut { get; }

        public CRCParameters(int width, ulong polynomial, ulong initial, bool reflected, ulong xorOut)
        {
            Width = width;
            Polynomial = polynomial;
            Initial = initial;
            Reflected = reflected;
            XorOut = xorOut;
        }

        public static CRCParameters GetParameters(CRCType type)
        {
            switch (type)
            {
                case CRCType.CRC8:
                    return new CRCParameters(8, 0x07, 0x00, false, 0x00);
                case CRCType.CRC16_IBM:
                case CRCType.CRC16_ARC:
                    // Reflected, with both the initial value and the final XOR 0.
                    return new CRCParameters(16, 0x8005, 0x0000, true, 0x0000);
                case CRCType.CRC16_CCITT:
                    return new CRCParameters(16, 0x1021, 0xFFFF, false, 0x0000);
                case CRCType.CRC16_XMODEM:
                case CRCType.CRC16_ZMODEM:
                    return new CRCParameters(16, 0x1021, 0x0000, false, 0x0000);
                case CRCType.CRC24:
                    return new CRCParameters(24, 0x864CFB, 0xB704CE, false, 0x000000);
                case CRCType.CRC32:
                    // The CRC32 set; CRC32_JAMCRC below differs only in having no final XOR, and
                    // CRC32_BZIP2 only in not being reflected.
                    return new CRCParameters(32, 0x04C11DB7, 0xFFFFFFFF, true, 0xFFFFFFFF);
                case CRCType.CRC32_JAMCRC:
                    return new CRCParameters(32, 0x04C11DB7, 0xFFFFFFFF, true, 0x00000000);
                case CRCType.CRC32_BZIP2:
                    return new CRCParameters(32, 0x04C11DB7, 0xFFFFFFFF, false, 0xFFFFFFFF);
                case CRCType.CRC64_ISO:
                    // The 64-bit sets pass ulong.MaxValue for all-ones, since a 64-bit width
                    // leaves no room above the CRC.
                    return new CRCParameters(64, 0x1B, ulong.MaxValue, true, ulong.MaxValue);
                case CRCType.CRC64_ECMA:
                    return new CRCParameters(64, 0x42F0E1EBA9EA3693, 0, false, 0);
                default:
                    // Any CRCType without a case here throws, including an integer cast to the
                    // enum that names no member.
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
}
