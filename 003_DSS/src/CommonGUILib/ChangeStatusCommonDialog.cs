/*
 * Shows a fixed-size dialog for picking a dictation process and one of the statuses allowed for
 * it, and returns the chosen pair. The selectable table drives both combo boxes. The process combo
 * lists its keys in order, and each time the process selection changes, FillStatus refills the
 * status combo from that entry's array. Because of this, combo indexes map straight back into the
 * table. Display text comes from the glossary when an ID is mapped, and from the enum member name
 * otherwise. Callers may preset a pair through SelectProcessStatus after construction and read the
 * chosen pair back the same way once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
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
			/// <summary>
			/// Both fields stay at their enum default when the matching combo box has no selection,
			/// because the getter only assigns them for a selected row.
			/// </summary>
			public DictationProcess Process;
			public DictationStatus Status;
		}

		/// <summary>工程の表示文字列の用語集 ID (用語集に文字列のある工程)</summary>
		private static readonly Dictionary<DictationProcess, int> processTexts = new Dictionary<DictationProcess, int>
		{
			{ DictationProcess.None, 1127 }, { DictationProcess.VoiceRecognition, 1169 }, { DictationProcess.Delete, 1297 },
		};

		/// <summary>状態の表示文字列の用語集 ID: 未着手・作業中・完了と、口述 XML の履歴表示の状態</summary>
		private static readonly Dictionary<DictationStatus, int> statusTexts = new Dictionary<DictationStatus, int>
		{
			{ DictationStatus.NonInspection, 1128 }, { DictationStatus.Inprogress, 1039 }, { DictationStatus.Finished, 1158 },
			{ DictationStatus.None, 1127 }, { DictationStatus.Secret, 1570 }, { DictationStatus.Encrypted, 1571 },
			{ DictationStatus.Clear, 1015 }, { DictationStatus.ClearEncrypt, 1927 }, { DictationStatus.Indicate, 1562 },
			{ DictationStatus.Sent, 2397 },
		};

		/// <summary>
		/// ダイアログで選べる工程と、その工程で選べる状態: コマンド実行可否の表 (ValidateExecuteCommand) の知る組。
		/// 工程なし (録音の読み込み) は一覧がヘッダから読む状態。
		/// </summary>
		private static readonly KeyValuePair<DictationProcess, DictationStatus[]>[] selectable =
		{
			new KeyValuePair<DictationProcess, DictationStatus[]>(DictationProcess.None, new[] { DictationStatus.NonInspection, DictationStatus.InspectionOK, DictationStatus.InspectionPause, DictationStatus.None }),
			new KeyValuePair<DictationProcess, DictationStatus[]>(DictationProcess.Recording, new[] { DictationStatus.Midway, DictationStatus.Recoreded, DictationStatus.SendingIntray }),
			new KeyValuePair<DictationProcess, DictationStatus[]>(DictationProcess.Transcription, new[] { DictationStatus.NotStarted, DictationStatus.ExameInProgress, DictationStatus.Done }),
			new KeyValuePair<DictationProcess, DictationStatus[]>(DictationProcess.VoiceRecognition, new[] { DictationStatus.NotStarted, DictationStatus.ExameInProgress, DictationStatus.InTray, DictationStatus.Done }),
			new KeyValuePair<DictationProcess, DictationStatus[]>(DictationProcess.Sending, new[] { DictationStatus.ExameInProgress, DictationStatus.InTray, DictationStatus.Done, DictationStatus.Sent }),
			new KeyValuePair<DictationProcess, DictationStatus[]>(DictationProcess.Delete, new[] { DictationStatus.Done }),
		};

		private readonly Label labelProcess = new Label();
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
			labelProcess.SetBounds(10, 13, 80, 20);
			labelProcess.Text = Glossary.GetString(8015);
			labelStatus.SetBounds(10, 43, 80, 20);
			labelStatus.Text = Glossary.GetString(8004);
			comboProcess.SetBounds(100, 10, 190, 20);
			comboProcess.DropDownStyle = ComboBoxStyle.DropDownList;
			// Items are added in the order of selectable, so a process combo index is also an
			// index into that array, which the getter, the setter and FillStatus all rely on.
			foreach (KeyValuePair<DictationProcess, DictationStatus[]> process in selectable)
			{
				comboProcess.Items.Add(GetProcessText(process.Key));
			}
			// The handler is attached before the first selection below, so selecting index 0 at
			// the end of the constructor already fills the status list.
			comboProcess.SelectedIndexChanged += delegate { FillStatus(); };
			comboStatus.SetBounds(100, 40, 190, 20);
			comboStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			buttonOK.SetBounds(120, 75, 80, 25);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonCancel.SetBounds(210, 75, 80, 25);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { labelProcess, labelStatus, comboProcess, comboStatus, buttonOK, buttonCancel });
			// selectable always has entries, so the first process is selected and its statuses are
			// listed before the dialog is shown.
			if (comboProcess.Items.Count > 0)
			{
				comboProcess.SelectedIndex = 0;
			}
		}

		/// <summary>選ばれた工程で選べる状態を並べ、最初を選ぶ</summary>
		private void FillStatus()
		{
			// Clearing first drops the previous process's statuses so only the newly selected
			// process's entries remain.
			comboStatus.Items.Clear();
			foreach (DictationStatus status in selectable[comboProcess.SelectedIndex].Value)
			{
				comboStatus.Items.Add(GetStatusText(status));
			}
			// Every entry in selectable has at least one status, so index 0 always exists; for
			// example, choosing Delete leaves the single item Done.
			comboStatus.SelectedIndex = 0;
		}

		/// <summary>選ばれた工程と状態 (設定すると、選べる組ならそれを選んで開く)</summary>
		public ProcessStatus SelectProcessStatus
		{
			get
			{
				// A new object is built on every read, so changing it afterwards does not change
				// the dialog.
				ProcessStatus selected = new ProcessStatus();
				if (comboProcess.SelectedIndex >= 0)
				{
					selected.Process = selectable[comboProcess.SelectedIndex].Key;
				}
				if (comboStatus.SelectedIndex >= 0)
				{
					// The status index is looked up in the array of the currently selected
					// process, matching how FillStatus filled the combo.
					selected.Status = selectable[comboProcess.SelectedIndex].Value[comboStatus.SelectedIndex];
				}
				return selected;
			}
			set
			{
				// A process that is not in selectable leaves both combos unchanged.
				int process = Array.FindIndex(selectable, p => p.Key == value.Process);
				if (process < 0)
				{
					return;
				}
				// Changing the process index raises SelectedIndexChanged, which refills the status
				// combo and selects its first item; if that index is already selected, no event
				// fires and the current list stays.
				comboProcess.SelectedIndex = process;
				int status = Array.IndexOf(selectable[process].Value, value.Status);
				// A status not allowed for the process leaves the existing selection; for example,
				// Sending with Sent gives process index 4 and status index 3.
				if (status >= 0)
				{
					comboStatus.SelectedIndex = status;
				}
			}
		}

		/// <summary>工程の表示文字列 (用語集にない工程は名前)</summary>
		private static string GetProcessText(DictationProcess process)
		{
			int id;
			// Processes without a glossary ID, such as Recording or Transcription, are shown by
			// their enum name.
			return processTexts.TryGetValue(process, out id) ? Glossary.GetString(id) : FirstName(process);
		}

		/// <summary>状態の表示文字列 (用語集にない状態は名前)</summary>
		public static string GetStatusText(DictationStatus status)
		{
			int id;
			// Public, so other code can show a status with the same text as this dialog.
			return statusTexts.TryGetValue(status, out id) ? Glossary.GetString(id) : FirstName(status);
		}

		/// <summary>値に最初に書かれた名前 (同じ値の別名は使わない)</summary>
		private static string FirstName(Enum value)
		{
			// Returns the name of the first public static field whose value equals the given one,
			// so when several enum names share a value, the one listed first by reflection is used
			// rather than whichever ToString picks.
			foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if (field.GetValue(null).Equals(value))
				{
					return field.Name;
				}
			}
			// Reached only when no member has this value, for example an undefined number cast to
			// the enum.
			return value.ToString();
		}
	}
}
