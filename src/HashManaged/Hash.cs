using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using RalvoVan.Utilities;

namespace RalvoVan.HashManaged
{
    #region Enumerated 

    /// <summary>
    /// Front end over the hash implementations. Each compute call replaces the stored algorithm
    /// instance, so one object must not be shared by threads that hash at the same time.
    /// </summary>
    public class Hash
    {
        /// <summary>
        /// The order of these members differs from CRCType, FNVType and the other parameter enums,
        /// so values are mapped by name in GetHashAlgorithm and must never be cast across enums.
        /// </summary>
        public enum HashAlgoMethod
        {
            SHA1,
            SHA256,
            SHA384,
            SHA512,
            MD5,
            MD2,
            CRC32_ZIP,
            CRC8,
            CRC16_IBM,
            CRC16_CCITT,
            CRC16_ARC,
            CRC16_XMODEM,
            CRC16_ZMODEM,
            CRC24,
            CRC32,
            CRC32_JAMCRC,
            CRC32_BZIP2,
            CRC64_ISO,
            CRC64_ECMA,
            MD4,
            SHA224,
            HMACSHA1,
            HMACSHA256,
            HMACSHA384,
            HMACSHA512,
            HMACMD5,
            HMACRIPEMD160,
            RIPEMD128,
            RIPEMD160,
            RIPEMD256,
            RIPEMD320,
            TIGER,
            ADLER32,
            FCS16,
            FCS32,
            GHASH323,
            GHASH325,
            GOST,
            WHIRLPOOL,
            HAVAL128,
            HAVAL160,
            HAVAL192,
            HAVAL224,
            HAVAL256,
            CKSUM,
            ELFHASH,
            FNV0_32,
            FNV0_64,
            FNV1_32,
            FNV1_64,
            FNV1A_32,
            FNV1A_64,
            JHASH,
            XUM32,
            SumSysV,
            SumBSD,
            Snefru2_4_128,
            Snefru2_4_256,
            Snefru2_8_128,
            Snefru2_8_256
        }


        /// <summary>
        /// Selects how the digest bytes are rendered to text by FormatHash.
        /// </summary>
        public enum OutputFormat
        {
            Base32,
            Base64,
            Hex
        }

        #endregion

        private HashAlgorithm _hashAlgorithm;

        HashAlgoMethod _hashMethod;
        /// <summary>
        /// Setting the method only records it; the algorithm instance is created on the next
        /// compute call, so a change takes effect then.
        /// </summary>
        public HashAlgoMethod HashMethod { get => _hashMethod;
            set { _hashMethod = value; SetHashMethod(_hashMethod); } }

        private void SetHashMethod(HashAlgoMethod hashMethod)
        {
            _hashMethod = hashMethod;
        }

        #region Constructor

        /// <summary>
        /// Only the method is stored here; no algorithm object exists until a hash is computed.
        /// </summary>
        public Hash(HashAlgoMethod hashMethod)
        {
            SetHashMethod(hashMethod);
        }
        #endregion

        #region Calculate Hash Method

