using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// 工程と状態を選ぶダイアログ
	/// </summary>
	public class ChangeStatusCommonDialog : Form
	{
		/// <summary>選ばれた工程と状態</summary>
		public class ProcessStatus
		{
			public DictationProcess Process;
			public DictationStatus Status;
		}

		private readonly ComboBox comboProcess = new ComboBox();
		private readonly ComboBox comboStatus = new ComboBox();
		private readonly Button buttonOK = new Button();
		private readonly Button buttonCancel = new Button();
		private readonly OptionManagement.OptionManager optionManager;

		public ChangeStatusCommonDialog(OptionManagement.OptionManager optionManager)
		{
			this.optionManager = optionManager;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(300, 110);
			comboProcess.SetBounds(10, 10, 280, 20);
			comboProcess.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (DictationProcess process in Enum.GetValues(typeof(DictationProcess)))
			{
				comboProcess.Items.Add(process);
			}
			comboStatus.SetBounds(10, 40, 280, 20);
			comboStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (DictationStatus status in Enum.GetValues(typeof(DictationStatus)))
			{
				comboStatus.Items.Add(status);
			}
			buttonOK.SetBounds(120, 75, 80, 25);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonCancel.SetBounds(210, 75, 80, 25);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { comboProcess, comboStatus, buttonOK, buttonCancel });
			if (comboProcess.Items.Count > 0)
			{
				comboProcess.SelectedIndex = 0;
			}
			if (comboStatus.Items.Count > 0)
			{
				comboStatus.SelectedIndex = 0;
			}
		}

		public ProcessStatus SelectProcessStatus
		{
			get
			{
				ProcessStatus selected = new ProcessStatus();
				if (comboProcess.SelectedItem != null)
				{
					selected.Process = (DictationProcess)comboProcess.SelectedItem;
				}
				if (comboStatus.SelectedItem != null)
				{
					selected.Status = (DictationStatus)comboStatus.SelectedItem;
				}
				return selected;
			}
		}
	}
}
