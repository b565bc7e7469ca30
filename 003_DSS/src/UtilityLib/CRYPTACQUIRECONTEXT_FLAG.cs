/*
 * Values for the last argument of Win32.CryptAcquireContext; Zero requests no special behaviour.
 */
namespace DSS.UtilityLib
{
    /// <summary>
    /// CryptAcquireContext のフラグ。
    /// </summary>
    public enum CRYPTACQUIRECONTEXT_FLAG : uint
    {
        Zero = 0,
        CRYPT_NEWKEYSET = 0x00000008,
        CRYPT_VERIFYCONTEXT = 0xF0000000
    }
}
