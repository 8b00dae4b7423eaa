namespace RalvoVan.HashManaged
{
    /// <summary>
    /// The PPP frame check sequence FCS-32 (RFC 1662), which is the CRC32 parameter set.
    /// </summary>
    public class FCS32Managed : CRCManaged
    {
        public FCS32Managed()
            : base(CRCParameters.GetParameters(CRCType.CRC32))
        {
        }
    }
}
