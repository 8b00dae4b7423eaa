namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Fowler-Noll-Vo hash, 32 or 64 bits: FNV1 multiplies by the prime and then XORs the byte,
    /// FNV1A XORs first. The 32-bit variants run in 64 bits and keep the low 32, which are the same.
    /// </summary>
    public class FNVManaged : ChecksumManaged
    {
        private readonly FNVParameters _parameters;

        public FNVManaged(FNVParameters parameters)
            : base(parameters.Width, parameters.OffsetBasis)
        {
            _parameters = parameters;
        }

        protected override ulong Update(ulong value, byte input)
        {
            if (_parameters.AlgorithmType == FNVAlgorithmType.FNV1A)
            {
                return (value ^ input) * _parameters.Prime;
            }
            return (value * _parameters.Prime) ^ input;
        }
    }
}
