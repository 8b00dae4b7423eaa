/*
 * Implements HAVAL on top of BlockHashManaged, which gathers input into 128-byte blocks and calls
 * ProcessBlock for each one. A block is read as 32 little-endian words and mixed into a copy of
 * the 8-word state over 32 steps per pass. Each step feeds state words chosen by Phi through the
 * pass's function F and adds a message word, taken in order in pass 1 and through WordOrder plus a
 * constant afterwards. HashFinal pads the tail through HashCore, folds the upper words for digests
 * under 256 bits and writes the leading words.
 */
using System;
using RalvoVan.Utilities;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// HAVAL (Zheng, Pieprzyk and Seberry, 1992) with 3, 4 or 5 passes and a 128 to 256-bit digest.
    /// Words are little-endian throughout.
    /// </summary>
    public class HAVALManaged : BlockHashManaged
    {
        /// <summary>
        /// Bytes per block: 32 words of 4 bytes.
        /// </summary>
        private const int BlockSize = 128;

        /// <summary>
        /// The first 8 words of the fraction of pi.
        /// </summary>
        private static readonly uint[] InitialState =
        {
            0x243F6A88, 0x85A308D3, 0x13198A2E, 0x03707344, 0xA4093822, 0x299F31D0, 0x082EFA98, 0xEC4E6C89
        };

        /// <summary>
        /// The constants of passes 2 to 5, 32 a pass: the next 128 words of the fraction of pi.
        /// </summary>
        private static readonly uint[] Constants =
        {
            0x452821E6, 0x38D01377, 0xBE5466CF, 0x34E90C6C, 0xC0AC29B7, 0xC97C50DD, 0x3F84D5B5, 0xB5470917,
            0x9216D5D9, 0x8979FB1B, 0xD1310BA6, 0x98DFB5AC, 0x2FFD72DB, 0xD01ADFB7, 0xB8E1AFED, 0x6A267E96,
            0xBA7C9045, 0xF12C7F99, 0x24A19947, 0xB3916CF7, 0x0801F2E2, 0x858EFC16, 0x636920D8, 0x71574E69,
            0xA458FEA3, 0xF4933D7E, 0x0D95748F, 0x728EB658, 0x718BCD58, 0x82154AEE, 0x7B54A41D, 0xC25A59B5,
            0x9C30D539, 0x2AF26013, 0xC5D1B023, 0x286085F0, 0xCA417918, 0xB8DB38EF, 0x8E79DCB0, 0x603A180E,
            0x6C9E0E8B, 0xB01E8A3E, 0xD71577C1, 0xBD314B27, 0x78AF2FDA, 0x55605C60, 0xE65525F3, 0xAA55AB94,
            0x57489862, 0x63E81440, 0x55CA396A, 0x2AAB10B6, 0xB4CC5C34, 0x1141E8CE, 0xA15486AF, 0x7C72E993,
            0xB3EE1411, 0x636FBC2A, 0x2BA9C55D, 0x741831F6, 0xCE5C3E16, 0x9B87931E, 0xAFD6BA33, 0x6C24CF5C,
            0x7A325381, 0x28958677, 0x3B8F4898, 0x6B4BB9AF, 0xC4BFE81B, 0x66282193, 0x61D809CC, 0xFB21A991,
            0x487CAC60, 0x5DEC8032, 0xEF845D5D, 0xE98575B1, 0xDC262302, 0xEB651B88, 0x23893E81, 0xD396ACC5,
            0x0F6D6FF3, 0x83F44239, 0x2E0B4482, 0xA4842004, 0x69C8F04A, 0x9E1F9B5E, 0x21C66842, 0xF6E96C9A,
            0x670C9C61, 0xABD388F0, 0x6A51A0D2, 0xD8542F68, 0x960FA728, 0xAB5133A3, 0x6EEF0B6C, 0x137A3BE4,
            0xBA3BF050, 0x7EFB2A98, 0xA1F1651D, 0x39AF0176, 0x66CA593E, 0x82430E88, 0x8CEE8619, 0x456F9FB4,
            0x7D84A5C3, 0x3B8B5EBE, 0xE06F75D8, 0x85C12073, 0x401A449F, 0x56C16AA6, 0x4ED3AA62, 0x363F7706,
            0x1BFEDF72, 0x429B023D, 0x37D0D724, 0xD00A1248, 0xDB0FEAD3, 0x49F1C09B, 0x075372C9, 0x80991B7B,
            0x25D479D8, 0xF6E8DEF7, 0xE3FE501A, 0xB6794C3B, 0x976CE0BD, 0x04C006BA, 0xC1A94FB6, 0x409F60C4
        };

        /// <summary>
        /// The order of the message words in passes 2 to 5; pass 1 takes them in order.
        /// </summary>
        private static readonly int[] WordOrder =
        {
            5, 14, 26, 18, 11, 28, 7, 16, 0, 23, 20, 22, 1, 10, 4, 8, 30, 3, 21, 9, 17, 24, 29, 6, 19, 12, 15, 13, 2, 25, 31, 27,
            19, 9, 4, 20, 28, 17, 8, 22, 29, 14, 25, 12, 24, 30, 16, 26, 31, 15, 7, 3, 1, 0, 18, 27, 13, 6, 21, 10, 23, 11, 5, 2,
            24, 4, 0, 14, 2, 7, 28, 23, 26, 6, 30, 20, 18, 25, 19, 3, 22, 11, 31, 21, 8, 27, 12, 9, 1, 29, 5, 15, 17, 10, 16, 13,
            27, 3, 21, 26, 17, 11, 20, 29, 19, 0, 12, 7, 13, 8, 31, 10, 5, 9, 14, 30, 18, 6, 28, 24, 2, 23, 16, 22, 4, 1, 25, 15
        };

        /// <summary>
        /// For 3, 4 and 5 passes, which state words T0..T6 each pass gives as the arguments
        /// (x6, x5, x4, x3, x2, x1, x0) of its boolean function.
        /// </summary>
        private static readonly int[][][] Phi =
        {
            new[]
            {
                new[] { 1, 0, 3, 5, 6, 2, 4 },
                new[] { 4, 2, 1, 0, 5, 3, 6 },
                new[] { 6, 1, 2, 3, 4, 5, 0 }
            },
            new[]
            {
                new[] { 2, 6, 1, 4, 5, 3, 0 },
                new[] { 3, 5, 2, 0, 1, 6, 4 },
                new[] { 1, 4, 3, 6, 0, 2, 5 },
                new[] { 6, 4, 0, 5, 2, 1, 3 }
            },
            new[]
            {
                new[] { 3, 4, 1, 0, 5, 2, 6 },
                new[] { 6, 2, 1, 0, 3, 4, 5 },
                new[] { 2, 6, 0, 4, 3, 1, 5 },
                new[] { 1, 5, 3, 2, 0, 4, 6 },
                new[] { 2, 5, 0, 6, 4, 3, 1 }
            }
        };

        /// <summary>
        /// Phi only has tables for 3, 4 and 5 passes, so this value picks one of them and sets how
        /// many passes run.
        /// </summary>
        private readonly int _passes;
        /// <summary>
        /// Written into the padding, and it picks the fold case and the number of output words.
        /// </summary>
        private readonly int _outputBits;
        /// <summary>
        /// Chaining value carried from block to block; it starts as InitialState.
        /// </summary>
        private readonly uint[] _state = new uint[8];
        /// <summary>
        /// Scratch space for the current block's words, refilled on every ProcessBlock call.
        /// </summary>
        private readonly uint[] _words = new uint[32];

        public HAVALManaged(HAVALParameters parameters)
            : base(BlockSize)
        {
            _passes = parameters.Passes;
            _outputBits = parameters.OutputBits;
            // Set after the base constructor, so HashSize reports the chosen digest length.
            HashSizeValue = _outputBits;
            Initialize();
        }

        public override void Initialize()
        {
            base.Initialize();
            // Restores the starting words; base.Initialize has already cleared the partial block
            // and the byte count.
            Array.Copy(InitialState, _state, 8);
        }

        protected override void ProcessBlock(byte[] block)
        {
            Converter.BytesToWords(block, 0, _words, 32, EndianType.LittleEndian);
            // Mixing works on a copy, so the state changes only through the feed-forward add at
            // the end.
            var t = (uint[])_state.Clone();
            for (int pass = 1; pass <= _passes; pass++)
            {
                // The table is indexed by pass count minus 3, then by pass minus 1. With 4 passes,
                // pass 2 uses {3,5,2,0,1,6,4}, so x6=t[3], x5=t[5] and so on down to x0=t[4].
                int[] phi = Phi[_passes - 3][pass - 1];
                for (int i = 0; i < 32; i++)
                {
                    uint f = F(pass, t[phi[0]], t[phi[1]], t[phi[2]], t[phi[3]], t[phi[4]], t[phi[5]], t[phi[6]]);
                    // Shared index into Constants and WordOrder for passes 2 and later; pass 3,
                    // step 5 gives 32+5=37. In pass 1, k is negative and the line below never uses
                    // it.
                    int k = 32 * (pass - 2) + i;
                    uint word = pass == 1 ? _words[i] : _words[WordOrder[k]] + Constants[k];
                    // New word: F rotated right 7, plus T7 rotated right 11, plus the message
                    // word, all modulo 2^32.
                    uint result = RotateRight(f, 7) + RotateRight(t[7], 11) + word;
                    // Moves T0..T6 up to T1..T7 and drops the old T7, so the new word enters at
                    // T0.
                    Array.Copy(t, 0, t, 1, 7);
                    t[0] = result;
                }
            }
            for (int i = 0; i < 8; i++)
            {
                // Adds the mixed copy to the chaining value word by word, modulo 2^32.
                _state[i] += t[i];
            }
        }

        /// <summary>
        /// Each pass's boolean function, applied bitwise to all 32 bit positions at once; any pass
        /// above 4 falls to the last case.
        /// </summary>
        private static uint F(int pass, uint x6, uint x5, uint x4, uint x3, uint x2, uint x1, uint x0)
        {
            switch (pass)
            {
                case 1:
                    return (x1 & x4) ^ (x2 & x5) ^ (x3 & x6) ^ (x0 & x1) ^ x0;
                case 2:
                    return (x1 & x2 & x3) ^ (x2 & x4 & x5) ^ (x1 & x2) ^ (x1 & x4) ^ (x2 & x6) ^ (x3 & x5)
                        ^ (x4 & x5) ^ (x0 & x2) ^ x0;
                case 3:
                    return (x1 & x2 & x3) ^ (x1 & x4) ^ (x2 & x5) ^ (x3 & x6) ^ (x0 & x3) ^ x0;
                case 4:
                    return (x1 & x2 & x3) ^ (x2 & x4 & x5) ^ (x3 & x4 & x6) ^ (x1 & x4) ^ (x2 & x6) ^ (x3 & x4)
                        ^ (x3 & x5) ^ (x3 & x6) ^ (x4 & x5) ^ (x4 & x6) ^ (x0 & x4) ^ x0;
                default:
                    return (x1 & x4) ^ (x2 & x5) ^ (x3 & x6) ^ (x0 & x1 & x2 & x3) ^ (x0 & x5) ^ x0;
            }
        }

        protected override byte[] HashFinal()
        {
            // 0x01, zeros up to 118 mod 128, the version, passes and output size, the bit length.
            ulong bitLength = 8 * Length;
            // With L = Length mod 128, zeros = (245 - L) mod 128, so the 1 + zeros + 10 padding
            // bytes end exactly on a block boundary. L = 0 gives 117 zeros and 128 padding bytes.
            // L = 118 gives 127 zeros and 138 bytes, which spill into a second block.
            int zeros = (245 - (int)(Length % BlockSize)) % BlockSize;
            var padding = new byte[zeros + 11];
            padding[0] = 1;
            // First trailer byte: the output size's low 2 bits in bits 7-6, the pass count in bits
            // 5-3 and 1 in bits 2-0. A 256-bit, 5-pass digest gives 0x29.
            padding[zeros + 1] = (byte)(((_outputBits & 3) << 6) | ((_passes & 7) << 3) | 1);
            // Second trailer byte: the output size divided by 4, so 256 gives 64.
            padding[zeros + 2] = (byte)(_outputBits >> 2);
            for (int i = 0; i < 8; i++)
            {
                // Bit length, least significant byte first. It was taken before padding, so it
                // counts only the message.
                padding[zeros + 3 + i] = (byte)(bitLength >> (8 * i));
            }
            // Going through HashCore fills and processes the final block or blocks just as
            // ordinary input would.
            HashCore(padding, 0, padding.Length);
            Fold();
            // Keeps the first OutputBits/32 words, so 160 bits gives 5 words, each written
            // little-endian.
            return Converter.WordsToBytes(_state, _outputBits / 32, EndianType.LittleEndian);
        }

        /// <summary>
        /// Folds T7..T4 into the words that a digest shorter than 256 bits keeps.
        /// </summary>
        private void Fold()
        {
            // Copies T4..T7 before any state word changes, so each fold reads the unfolded values.
            uint s7 = _state[7], s6 = _state[6], s5 = _state[5], s4 = _state[4];
            // No case matches 256 bits, so that digest is the state as it stands.
            switch (_outputBits)
            {
                case 128:
                    // For 128 bits, each of T0..T3 gains one byte from each of T4..T7, rotated by
                    // a different multiple of 8.
                    _state[0] += RotateRight((s7 & 0x000000FF) | (s6 & 0xFF000000) | (s5 & 0x00FF0000) | (s4 & 0x0000FF00), 8);
                    _state[1] += RotateRight((s7 & 0x0000FF00) | (s6 & 0x000000FF) | (s5 & 0xFF000000) | (s4 & 0x00FF0000), 16);
                    _state[2] += RotateRight((s7 & 0x00FF0000) | (s6 & 0x0000FF00) | (s5 & 0x000000FF) | (s4 & 0xFF000000), 24);
                    _state[3] += (s7 & 0xFF000000) | (s6 & 0x00FF0000) | (s5 & 0x0000FF00) | (s4 & 0x000000FF);
                    break;
                case 160:
                    // For 160 bits, T5..T7 are cut into 6- and 7-bit fields that are spread over
                    // T0..T4.
                    _state[0] += RotateRight((s7 & 0x3F) | (s6 & (0x7FU << 25)) | (s5 & (0x3FU << 19)), 19);
                    _state[1] += RotateRight((s7 & (0x3FU << 6)) | (s6 & 0x3F) | (s5 & (0x7FU << 25)), 25);
                    _state[2] += (s7 & (0x7FU << 12)) | (s6 & (0x3FU << 6)) | (s5 & 0x3F);
                    _state[3] += ((s7 & (0x3FU << 19)) | (s6 & (0x7FU << 12)) | (s5 & (0x3FU << 6))) >> 6;
                    _state[4] += ((s7 & (0x7FU << 25)) | (s6 & (0x3FU << 19)) | (s5 & (0x7FU << 12))) >> 12;
                    break;
                case 192:
                    _state[0] += RotateRight((s7 & 0x1F) | (s6 & (0x3FU << 26)), 26);
                    _state[1] += (s7 & (0x1FU << 5)) | (s6 & 0x1F);
                    _state[2] += ((s7 & (0x3FU << 10)) | (s6 & (0x1FU << 5))) >> 5;
                    _state[3] += ((s7 & (0x1FU << 16)) | (s6 & (0x3FU << 10))) >> 10;
                    _state[4] += ((s7 & (0x1FU << 21)) | (s6 & (0x1FU << 16))) >> 16;
                    _state[5] += ((s7 & (0x3FU << 26)) | (s6 & (0x1FU << 21))) >> 21;
                    break;
                case 224:
                    // For 224 bits, only T7 is folded: its 4- and 5-bit fields are added to
                    // T0..T6.
                    _state[0] += (s7 >> 27) & 0x1F;
                    _state[1] += (s7 >> 22) & 0x1F;
                    _state[2] += (s7 >> 18) & 0x0F;
                    _state[3] += (s7 >> 13) & 0x1F;
                    _state[4] += (s7 >> 9) & 0x0F;
                    _state[5] += (s7 >> 4) & 0x1F;
                    _state[6] += s7 & 0x0F;
                    break;
            }
        }
    }
}
