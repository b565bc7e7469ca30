using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DSS.GUIResourceLib;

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

		/// <summary>工程の表示文字列の用語集 ID (口述 XML の履歴表示と同じ)</summary>
		private static readonly Dictionary<DictationProcess, int> processTexts = new Dictionary<DictationProcess, int>
		{
			{ DictationProcess.In, 1139 }, { DictationProcess.Ready, 1128 }, { DictationProcess.Work, 1039 }, { DictationProcess.Completed, 1158 },
			{ DictationProcess.Save, 1169 }, { DictationProcess.Error, 1451 }, { DictationProcess.Deleted, 1678 }, { DictationProcess.Sent, 2397 },
		};

		/// <summary>状態の表示文字列の用語集 ID: 未着手・作業中・完了と、口述 XML の履歴表示の状態</summary>
		private static readonly Dictionary<DictationStatus, int> statusTexts = new Dictionary<DictationStatus, int>
		{
			{ DictationStatus.NonInspection, 1128 }, { DictationStatus.Inprogress, 1039 }, { DictationStatus.Finished, 1158 },
			{ DictationStatus.None, 1127 }, { DictationStatus.Secret, 1570 }, { DictationStatus.Encrypted, 1571 },
			{ DictationStatus.Clear, 1015 }, { DictationStatus.ClearEncrypt, 1927 }, { DictationStatus.Indicate, 1562 },
		};

		/// <summary>ダイアログで選べる状態</summary>
		private static readonly DictationStatus[] selectableStatus = { DictationStatus.NonInspection, DictationStatus.Inprogress, DictationStatus.Finished };

		private readonly List<DictationProcess> processes = new List<DictationProcess>(processTexts.Keys);
		private readonly Label labelStatus = new Label();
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
			Text = Glossary.GetStringReplace(1069);
			labelStatus.SetBounds(10, 13, 80, 20);
			labelStatus.Text = Glossary.GetString(8004);
			comboProcess.SetBounds(100, 10, 190, 20);
			comboProcess.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (DictationProcess process in processes)
			{
				comboProcess.Items.Add(GetProcessText(process));
			}
			comboStatus.SetBounds(100, 40, 190, 20);
			comboStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (DictationStatus status in selectableStatus)
			{
				comboStatus.Items.Add(GetStatusText(status));
			}
			buttonOK.SetBounds(120, 75, 80, 25);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonCancel.SetBounds(210, 75, 80, 25);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { labelStatus, comboProcess, comboStatus, buttonOK, buttonCancel });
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
				if (comboProcess.SelectedIndex >= 0)
				{
					selected.Process = processes[comboProcess.SelectedIndex];
				}
				if (comboStatus.SelectedIndex >= 0)
				{
					selected.Status = selectableStatus[comboStatus.SelectedIndex];
				}
				return selected;
			}
		}

		/// <summary>工程の表示文字列 (用語集にない工程は名前)</summary>
		private static string GetProcessText(DictationProcess process)
		{
			int id;
			return processTexts.TryGetValue(process, out id) ? Glossary.GetString(id) : process.ToString();
		}

		/// <summary>状態の表示文字列 (用語集にない状態は名前)</summary>
		public static string GetStatusText(DictationStatus status)
		{
			int id;
			return statusTexts.TryGetValue(status, out id) ? Glossary.GetString(id) : status.ToString();
		}
	}
}
