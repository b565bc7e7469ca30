namespace DSS.UtilityLib
{
    /// <summary>
    /// CryptHashData のフラグ。
    /// </summary>
    public enum CRYPTHASHDATA_FLAG : uint
    {
        Zero = 0
    }
}
