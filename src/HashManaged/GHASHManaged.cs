namespace RalvoVan.HashManaged
{
    /// <summary>
    /// GHASH: h = (h &lt;&lt; shift) + h + byte, from 0, modulo 2^32.
    /// </summary>
    public class GHASHManaged : ChecksumManaged
    {
        private readonly int _shift;

        public GHASHManaged(GHASHParameters parameters)
            : base(32, 0)
        {
            _shift = parameters.Shift;
        }

        protected override ulong Update(ulong value, byte input)
        {
            uint hash = (uint)value;
            return (hash << _shift) + hash + input;
        }
    }
}
