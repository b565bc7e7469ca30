using DSS.Mail;
using DSS.Mail.Mapi;

namespace DSS.Log
{
	/// <summary>
	/// Simple MAPI でログファイルを添付した新規メールをメーラーで開きます（宛先はユーザーが入力して送信）。
	/// </summary>
	public class DSSLogMailMapi
	{
		/// <summary>
		/// EnumEMailNormal (0) when the mail was opened.
		/// </summary>
		public EnumDSSMailResult SendMail(DSSLogMailParam param)
		{
			return MapiSendMailDialog.Open(string.Empty, string.Empty, param.attachFileList ?? new string[0]);
		}
	}
}
