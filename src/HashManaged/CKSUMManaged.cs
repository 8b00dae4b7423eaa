namespace RalvoVan.HashManaged
{
    /// <summary>
    /// POSIX cksum: a CRC with polynomial 04C11DB7, not reflected, over the data and then over the
    /// byte count (least significant byte first, only as many bytes as it needs), complemented.
    /// </summary>
    public class CKSUMManaged : CRCManaged
    {
        private ulong _count;

        public CKSUMManaged()
            : base(new CRCParameters(32, 0x04C11DB7, 0, false, 0xFFFFFFFF))
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            _count = 0;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            base.HashCore(array, ibStart, cbSize);
            _count += (ulong)cbSize;
        }

        protected override ulong Finish(ulong value)
        {
            for (ulong count = _count; count != 0; count >>= 8)
            {
                value = Update(value, (byte)count);
            }
            return base.Finish(value);
        }
    }
}
