/*
 * Maps each GHASHType to the shift GHASHManaged uses; since h << shift plus h is h times 2^shift +
 * 1, GHASH_3 multiplies by 9 and GHASH_5 by 33 before adding each byte.
 */
using System;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// The shift that sets a GHASH variant apart.
    /// </summary>
    public class GHASHParameters
    {
        public int Shift { get; }

        private GHASHParameters(int shift)
        {
            Shift = shift;
        }

        public static GHASHParameters GetParameters(GHASHType type)
        {
            switch (type)
            {
                case GHASHType.GHASH_3:
                    return new GHASHParameters(3);
                case GHASHType.GHASH_5:
                    return new GHASHParameters(5);
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
}
