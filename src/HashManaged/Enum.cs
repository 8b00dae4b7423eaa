namespace RalvoVan.HashManaged
{
    /// <summary>
    /// CRC types available for the computation of CRC values. Note that not all
    /// of the types are truly different from one another; some have identical properties.
    /// However, all of these were created because each one was at one time a real, practical
    /// CRC in use, and someone might be wanting to check one already calculated. Hence, if you
    /// want to choose, say, one of the CRC-32's, choose the CRC32.
    /// </summary>
    public enum CRCType : int
    {
        CRC8,
        CRC16_IBM,
        CRC16_CCITT,
        CRC16_ARC,
        CRC16_XMODEM,
        CRC16_ZMODEM,
        CRC24,
        CRC32,
        CRC32_JAMCRC,
        CRC32_BZIP2,
        CRC64_ISO,
        CRC64_ECMA
    };

    /// <summary>
    /// Type of FNV to compute. 
    /// </summary>
    public enum FNVAlgorithmType : int
    {
        /// <summary>
        /// Use the FNV1 algorithm.
        /// </summary>
        FNV1,
        /// <summary>
        /// Use the FNV1a algorithm.
        /// </summary>
        FNV1A
    };

    /// <summary>
    /// FNV types available
    /// </summary>
    public enum FNVType : int
    {
        /// <summary>
        /// Every member here has a matching HashAlgoMethod member mapped in GetHashAlgorithm.
        /// </summary>
        FNV0_32,
        FNV0_64,
        FNV1_32,
        FNV1_64,
        FNV1A_32,
        FNV1A_64
    };

    
    public enum GHASHType : int
    {
        /// <summary>
        /// Each member selects a parameter set through GHASHParameters.GetParameters.
        /// </summary>
        GHASH_3,
        GHASH_5
    };

    /// <summary>
    /// Type of HAVAL to use.
    /// </summary>
    public enum HAVALType : int
    {
        HAVAL_3_128,
        HAVAL_3_160,
        HAVAL_3_192,
        HAVAL_3_224,
        HAVAL_3_256,
        /// <summary>
        /// Only the three-pass variants are reachable through HashAlgoMethod; the four- and
        /// five-pass members are here for direct use.
        /// </summary>
        HAVAL_4_128,
        HAVAL_4_160,
        HAVAL_4_192,
        HAVAL_4_224,
        HAVAL_4_256,
        HAVAL_5_128,
        HAVAL_5_160,
        HAVAL_5_192,
        HAVAL_5_224,
        HAVAL_5_256
    };

    /// <summary>
    /// Type of Snefru 2.0 to use.
    /// </summary>
    public enum Snefru2Type : int
    {
        /// <summary>
        /// All four variants are mapped from HashAlgoMethod.
        /// </summary>
        Snefru2_4_128,
        Snefru2_4_256,
        Snefru2_8_128,
        Snefru2_8_256
    };
}
