namespace RalvoVan.HashManaged
{
    /// <summary>
    /// The PPP frame check sequence FCS-16 (RFC 1662), the CRC-16/X-25 parameter set.
    /// </summary>
    public class FCS16Managed : CRCManaged
    {
        public FCS16Managed()
            : base(new CRCParameters(16, 0x1021, 0xFFFF, true, 0xFFFF))
        {
        }
    }
}
