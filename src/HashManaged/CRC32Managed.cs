namespace RalvoVan.HashManaged
{
    /// <summary>
    /// CRC-32 as used by ZIP (the CRC32 parameter set).
    /// </summary>
    public class CRC32Managed : CRCManaged
    {
        public CRC32Managed()
            : base(CRCParameters.GetParameters(CRCType.CRC32))
        {
        }
    }
}
