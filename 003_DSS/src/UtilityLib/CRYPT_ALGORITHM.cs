namespace DSS.UtilityLib
{
    /// <summary>
    /// CryptoAPI のアルゴリズム ID (鍵ペアの種類も含む)。
    /// </summary>
    public enum CRYPT_ALGORITHM : uint
    {
        AT_KEYEXCHANGE = 1,
        AT_SIGNATURE = 2,
        CALG_MD5 = 0x00008003,
        CALG_RC4 = 0x00006801
    }
}
