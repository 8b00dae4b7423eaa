using System;
using System.Security.Cryptography;

namespace RalvoVan.HashManaged
{
    /// <summary>
    /// Base of the block hashes (HAVAL, Snefru 2.0): gathers input given in pieces of any size into
    /// whole blocks for ProcessBlock, and counts the bytes.
    /// </summary>
    public abstract class BlockHashManaged : HashAlgorithm
    {
        private readonly byte[] _buffer;
        private int _bufferCount;

        protected BlockHashManaged(int blockSize)
        {
            _buffer = new byte[blockSize];
        }

        /// <summary>
        /// Bytes given to HashCore since Initialize.
        /// </summary>
        protected ulong Length { get; private set; }

        protected abstract void ProcessBlock(byte[] block);

        public override void Initialize()
        {
            _bufferCount = 0;
            Length = 0;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            Length += (ulong)cbSize;
            while (cbSize > 0)
            {
                int count = Math.Min(_buffer.Length - _bufferCount, cbSize);
                Buffer.BlockCopy(array, ibStart, _buffer, _bufferCount, count);
                _bufferCount += count;
                ibStart += count;
                cbSize -= count;
                if (_bufferCount == _buffer.Length)
                {
                    ProcessBlock(_buffer);
                    _bufferCount = 0;
                }
            }
        }

        protected static uint RotateRight(uint value, int count)
        {
            return (value >> count) | (value << (32 - count));
        }
    }
}
