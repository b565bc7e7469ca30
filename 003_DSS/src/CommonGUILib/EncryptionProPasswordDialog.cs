using OptionManagement;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// DSS Pro 形式用の暗号化パスワード入力ダイアログ (方式は Pro 固定)
	/// </summary>
	public class EncryptionProPasswordDialog : EncryptionPasswordDialog
	{
		public EncryptionProPasswordDialog()
		{
			comboFormat.Items.Clear();
			comboFormat.Items.Add(EncryptionFormatType.High);
			comboFormat.SelectedIndex = 0;
			comboFormat.Enabled = false;
		}
	}
}
