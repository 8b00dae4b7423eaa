/*
 * Computes Snefru 2.0 digests by running a compression function over fixed-size blocks supplied by
 * the BlockHashManaged base. The constructor sets the block size to 64 bytes minus the digest
 * size, so each 16-word working buffer holds the chaining state followed by the message words.
 * ProcessBlock mixes that buffer through the shared S-box table and writes the result back into
 * the state. HashFinal pushes its padding through HashCore, so the last ProcessBlock calls finish
 * before the state is written out big-endian.
 */
using System;
using RalvoVan.Utilities;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Snefru 2.0 (Merkle, 1990) with 4 or 8 passes and a 128 or 256-bit digest. Words are
    /// big-endian; the 16 standard S-boxes come from the embedded resource snefru-sboxes.bin.
    /// </summary>
    public class Snefru2Managed : BlockHashManaged
    {
        /// <summary>
        /// Every word is rotated by one of these amounts after each of the four rounds of a pass;
        /// the four amounts add up to 64.
        /// </summary>
        private static readonly int[] RoundShifts = { 16, 8, 16, 24 };

        /// <summary>
        /// 16 S-boxes of 256 words, box 0 first.
        /// </summary>
        private static readonly uint[] SBoxes = LoadSBoxes();

        private readonly int _passes;
        private readonly int _outputWords;
        private readonly uint[] _state;
        private readonly uint[] _message;
        private readonly uint[] _block = new uint[16];

        /// <summary>
        /// The base block size is 64 minus the digest bytes: 48 for a 128-bit digest and 32 for a
        /// 256-bit digest, which equals the 12 or 8 words of _message.
        /// </summary>
        public Snefru2Managed(Snefru2Parameters parameters)
            : base(64 - parameters.OutputBits / 8)
        {
            _passes = parameters.Passes;
            _outputWords = parameters.OutputBits / 32;
            _state = new uint[_outputWords];
            _message = new uint[16 - _outputWords];
            HashSizeValue = parameters.OutputBits;
            Initialize();
        }

        private static uint[] LoadSBoxes()
        {
            using (var stream = typeof(Snefru2Managed).Assembly.GetManifestResourceStream("snefru-sboxes.bin"))
            {
                var data = new byte[stream.Length];
                stream.Read(data, 0, data.Length);
                var words = new uint[data.Length / 4];
                Converter.BytesToWords(data, 0, words, words.Length, EndianType.LittleEndian);
                return words;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            Array.Clear(_state, 0, _state.Length);
        }

        protected override void ProcessBlock(byte[] block)
        {
            Array.Copy(_state, _block, _outputWords);
            Converter.BytesToWords(block, 0, _message, _message.Length, EndianType.BigEndian);
            Array.Copy(_message, 0, _block, _outputWords, _message.Length);
            // This copy of the state plus message stays unchanged, so it can be XORed into the
            // output at the end.
            var input = (uint[])_block.Clone();

            for (int pass = 0; pass < _passes; pass++)
            {
                foreach (int shift in RoundShifts)
                {
                    for (int n = 0; n < 16; n++)
                    {
                        // Pass p reads only boxes 2p and 2p+1: words 0-1, 4-5 and so on use box
                        // 2p, and words 2-3, 6-7 and so on use box 2p+1. So 4 passes use boxes 0-7
                        // and 8 passes use all 16. The low byte of word n picks the entry, which
                        // is XORed into both neighbours, wrapping from 15 to 0.
                        uint x = SBoxes[256 * (2 * pass + ((n >> 1) & 1)) + (_block[n] & 0xFF)];
                        _block[(n + 1) & 15] ^= x;
                        _block[(n + 15) & 15] ^= x;
                    }
                    for (int n = 0; n < 16; n++)
                    {
                        _block[n] = RotateRight(_block[n], shift);
                    }
                }
            }

            for (int i = 0; i < _outputWords; i++)
            {
                // Output word i comes from block word 15-i, so the state is taken from the end of
                // the mixed block in reverse order, XORed with the matching input word.
                _state[i] = input[i] ^ _block[15 - i];
            }
        }

        protected override byte[] HashFinal()
        {
            // Zeros to the end of a partial block, then a block of zeros ending in the bit length.
            int blockSize = 4 * _message.Length;
            int used = (int)(Length % (ulong)blockSize);
            // Example with a 128-bit digest and the input "abc": the block is 48 bytes and used is
            // 3, so the padding is 45 + 48 = 93 bytes and the total becomes 96. When used is 0,
            // only the length block is added.
            var padding = new byte[(used == 0 ? 0 : blockSize - used) + blockSize];
            ulong bitLength = 8 * Length;
            for (int i = 0; i < 8; i++)
            {
                // The bit length goes big-endian into the last 8 bytes; for "abc" only the final
                // byte is nonzero, holding 24.
                padding[padding.Length - 1 - i] = (byte)(bitLength >> (8 * i));
            }
            HashCore(padding, 0, padding.Length);
            return Converter.WordsToBytes(_state, _outputWords, EndianType.BigEndian);
        }
    }
}
