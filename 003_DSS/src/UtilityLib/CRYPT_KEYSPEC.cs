namespace DSS.UtilityLib
{
    /// <summary>
    /// CryptGetUserKey の鍵の種類。
    /// </summary>
    public enum CRYPT_KEYSPEC : uint
    {
        AT_KEYEXCHANGE = 1,
        AT_SIGNATURE = 2
    }
}
