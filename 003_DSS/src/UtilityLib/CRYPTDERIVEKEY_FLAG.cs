namespace DSS.UtilityLib
{
    /// <summary>
    /// CryptDeriveKey のフラグ (上位 16 ビットは鍵長、0 で既定長)。
    /// </summary>
    public enum CRYPTDERIVEKEY_FLAG : uint
    {
        Zero = 0,
        CRYPT_EXPORTABLE = 0x00000001,
        CRYPT_NO_SALT = 0x00000010
    }
}
