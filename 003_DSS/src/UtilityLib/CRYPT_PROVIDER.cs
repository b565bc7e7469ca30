namespace DSS.UtilityLib
{
    /// <summary>
    /// CryptAcquireContext のプロバイダの種類。
    /// </summary>
    public enum CRYPT_PROVIDER : uint
    {
        PROV_RSA_FULL = 1
    }
}
