namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Number of passes and output size of a Snefru 2.0 variant.
    /// </summary>
    public class Snefru2Parameters
    {
        public int Passes { get; }
        public int OutputBits { get; }

        private Snefru2Parameters(int passes, int outputBits)
        {
            Passes = passes;
            OutputBits = outputBits;
        }

        /// <summary>
        /// Each member's name holds its passes and output size, as in Snefru2_4_128.
        /// </summary>
        public static Snefru2Parameters GetParameters(Snefru2Type type)
        {
            var parts = type.ToString().Split('_');
            return new Snefru2Parameters(int.Parse(parts[1]), int.Parse(parts[2]));
        }
    }
}
