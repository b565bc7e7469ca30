/*
 * Builds a fixed-size modal form that asks what to do with a DSS file of another license. The user
 * can import it or skip it, either for this file or for all files, or cancel. AddButton wires each
 * button to store its choice and set DialogResult: Cancel maps to DialogResult.Cancel and every
 * other choice maps to OK. TransformForSingleDictation hides the two "all" buttons when only one
 * file is involved. GetUserSelection is read after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// 他ライセンスのDSSファイルを取り込む時の確認ダイアログ
	/// </summary>
	public class ImportDSSLicenseConfirmationDialog : Form
	{
		/// <summary>利用者の選択</summary>
		public enum ImportNonMinozaDSS
		{
			/// <summary>
			/// Undefined is only the starting value; GetUserSelection reports it as Cancel, so
			/// callers never receive it.
			/// </summary>
			Undefined,
			Apply,
			ApplyImportAll,
			ApplyUnsupportedSkip,
			ApplyUnsupportedSkipAll,
			Cancel
		}

		private readonly Label labelMessage = new Label();
		private readonly Button buttonImport = new Button();
		private readonly Button buttonImportAll = new Button();
		private readonly Button buttonSkip = new Button();
		private readonly Button buttonSkipAll = new Button();
		private readonly Button buttonCancel = new Button();
		private ImportNonMinozaDSS selection = ImportNonMinozaDSS.Undefined;

		public ImportDSSLicenseConfirmationDialog(string fileName)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(480, 110);
			Text = fileName;
			labelMessage.SetBounds(10, 10, 460, 50);
			labelMessage.Text = fileName;
			// Buttons sit in one row at y 75 and are 88 pixels wide, each starting 92 pixels after
			// the previous one, which leaves a 4-pixel gap.
			AddButton(buttonImport, "Import", 10, ImportNonMinozaDSS.Apply);
			AddButton(buttonImportAll, "Import all", 102, ImportNonMinozaDSS.ApplyImportAll);
			AddButton(buttonSkip, "Skip", 194, ImportNonMinozaDSS.ApplyUnsupportedSkip);
			AddButton(buttonSkipAll, "Skip all", 286, ImportNonMinozaDSS.ApplyUnsupportedSkipAll);
			AddButton(buttonCancel, "Cancel", 378, ImportNonMinozaDSS.Cancel);
			Controls.Add(labelMessage);
		}

		private void AddButton(Button button, string text, int x, ImportNonMinozaDSS value)
		{
			button.SetBounds(x, 75, 88, 25);
			button.Text = text;
			button.Click += delegate
			{
				selection = value;
				// On a form shown modally, setting DialogResult closes it, so the handler needs no
				// explicit Close.
				DialogResult = value == ImportNonMinozaDSS.Cancel ? DialogResult.Cancel : DialogResult.OK;
			};
			Controls.Add(button);
		}

		/// <summary>
		/// 1件だけ取り込む時の表示にする (「すべて」の選択肢を隠す)
		/// </summary>
		public void TransformForSingleDictation()
		{
			buttonImportAll.Visible = false;
			buttonSkipAll.Visible = false;
		}

		/// <summary>選択結果 (閉じるボタンで閉じた場合は Cancel)</summary>
		public ImportNonMinozaDSS GetUserSelection()
		{
			return selection == ImportNonMinozaDSS.Undefined ? ImportNonMinozaDSS.Cancel : selection;
		}
	}
}
