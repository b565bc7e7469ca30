/*
 * Offers two radio buttons labelled by the caller and reports which one was chosen through
 * SelectButton after the dialog closes with OK or Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// 2つの選択肢からラジオボタンで1つ選ぶダイアログ
	/// </summary>
	public class GeneralSelectDialog : Form
	{
		public enum SelectType
		{
			Main,
			Sub
		}

		private readonly RadioButton radioMain = new RadioButton();
		private readonly RadioButton radioSub = new RadioButton();
		private readonly Button buttonOK = new Button();
		private readonly Button buttonCancel = new Button();

		public GeneralSelectDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(300, 110);
			radioMain.SetBounds(10, 10, 280, 20);
			// Main starts checked, and both radio buttons share one container so checking one
			// unchecks the other; SelectButton therefore returns Main unless Sub is chosen.
			radioMain.Checked = true;
			radioSub.SetBounds(10, 40, 280, 20);
			buttonOK.SetBounds(120, 75, 80, 25);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonCancel.SetBounds(210, 75, 80, 25);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { radioMain, radioSub, buttonOK, buttonCancel });
		}

		/// <summary>
		/// The button texts stay empty until the caller sets them.
		/// </summary>
		public string MainRadioButtonText
		{
			get { return radioMain.Text; }
			set { radioMain.Text = value; }
		}

		public string SubRadioButtonText
		{
			get { return radioSub.Text; }
			set { radioSub.Text = value; }
		}

		public SelectType SelectButton
		{
			get { return radioSub.Checked ? SelectType.Sub : SelectType.Main; }
		}
	}
}
