/*
 * Exception for GroupWise mail processing; it carries an EnumDSSMailResult code, which is passed
 * unchanged to SOLLATRAMailException.
 */
namespace DSS.Mail.GroupWise
{
    /// <summary>
    /// GroupWise 处理的异常（结果代码）
    /// </summary>
    sealed class SOLLATRAMailGWException : SOLLATRAMailException
    {
        public SOLLATRAMailGWException(EnumDSSMailResult eErr)
            : base(eErr)
        {
        }
    }
}
