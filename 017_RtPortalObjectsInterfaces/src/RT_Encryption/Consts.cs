/*
 * Defines three encryption-key slot indices and Windows CryptoAPI values, building each algorithm
 * ID by OR-ing class, type and sub-ID bit fields.
 */
namespace RT_Encryption
{
    public class Consts
    {
        /// <summary>
        /// Matches the three indices below (0 to 2); a new slot needs both a new index and a larger
        /// count.
        /// </summary>
        public const int cEncryptionKeyCount = 3;
        public const int cClientServerKeyIndex = 0;
        public const int cActivationKeyIndex = 1;
        public const int cLicenseeDetailsKeyIndex = 2;

        //Contants that can also be found in Wincrypt.h
        public const string DLLName = "advapi32.dll";
        public const int ALG_TYPE_ANY = (0);
        public const int ALG_SID_MD5 = 3;
        public const int ALG_SID_3DES_112 = 9;
        public const int ALG_TYPE_BLOCK = (3 << 9);
        public const int ALG_CLASS_DATA_ENCRYPT = (3 << 13);
        public const int ALG_CLASS_HASH = (4 << 13);
        /// <summary>
        /// Traced: (4 &lt;&lt; 13) is 32768, OR 0 OR 3 gives 32771 (0x8003).
        /// </summary>
        public const int CALG_MD5 = (ALG_CLASS_HASH | ALG_TYPE_ANY | ALG_SID_MD5);
        /// <summary>
        /// Traced: 24576 OR 1536 OR 9 gives 26121 (0x6609).
        /// </summary>
        public const int CALG_3DES_112 = (ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_BLOCK | ALG_SID_3DES_112);

        public const int AT_SIGNATURE = 2;

        public const int PUBLICKEYBLOB = 0x6;
        public const int PRIVATEKEYBLOB = 0x7;
        public const int PLAINTEXTKEYBLOB = 0x8;

        public const int CRYPT_EXPORTABLE = 1;
    }
}
