/*
 * Declares an empty sealed class with no members.
 */
namespace DSS.Mail.EMail
{
    sealed class StrConv
    {
    }
}
