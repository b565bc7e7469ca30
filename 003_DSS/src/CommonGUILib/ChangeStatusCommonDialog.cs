using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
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
			foreach (string process in FirstNames(typeof(DictationProcess)))
			{
				comboProcess.Items.Add(process);
			}
			comboStatus.SetBounds(10, 40, 280, 20);
			comboStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (string status in FirstNames(typeof(DictationStatus)))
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
					selected.Process = (DictationProcess)Enum.Parse(typeof(DictationProcess), (string)comboProcess.SelectedItem);
				}
				if (comboStatus.SelectedItem != null)
				{
					selected.Status = (DictationStatus)Enum.Parse(typeof(DictationStatus), (string)comboStatus.SelectedItem);
				}
				return selected;
			}
		}

		/// <summary>値ごとに最初に書かれた名前(同じ値の別名は並べない)。</summary>
		private static List<string> FirstNames(Type type)
		{
			List<string> names = new List<string>();
			List<object> values = new List<object>();
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				object value = field.GetValue(null);
				if (!values.Contains(value))
				{
					values.Add(value);
					names.Add(field.Name);
				}
			}
			return names;
		}
	}
}