        /// <summary>
        /// Create a Hash Algorithm Instance given the Hasher method.
        /// </summary>
        /// <param name="hashMethod">Hash Method to use</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <returns>The HashAlgorithm instance</returns>
        public System.Security.Cryptography.HashAlgorithm GetHashAlgorithm(HashAlgoMethod hashMethod, byte[] key)
        {
            // Any value without a case, such as a member added to HashAlgoMethod later, gets null,
            // and callers then fail with a NullReferenceException on first use.
            switch (hashMethod)
            {
                case HashAlgoMethod.SHA1:
                    return new System.Security.Cryptography.SHA1CryptoServiceProvider();
                case HashAlgoMethod.SHA256:
                    return new System.Security.Cryptography.SHA256Managed();
                case HashAlgoMethod.SHA384:
                    return new System.Security.Cryptography.SHA384Managed();
                case HashAlgoMethod.SHA512:
                    return new System.Security.Cryptography.SHA512Managed();
                case HashAlgoMethod.MD5:
                    return new System.Security.Cryptography.MD5CryptoServiceProvider();
                case HashAlgoMethod.MD2:
                    return new MD2Managed();
                case HashAlgoMethod.CRC32_ZIP:
                    return new CRC32Managed();
                case HashAlgoMethod.MD4:
                    return new MD4Managed();
                case HashAlgoMethod.SHA224:
                    return new SHA224Managed();
                case HashAlgoMethod.HMACSHA1:
                    // With a null key the HMAC classes generate a random key, so two calls give
                    // different results and cannot be compared; pass a key when the output must be
                    // reproducible.
                    return key == null ? new HMACSHA1() : new HMACSHA1(key, true);
                case HashAlgoMethod.HMACSHA256:
                    return key == null ? new HMACSHA256() : new HMACSHA256(key);
                case HashAlgoMethod.HMACSHA384:
                    return key == null ? new HMACSHA384() : new HMACSHA384(key);
                case HashAlgoMethod.HMACSHA512:
                    return key == null ? new HMACSHA512() : new HMACSHA512(key);
                case HashAlgoMethod.HMACMD5:
                    return key == null ? new HMACMD5() : new HMACMD5(key);
                case HashAlgoMethod.HMACRIPEMD160:
                    return key == null ? new HMACRIPEMD160() : new HMACRIPEMD160(key);
                case HashAlgoMethod.RIPEMD160:
                    return new RIPEMD160Managed();
                case HashAlgoMethod.RIPEMD128:
                    return new RIPEMD128Managed();
                case HashAlgoMethod.RIPEMD256:
                    return new RIPEMD256Managed();
                case HashAlgoMethod.RIPEMD320:
                    return new RIPEMD320Managed();
                case HashAlgoMethod.TIGER:
                    return new TIGERManaged();
                case HashAlgoMethod.ADLER32:
                    return new ADLER32Managed();
                case HashAlgoMethod.FCS16:
                    return new FCS16Managed();
                case HashAlgoMethod.FCS32:
                    return new FCS32Managed();
                // The GHASH, HAVAL, CRC, FNV and Snefru2 cases share one implementation each and
                // differ only in the parameter set they pass.
                case HashAlgoMethod.GHASH323:
                    return new GHASHManaged(GHASHParameters.GetParameters(GHASHType.GHASH_3));
                case HashAlgoMethod.GHASH325:
                    return new GHASHManaged(GHASHParameters.GetParameters(GHASHType.GHASH_5));
                case HashAlgoMethod.GOST:
                    return new GOSTManaged();
                case HashAlgoMethod.WHIRLPOOL:
                    return new WhirlpoolManaged();
                case HashAlgoMethod.HAVAL128:
                    return new HAVALManaged(HAVALParameters.GetParameters(HAVALType.HAVAL_3_128));
                case HashAlgoMethod.HAVAL160:
                    return new HAVALManaged(HAVALParameters.GetParameters(HAVALType.HAVAL_3_160));
                case HashAlgoMethod.HAVAL192:
                    return new HAVALManaged(HAVALParameters.GetParameters(HAVALType.HAVAL_3_192));
                case HashAlgoMethod.HAVAL224:
                    return new HAVALManaged(HAVALParameters.GetParameters(HAVALType.HAVAL_3_224));
                case HashAlgoMethod.HAVAL256:
                    return new HAVALManaged(HAVALParameters.GetParameters(HAVALType.HAVAL_3_256));
                case HashAlgoMethod.CKSUM:
                    return new CKSUMManaged();
                case HashAlgoMethod.CRC16_ARC:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC16_ARC));
                case HashAlgoMethod.CRC16_CCITT:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC16_CCITT));
                case HashAlgoMethod.CRC16_IBM:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC16_IBM));
                case HashAlgoMethod.CRC16_XMODEM:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC16_XMODEM));
                case HashAlgoMethod.CRC16_ZMODEM:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC16_ZMODEM));
                case HashAlgoMethod.CRC24:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC24));
                case HashAlgoMethod.CRC32:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC32));
                case HashAlgoMethod.CRC32_BZIP2:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC32_BZIP2));
                case HashAlgoMethod.CRC32_JAMCRC:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC32_JAMCRC));
                case HashAlgoMethod.CRC64_ECMA:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC64_ECMA));
                case HashAlgoMethod.CRC64_ISO:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC64_ISO));
                case HashAlgoMethod.CRC8:
                    return new CRCManaged(CRCParameters.GetParameters(CRCType.CRC8));
                case HashAlgoMethod.ELFHASH:
                    return new ELFHASHManaged();
                case HashAlgoMethod.FNV0_32:
                    return new FNVManaged(FNVParameters.GetParameters(FNVType.FNV0_32));
                case HashAlgoMethod.FNV0_64:
                    return new FNVManaged(FNVParameters.GetParameters(FNVType.FNV0_64));
                case HashAlgoMethod.FNV1_32:
                    return new FNVManaged(FNVParameters.GetParameters(FNVType.FNV1_32));
                case HashAlgoMethod.FNV1_64:
                    return new FNVManaged(FNVParameters.GetParameters(FNVType.FNV1_64));
                case HashAlgoMethod.FNV1A_32:
                    return new FNVManaged(FNVParameters.GetParameters(FNVType.FNV1A_32));
                case HashAlgoMethod.FNV1A_64:
                    return new FNVManaged(FNVParameters.GetParameters(FNVType.FNV1A_64));
                case HashAlgoMethod.JHASH:
                    return new JHASHManaged();
                case HashAlgoMethod.XUM32:
                    return new XUM32Managed();
                case HashAlgoMethod.SumSysV:
                    return new SumSysVManaged();
                case HashAlgoMethod.SumBSD:
                    return new SumBSDManaged();
                case HashAlgoMethod.Snefru2_4_128:
                    return new Snefru2Managed(Snefru2Parameters.GetParameters(Snefru2Type.Snefru2_4_128));
                case HashAlgoMethod.Snefru2_4_256:
                    return new Snefru2Managed(Snefru2Parameters.GetParameters(Snefru2Type.Snefru2_4_256));
                case HashAlgoMethod.Snefru2_8_128:
                    return new Snefru2Managed(Snefru2Parameters.GetParameters(Snefru2Type.Snefru2_8_128));
                case HashAlgoMethod.Snefru2_8_256:
                    return new Snefru2Managed(Snefru2Parameters.GetParameters(Snefru2Type.Snefru2_8_256));
                default:
                    return null;
            }
        }

        #endregion

        #region Compute hash routines

        #region Multiple hashing algorithms

        /// <summary>
        /// Hash the supplied text using multiple hashing algorithms
        /// </summary>
        /// <param name="value2Hash">Text to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="encoding">Encoding to apply to the string</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <param name="hashers">Algorithms to apply to the input data</param>
        /// <returns>The hashed data as a string</returns>
        public string ComputeMultiHashText(string value2Hash, OutputFormat outputFormat, Encoding encoding, byte[] key, params System.Security.Cryptography.HashAlgorithm[] hashers)
        {
            // The encoding applies only to turning the text into bytes; the output text is built
            // by FormatHash regardless. A null text or encoding throws here.
            return ComputeMultiHashByte(encoding.GetBytes(value2Hash), outputFormat, encoding, key, hashers);
        }

        /// <summary>
        /// Hash the supplied text using multiple hashing algorithms
        /// </summary>
        /// <param name="value2Hash">Text to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="encoding">Encoding to apply to the string</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <param name="hashMethod">Algorithms to apply to the input data</param>
        /// <returns>The hashed data as a string</returns>
        public string ComputeMultiHashText(string value2Hash, OutputFormat outputFormat, Encoding encoding, byte[] key, params HashAlgoMethod[] hashMethod)
        {
            // Each method in the list gets a fresh instance built with the same key.
            return ComputeMultiHashByte(encoding.GetBytes(value2Hash), outputFormat, encoding, key, hashMethod);
        }


        #endregion

        #region Single hashing algorithm

        /// <summary>
        /// Uses the method set in the constructor or through HashMethod. Null text or encoding
        /// throws before any hashing.
        /// </summary>
        public string ComputeHashText(string text2Hash, OutputFormat outputFormat, Encoding encoding, byte[] key)
        {
            return ComputeHashByte(encoding.GetBytes(text2Hash), outputFormat, encoding, key);
        }

        /// <summary>
        /// Hash the supplied byte[] using the selected hashing algorithm
        /// </summary>
        /// <param name="byte2Hash">Byte[] to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="encoding">Encoding to apply to the string</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <returns>The hashed data as a string</returns>
        public string ComputeHashByte(byte[] byte2Hash, OutputFormat outputFormat, Encoding encoding, byte[] key)
        {
            // A new instance is built on every call, so keyed HMAC results with a null key differ
            // between calls.
            this._hashAlgorithm = GetHashAlgorithm(_hashMethod, key);

            var bytOut = _hashAlgorithm.ComputeHash(byte2Hash);
            return FormatHash(bytOut, outputFormat);
        }

        /// <summary>
        /// Hash the supplied byte[] using multiple hashing algorithms
        /// </summary>
        /// <param name="byte2Hash">Byte[] to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="encoding">Encoding to apply to the string</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <param name="hashers">Hashing algorithm instances to perform multiple hashings</param>
        /// <returns>The hashed data as a string</returns>
        public string ComputeMultiHashByte(byte[] byte2Hash, OutputFormat outputFormat, Encoding encoding, byte[] key, params HashAlgorithm[] hashers)
        {
            // The combined result depends on the order of hashers, and the instances are owned and
            // driven by this object for the call.
            this._hashAlgorithm = new MultiHashManaged(hashers);

            var bytOut = _hashAlgorithm.ComputeHash(byte2Hash);
            return FormatHash(bytOut, outputFormat);
        }

        /// <summary>
        /// Hash the supplied byte[] using multiple hashing algorithms
        /// </summary>
        /// <param name="byte2Hash">Byte[] to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="encoding">Encoding to apply to the string</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <param name="hashMethod">Algorithms to apply to the input data</param>
        /// <returns>The hashed data as a string</returns>
        public string ComputeMultiHashByte(byte[] byte2Hash, OutputFormat outputFormat, Encoding encoding, byte[] key, params HashAlgoMethod[] hashMethod)
        {
            // The key is given to every keyed method in the list; methods that take no key ignore
            // it.
            return ComputeMultiHashByte(byte2Hash, outputFormat, encoding, key, ConstructHashers(hashMethod, key));
        }


        #endregion

        #region Single file

        /// <summary>
        /// Hash the supplied file using a single algorithm
        /// </summary>
        /// <param name="file2Hash">File to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <returns>The hashed file data as a string</returns>
        public string ComputeHashFile(string file2Hash, OutputFormat outputFormat, byte[] key)
        {
            return ComputeHashFile(new FileInfo(file2Hash), outputFormat, key);
        }

        /// <summary>
        /// Hash the supplied file using a single algorithm
        /// </summary>
        /// <param name="file2Hash">File to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <returns>The hashed file data as a string</returns>
        public string ComputeHashFile(FileInfo file2Hash, OutputFormat outputFormat, byte[] key)
        {
            // The existence check comes before any stream is opened, so a missing file gives this
            // message rather than the stream's own exception.
            if (!file2Hash.Exists)
                throw new FileNotFoundException(string.Format("File {0} doesn't exist.", file2Hash.FullName));

            this._hashAlgorithm = GetHashAlgorithm(_hashMethod, key);

            using (var fs = GetFileStreamRead(file2Hash.FullName))
            {
                var ret = _hashAlgorithm.ComputeHash(fs);
                return FormatHash(ret, outputFormat);
            }
        }

        private static FileStream GetFileStreamRead(string pathName)
        {
            // FileShare.Read lets other readers open the file while it is hashed but blocks
            // writers, so the content cannot change under the digest.
            return new System.IO.FileStream(pathName, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// Hash the supplied file using multiple hashing algorithms
        /// </summary>
        /// <param name="file2Hash">File to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <param name="hashers">Hashing algorithm instances to perform multiple hashings</param>
        /// <returns>The hashed file data as a string</returns>
        public string ComputeMultiHashFile(FileInfo file2Hash, OutputFormat outputFormat, byte[] key, params HashAlgorithm[] hashers)
        {
            if (!file2Hash.Exists)
                throw new FileNotFoundException(string.Format("File {0} doesn't exist.", file2Hash.FullName));

            // As with the byte overload, the digest order follows the hashers array.
            this._hashAlgorithm = new MultiHashManaged(hashers);

            using (var fs = GetFileStreamRead(file2Hash.FullName))
            {
                var ret = _hashAlgorithm.ComputeHash(fs);
                return FormatHash(ret, outputFormat);
            }
        }

        /// <summary>
        /// Hash the supplied file using multiple hashing algorithms
        /// </summary>
        /// <param name="file2Hash">File to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <param name="hashMethod">Algorithms to apply to the input file</param>
        /// <returns>The hashed file data as a string</returns>
        public string ComputeMultiHashFile(FileInfo file2Hash, OutputFormat outputFormat, byte[] key, params HashAlgoMethod[] hashMethod)
        {
            return ComputeMultiHashFile(file2Hash, outputFormat, key, ConstructHashers(hashMethod, key));
        }

        /// <summary>
        /// Hash the supplied file using multiple hashing algorithms
        /// </summary>
        /// <param name="file2Hash">File to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <param name="hashers">Hashing algorithm instances to perform multiple hashings</param>
        /// <returns>The hashed file data as a string</returns>
        public string ComputeMultiHashFile(string file2Hash, OutputFormat outputFormat, byte[] key, params HashAlgorithm[] hashers)
        {
            return ComputeMultiHashFile(new FileInfo(file2Hash), outputFormat, key, hashers);
        }

        /// <summary>
        /// Hash the supplied file using multiple hashing algorithms
        /// </summary>
        /// <param name="file2Hash">File to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <param name="hashMethod">Algorithms to apply to the input file</param>
        /// <returns>The hashed file data as a string</returns>
        public string ComputeMultiHashFile(string file2Hash, OutputFormat outputFormat, byte[] key, params HashAlgoMethod[] hashMethod)
        {
            return ComputeMultiHashFile(new FileInfo(file2Hash), outputFormat, key, hashMethod);
        }



        #endregion

        #region Given multiple files

        /// <summary>
        /// Hash the supplied files as one consecutive stream
        /// </summary>
        /// <param name="file2Hash">File to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <returns>The hashed files data as a string</returns>
        public string ComputeHashFiles(string[] file2Hash, OutputFormat outputFormat, byte[] key)
        {
            return ComputeHashFiles(Converter.String2FileInfo(file2Hash), outputFormat, key);
        }

        /// <summary>
        /// Hash the supplied files as one consecutive stream
        /// </summary>
        /// <param name="file2Hash">File to hash</param>
        /// <param name="outputFormat">Output Format (Base32, Base64, or Hex)</param>
        /// <param name="key">Key to use for keyed hashing - when it doesn't matter can be null</param>
        /// <returns>The hashed files data as a string</returns>
        public string ComputeHashFiles(FileInfo[] file2Hash, OutputFormat outputFormat, byte[] key)
        {
            return ComputeHashFilesCommon(file2Hash, outputFormat, key, false, null);
        }

        /// <summary>
        /// Treats the files as one continuous stream. There is one final transform over all of
        /// them, so the result equals hashing their concatenation in array order.
        /// </summary>
        internal string ComputeHashFilesCommon(System.IO.FileInfo[] file2Hash, OutputFormat outputFormat, byte[] key, bool multiHash, params System.Security.Cryptography.HashAlgorithm[] hashers)
        {
            // Every file is checked before hashing starts, so a missing later file fails without
            // doing part of the work. An empty array still reaches the loop, where index 0 is out
            // of range.
            for (int i = 0; i < file2Hash.Length; i++)
            {
                if (!file2Hash[i].Exists)
                    throw new FileNotFoundException(string.Format("File {0} doesn't exist.", file2Hash[i].FullName));
            }

            if (multiHash)
            {
                this._hashAlgorithm = new MultiHashManaged(hashers);
            }
            else
            {
                this._hashAlgorithm = GetHashAlgorithm(_hashMethod, key);
            }

            // The block size is only a read size; the digest does not depend on it.
            var buffer = new byte[Global.fileBlock];

            int fileIndex = 0;
            bool keepProcessing = true;
            while (keepProcessing)
            {
                using (var fso = new FileStream(file2Hash[fileIndex].FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // Length is read from the FileInfo taken earlier, so a file that grows or
                    // shrinks after that point makes the loop disagree with what Read actually
                    // returns.
                    var fileSize = file2Hash[fileIndex].Length;
                    long readBytes = 0;
                    while (readBytes < fileSize)
                    {
                        int read = fso.Read(buffer, 0, Global.fileBlock);
                        readBytes += read;
                        if (readBytes < fileSize)
                        {
                            // A full block is assumed here because Read is expected to fill the
                            // buffer whenever more of the file remains.
                            _hashAlgorithm.TransformBlock(buffer, 0, Global.fileBlock, buffer, 0);
                        }
                        else
                        { //Final block
                            // Only the last file is finalized. Earlier files end with an ordinary
                            // TransformBlock so their bytes run straight on into the next file.
                            if (fileIndex == file2Hash.Length - 1)
                            {
                                _hashAlgorithm.TransformFinalBlock(buffer, 0, read);
                                keepProcessing = false;
                            }
                            else
                            {
                                _hashAlgorithm.TransformBlock(buffer, 0, read, buffer, 0);
                            }
                        }
                    }
                    // A last file of zero bytes never enters the read loop, so the hash is
                    // finalized here with an empty block. Without this step Hash would never be
                    // set.
                    if (keepProcessing && fileIndex == file2Hash.Length - 1)
                    {
                        _hashAlgorithm.TransformFinalBlock(buffer, 0, 0);
                        keepProcessing = false;
                    }
                    ++fileIndex;
                }

            }

            // Hash is only valid after TransformFinalBlock, which one of the two branches above
            // always reaches.
            var hash = _hashAlgorithm.Hash;

            return FormatHash(hash, outputFormat);
        }

        public string ComputeMultiHashFiles(FileInfo[] file2Hash, OutputFormat outputFormat, byte[] key, params HashAlgorithm[] hashers)
        {
            return ComputeHashFilesCommon(file2Hash, outputFormat, key, true, hashers);
        }

        public string ComputeMultiHashFiles(FileInfo[] file2Hash, OutputFormat outputFormat, byte[] key, params HashAlgoMethod[] hashMethod)
        {
            return ComputeMultiHashFiles(file2Hash, outputFormat, key, ConstructHashers(hashMethod, key));
        }

        public string ComputeMultiHashFiles(string[] file2Hash, OutputFormat outputFormat, byte[] key, params HashAlgorithm[] hashers)
        {
            return ComputeMultiHashFiles(Converter.String2FileInfo(file2Hash), outputFormat, key, hashers);
        }

        public string ComputeMultiHashFiles(string[] file2Hash, OutputFormat outputFormat, byte[] key, params HashAlgoMethod[] hashMethod)
        {
            return ComputeMultiHashFiles(Converter.String2FileInfo(file2Hash), outputFormat, key, hashMethod);
        }

        #endregion


        private HashAlgorithm[] ConstructHashers(HashAlgoMethod[] hashMethod, byte[] key)
        {
            // An empty method list gives an empty hasher array, and that is what the combined
            // hasher receives.
            var hashers = new HashAlgorithm[hashMethod.Length];

            for (int i = 0; i < hashMethod.Length; i++)
            {
                hashers[i] = GetHashAlgorithm(hashMethod[i], key);
            }

            return hashers;
        }
        #endregion

        #region Format routines

        private static string FormatHash(byte[] bytOut, OutputFormat outputFormat)
        {
            switch (outputFormat)
            {
                case OutputFormat.Base32:
                    return Base32.ToBase32String(bytOut).ToUpper();
                case OutputFormat.Base64:
                    return Convert.ToBase64String(bytOut);
                case OutputFormat.Hex:
                    return Encoding.ASCII.GetString(Hex.Encode(bytOut)).ToUpper();
            }

            // Reached only for an OutputFormat value with no case. The result is Base64 that is
            // not converted to upper case.
            return Convert.ToBase64String(bytOut, 0, bytOut.Length);
        }

        #endregion
    }
}
