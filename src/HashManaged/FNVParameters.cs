/*
 * Maps each FNVType to the width, prime, offset basis and operation order that an FNV hasher
 * needs. All values are stored as ulong, so one class serves both the 32-bit and the 64-bit
 * variants. The private constructor means sets come only from GetParameters.
 */
using System;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Width, prime, offset basis and order of operations of an FNV variant.
    /// </summary>
    public class FNVParameters
    {
        private const ulong Prime32 = 16777619;
        private const ulong Prime64 = 1099511628211;
        private const ulong Offset32 = 2166136261;
        private const ulong Offset64 = 14695981039346656037;

        public int Width { get; }
        public ulong Prime { get; }
        public ulong OffsetBasis { get; }
        public FNVAlgorithmType AlgorithmType { get; }

        private FNVParameters(int width, ulong prime, ulong offsetBasis, FNVAlgorithmType algorithmType)
        {
            Width = width;
            Prime = prime;
            OffsetBasis = offsetBasis;
            AlgorithmType = algorithmType;
        }

        public static FNVParameters GetParameters(FNVType type)
        {
            switch (type)
            {
                case FNVType.FNV0_32:
                    // FNV-0 is the FNV-1 order with an offset basis of 0.
                    return new FNVParameters(32, Prime32, 0, FNVAlgorithmType.FNV1);
                case FNVType.FNV0_64:
                    return new FNVParameters(64, Prime64, 0, FNVAlgorithmType.FNV1);
                case FNVType.FNV1_32:
                    return new FNVParameters(32, Prime32, Offset32, FNVAlgorithmType.FNV1);
                case FNVType.FNV1_64:
                    return new FNVParameters(64, Prime64, Offset64, FNVAlgorithmType.FNV1);
                case FNVType.FNV1A_32:
                    // FNV-1a differs from FNV-1 only in the order of XOR and multiply, which
                    // AlgorithmType selects; width, prime and offset basis stay the same.
                    return new FNVParameters(32, Prime32, Offset32, FNVAlgorithmType.FNV1A);
                case FNVType.FNV1A_64:
                    return new FNVParameters(64, Prime64, Offset64, FNVAlgorithmType.FNV1A);
                default:
                    // Unlisted FNVType values throw.
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
}
