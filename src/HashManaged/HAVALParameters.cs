namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Number of passes and output size of a HAVAL variant.
    /// </summary>
    public class HAVALParameters
    {
        public int Passes { get; }
        public int OutputBits { get; }

        private HAVALParameters(int passes, int outputBits)
        {
            Passes = passes;
            OutputBits = outputBits;
        }

        /// <summary>
        /// Each member's name holds its passes and output size, as in HAVAL_3_128.
        /// </summary>
        public static HAVALParameters GetParameters(HAVALType type)
        {
            var parts = type.ToString().Split('_');
            return new HAVALParameters(int.Parse(parts[1]), int.Parse(parts[2]));
        }
    }
}
