/*
 * Shows one grid row per update module, keyed by the module hash stored in each row's Tag, and
 * lets the user suspend, resume, retry, execute or delete the selected module or change Model
 * options. The public Model_ methods feed changes in through Update. Update finds or creates the
 * row with GetRow, fills it with SetRow, adds it if new and then recomputes the buttons with
 * UpdateButtons. Button handlers pass the hash from GetSelectedItem to Model. A timer started on
 * Load, and SetRow itself, advance one shared animation index whose frame goes into the status
 * cell of each downloading row. A user close hides the form instead of closing it, so the same
 * instance and its rows can be shown again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using DSS.UpdateManagerLibrary;
using DSS.GUIResourceLib;
using GUIResourceLib = DSS.GUIResourceLib;

namespace UpdateManager
{
	/// <summary>
	/// モジュールリストダイアログ
	/// </summary>
	public class ModuleListForm : UpdateManagerForm
	{
		// ダウンロード中アニメーションアイコンの数
		private const int ANIMATION_ICON_COUNT = 16;
		
		// アニメーションインデックス
		private int _animationIndex;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelSelectExecutableProgram;
		private System.Windows.Forms.DataGridView gdvModuleList;
		private System.Windows.Forms.Button btnSuspend;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnExecute;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnOptions;
		private System.Windows.Forms.Button btnResume;
		private System.Windows.Forms.Button btnRetry;

		/// <summary>
		/// Columns are used only through their Index to address cells: Status holds an Icon,
		/// ModuleName a package name plus a side icon kept in the cell Tag, Version a version
		/// string and Progress the raw progress value.
		/// </summary>
		private System.Windows.Forms.DataGridViewImageColumn Status;
		private System.Windows.Forms.DataGridViewTextBoxColumn ModuleName;
		private System.Windows.Forms.DataGridViewTextBoxColumn Version;
		private System.Windows.Forms.DataGridViewTextBoxColumn Progress;
		/// <summary>
		/// The timer is enabled only in the Load handler, and InitializeComponent sets no Interval,
		/// so the Timer default applies.
		/// </summary>
		private System.Windows.Forms.Timer animTimer;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ModuleListForm()
		{
			// The first frame fetched is index 1, not 0, because GetNextDownloadingAnimationIcon
			// increments before it reads.
			_animationIndex = 0;
			InitializeComponent();
		}
		
		#region イベントハンドラ
		/// <summary>
		/// ロードイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ModuleListForm_Load(object sender, System.EventArgs e)
		{
            // Captions replace the designer placeholders such as "label1"; btnRetry and the
            // Progress header "%" keep their designer texts.
            this.Text							= Glossary.GetString(GUIResourceLib.ResourceCode.CapUpdateManager);
            labelSelectExecutableProgram.Text	= Glossary.GetString(GUIResourceLib.ResourceCode.CapSelectExecutableProgram);
            btnSuspend.Text						= Glossary.GetString(GUIResourceLib.ResourceCode.CapSuspend);
            btnClose.Text						= Glossary.GetString(GUIResourceLib.ResourceCode.CapClose);
            btnExecute.Text						= Glossary.GetString(GUIResourceLib.ResourceCode.CapExecute);
            btnDelete.Text						= Glossary.GetString(GUIResourceLib.ResourceCode.CapDelete);
            btnOptions.Text						= Glossary.GetString(GUIResourceLib.ResourceCode.CapOptions);
            btnResume.Text						= Glossary.GetString(GUIResourceLib.ResourceCode.CapResume);
            Status.HeaderText					= Glossary.GetString(GUIResourceLib.ResourceCode.CapStatus);
            ModuleName.HeaderText				= Glossary.GetString(GUIResourceLib.ResourceCode.CapModuleName);
            Version.HeaderText					= Glossary.GetString(GUIResourceLib.ResourceCode.CapVersion);

            this.animTimer.Enabled = true;
		}
		
		/// <summary>
		/// フォームクローズイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ModuleListForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// ユーザー操作のクローズの場合
			if(e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
			{
				// Cancelling only user closes keeps the form and its rows alive; other close
				// reasons fall through and close normally.
				e.Cancel = true;
				
				// ダイアログを隠す。
				this.Hide();
			}
		}
		
		/// <summary>
		/// 閉じるボタンクリックイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Hides rather than closes, so the grid keeps its rows for the next Show.
			this.Hide();
		}

		/// <summary>
		/// Option ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOptions_Click(object sender, System.EventArgs e)
		{
			// The dialog is disposed by using once it returns, and it opens showing the Model's
			// current retry and timeout values.
			using (OptionDialog dlg = new OptionDialog())
			{
				// 現在値を設定
				dlg.MaximumRetries = Model.MaximumResties;
				dlg.RetryDelay = Model.RetryDelay;
				dlg.RequestTimeout = Model.RequestTimeout;

				// Only OK writes back, and all three values go together in one SetOptions call;
				// Cancel leaves the Model as it was.
				if(dlg.ShowDialog() == DialogResult.OK)
				{
					// 更新値を 作用先に設定
					Model.SetOptions(dlg.MaximumRetries, dlg.RetryDelay, dlg.RequestTimeout);
				}
			}
		}

		/// <summary>
		/// The status cells hold Icons (SetRow); Mono's image cell only measures and draws Images, so they are shown as bitmaps.
		/// </summary>
		private void gdvModuleList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			Icon icon = e.Value as Icon;
			if (icon != null)
			{
				// A new Bitmap is made on each formatting pass of an Icon cell, and
				// FormattingApplied stops the grid from converting the value again; non-Icon
				// values pass through untouched.
				e.Value = icon.ToBitmap();
				e.FormattingApplied = true;
			}
		}

		/// <summary>
		/// 選択された行が変わった
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gdvModuleList_SelectionChanged(object sender, System.EventArgs e)
		{
			// Selection changes made by code, such as the one in Model_StatusChanged, also land
			// here and refresh the buttons.
			this.UpdateButtons();
		}
		#endregion
		
		#region 公開メソッド
		/// <summary>
		/// モジュール削除通知
		/// </summary>
		/// <param name="hash"></param>
		public void Model_ModuleDeleted(string hash)
		{
			int max = gdvModuleList.Rows.Count;

			for (int index=0;index<max;index++)
			{
				DataGridViewRow row = gdvModuleList.Rows[index];
				if (row.Tag != null && row.Tag.ToString().Equals(hash))
				{
					// 一致。
					gdvModuleList.Rows.RemoveAt(index);
					// Only the first matching row is removed, and the break is needed because
					// RemoveAt shifts later rows down while max still holds the old count.
					break;
				}
			}
		}

		/// <summary>
		/// モジュールのステータス変更通知
		/// </summary>
		/// <param name="info"></param>
		/// <param name="status"></param>
		/// <param name="failCount"></param>
		/// <param name="end"></param>
		public void Model_StatusChanged(ModuleInformation info, ModuleStatus status, int failCount, bool end)
		{
			// The row is refreshed first, so on a module's first notification the row already
			// exists when the loop below looks for it.
			Update(info);

			// Selecting the row raises SelectionChanged, so the buttons switch at once to Execute
			// for a completed module or Retry for a failed one.
			if( status == ModuleStatus.Completed
			 || status == ModuleStatus.Failed
			  )
			{
				// ダウンロード完了またはエラーの場合には、そのモジュールを選択状態にする。
				string hash = info.Hash;
				foreach(DataGridViewRow row in gdvModuleList.Rows)
				{
					if(row.Tag.ToString().Equals(hash) && row.Selected == false)
					{
						row.Selected = true;
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// ダウンロード中通知
		/// </summary>
		/// <param name="info"></param>
		/// <param name="progress"></param>
		/// <param name="curSize"></param>
		/// <param name="totalSize"></param>
		public void Model_InProgress(ModuleInformation info, int progress, long curSize, long totalSize)
		{
			// Each progress notification refreshes the row from info through Update, which also
			// recomputes the buttons every time.
			Update(info);
		}
		#endregion
		
		#region 非公開メソッド
		/// <summary>
		/// 指定モジュールの表示を更新する
		/// </summary>
		/// <param name="info"></param>
		public void Update(ModuleInformation info)
		{
			// This is a find-or-create step: the row is filled before it is added, so a new row
			// appears already populated.
			DataGridViewRow row = null;

			// 現状
			bool exist = this.GetRow(info.Hash, out row);
			
			this.SetRow(row, info);

			if (!exist)
			{
				// モジュールをリストビューに追加
				gdvModuleList.Rows.Add(row);
			}
			
			// Buttons are recomputed after every update because the module that changed may be the
			// selected one.
			this.UpdateButtons();
		}
		
		/// <summary>
		/// 指定された hash で行を取得する
		/// </summary>
		/// <param name="hash"></param>
		/// <returns></returns>
		private bool GetRow(string hash, out DataGridViewRow row)
		{
			// True means the row is already in the grid; on false, row is a new detached row,
			// never null.
			bool retcode = false;
			row		= null;

			// This is a linear search with exact string comparison of the Tag, and the first match
			// wins.
			foreach (DataGridViewRow check in gdvModuleList.Rows)
			{
				if (check.Tag != null && check.Tag.ToString().Equals(hash))
				{
					row		= check;
					retcode = true;
					break;
				}
			}

			if (row == null)
			{
				row = new DataGridViewRow();
				// CreateCells gives the detached row one cell per grid column, so SetRow can use
				// column Index lookups before the row is added.
				row.CreateCells(gdvModuleList);
				// Every later lookup, deletion and selection finds this module's row through this
				// hash Tag.
				row.Tag = hash;
			}

			return retcode;
		}

		/// <summary>
		/// Row に ModuleInformation 情報を反映する
		/// </summary>
		/// <param name="row"></param>
		/// <param name="info"></param>
		private void SetRow(DataGridViewRow row, ModuleInformation info)
		{
			// ステータス欄 (アイコンセット)
			switch (info.Status)
			{
				// Statuses not listed, such as None, leave the status cell unchanged. The
				// Downloading case also advances the frame index it shares with the timer.
				case ModuleStatus.Completed:		row.Cells[Status.Index].Value = MainForm.Icons.SuccessIcon; break;
				case ModuleStatus.Downloading:	row.Cells[Status.Index].Value = GetNextDownloadingAnimationIcon(); break;
				case ModuleStatus.Failed:	row.Cells[Status.Index].Value = MainForm.Icons.ErrorIcon; break;
				case ModuleStatus.Suspended:	row.Cells[Status.Index].Value = MainForm.Icons.PauseIcon; break;
			}

			// モジュール名 (初回のみ)
			if (row.Cells[ModuleName.Index].Value == null || row.Cells[ModuleName.Index].Value.ToString().Length == 0)
			{
                // The name, icon and padding are set only while the name cell is empty, so the
                // padding grows once per row, not on every update. A module that is neither
                // software nor firmware gets the padding but no icon.
                if(info.IsSoftwareUpdata == true)
                {
                    row.Cells[ModuleName.Index].Tag = Properties.Resources.software;
                }
                else if (info.IsFirmwareUpdata == true)
                {
                    row.Cells[ModuleName.Index].Tag	= Properties.Resources.firmware;
                }

				Padding ppp = row.Cells[ModuleName.Index].Style.Padding;
				// Left padding grows by the row height to reserve a square for the icon drawn in
				// RowPostPaint; with row height 21 and starting padding 0, the text begins 21
				// pixels in.
				row.Cells[ModuleName.Index].Style.Padding = new Padding(ppp.Left + row.Height, ppp.Top, ppp.Right, ppp.Bottom);

				row.Cells[ModuleName.Index].Value = info.PackageName;
			}

			// バージョン (初回のみ)
			if (row.Cells[Version.Index].Value == null || row.Cells[Version.Index].Value.ToString().Length == 0)
			{
				// Version is fixed at first fill, so later values of ModuleVersionString are not
				// shown.
				row.Cells[Version.Index].Value = info.ModuleVersionString;
			}

			// 進捗 (常時設定)
			row.Cells[Progress.Index].Value = info.Progress;
		}

		/// <summary>
		/// ボタンの有効無効を制御する
		/// </summary>
		public void UpdateButtons()
		{
            // With nothing selected, status stays None. Resume is then visible but disabled,
            // and Execute is disabled because the status is not Complete.
            ModuleStatus status = ModuleStatus.None; 
			// Button state combines the selected module's status with the Model-wide IsDownloading
			// and IsExecuting flags.
			ModuleInformation selected = Model.GetModuleInformation(this.GetSelectedItem());

			if(selected != null)
			{
				status	= selected.Status;
			}

			bool downloading	= Model.IsDownloading;
			bool executing		= Model.IsExecuting;

			// 中断／再開の表示切り替え
			btnSuspend.Visible	= (status == ModuleStatus.Downloading)		? true : false;	
			// Suspend, Retry and Resume share the same location, so exactly one is visible.
			// Downloading shows Suspend, Failed shows Retry, and any other status shows
			// Resume.
			btnRetry.Visible	= (status == ModuleStatus.Failed)	? true : false;	
			btnResume.Visible	= (status != ModuleStatus.Downloading
								&& status != ModuleStatus.Failed)
										? true
										: false;

			// Suspend is visible only for Downloading, which implies a selection, so whenever it
			// is visible it is also enabled.
			btnSuspend.Enabled	= (selected != null && status					!= ModuleStatus.Suspended)
										? true
										: false;

			// Retry stays disabled while any download runs, even when the selected module is the
			// failed one.
			btnRetry.Enabled	= (selected != null && downloading	== false)
										? true
										: false;

			// For example, a Suspended module with no download running gets an enabled Resume,
			// while a Completed module shows Resume but disabled.
			btnResume.Enabled	= (selected != null
								&& status					!= ModuleStatus.Downloading
								&& status					!= ModuleStatus.Failed
								&& status					!= ModuleStatus.Completed
								&& downloading				== false)
										? true
										: false;

			// This needs no selection check, because the None default already fails the
			// Completed test.
			btnExecute.Enabled	= (status						== ModuleStatus.Completed
								&& executing					== false)
										? true
										: false;

			// Delete checks the selected module's own IsExecuting, whereas Execute checks the
			// Model-wide flag.
			btnDelete.Enabled	= (selected != null
								&& status					!= ModuleStatus.Downloading
								&& selected.IsExecuting		== false)
										? true
										: false;
		}
		
		/// <summary>
		/// 中断
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSuspend_Click(object sender, System.EventArgs e)
		{
			// Acts on the hash from GetSelectedItem; UpdateButtons keeps this button disabled when
			// there is no selection.
			Model.Suspend(this.GetSelectedItem());
		}
		
		/// <summary>
		/// 再開ハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnResume_Click(object sender, System.EventArgs e)
		{
			Model.Resume(this.GetSelectedItem());
		}

		/// <summary>
		/// Retry
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRetry_Click(object sender, System.EventArgs e)
		{
			Model.Retry(this.GetSelectedItem());
		}

		/// <summary>
		/// 実行ボタンクリックハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnExecute_Click(object sender, System.EventArgs e)
		{
			// Stays false unless a branch below sets it, so an empty selection or a module that is
			// neither software nor firmware does nothing.
			bool	execute_enabled	= false;
			
			// 実行対象となっているモジュールインフォメーション
			string					target_module_hash		= this.GetSelectedItem();
			ModuleInformation		target_module_info		= Model.GetModuleInformation(target_module_hash);

			if( target_module_info != null )
			{
				// ソフトウェアアップデートの場合の実行可能条件は
				// 管理者であり、かつ CSSUpdate が実行されていない。
				if( target_module_info.IsSoftwareUpdata == true )
				{
					// Software updates need admin rights and Model.IsAppRunning false; each failed
					// check shows its own warning and skips Execute.
					if(UpdateManagerCommon.IsAdmin == true)
					{						
						if(Model.IsAppRunning == false)
						{
							execute_enabled = true;
						}
						else
						{
							execute_enabled = false;
							// CSSUpdate実行に伴いアップデートが実行されませんでした。
							MessageBox.Show((IWin32Window)this, Glossary.GetString(GUIResourceLib.ResourceCode.MsgUpdateImpossible2), Glossary.GetString(GUIResourceLib.ResourceCode.CapUpdateManager), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					else
					{
						execute_enabled = false;
						// 管理者権限がありません。アップデートが実行できません。
						MessageBox.Show((IWin32Window)this, Glossary.GetString(GUIResourceLib.ResourceCode.MsgNoAdminLevels2), Glossary.GetString(GUIResourceLib.ResourceCode.CapUpdateManager), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				else if( target_module_info.IsFirmwareUpdata == true )
				{
					// Firmware updates skip both checks.
					execute_enabled = true;
				}
			}

			if(execute_enabled == true)
			{
				Model.Execute(target_module_hash, string.Empty, string.Empty);
			}
		}

		/// <summary>
		/// 削除ハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			string moduleHash		= this.GetSelectedItem();
			DataGridViewRow row		= null;

			// GetRow serves only as an existence test here; if the hash has no row in the grid,
			// nothing is shown or deleted.
			if (this.GetRow(moduleHash, out row) == true)
			{
				// For a module named A at version 1.0 this gives 'A', the Version caption, then
				// 1.0, inserted at {0} of the confirm message.
				string nameversion = String.Format("'{0}' {1} {2}", this.GetSelectedRowText(this.ModuleName.Index), Glossary.GetString(GUIResourceLib.ResourceCode.CapVersion), this.GetSelectedRowText(this.Version.Index));

                DialogResult result = MessageBox.Show((IWin32Window)this, String.Format(Glossary.GetString(GUIResourceLib.ResourceCode.MsgDeleteModuleConfirm), nameversion), Glossary.GetString(GUIResourceLib.ResourceCode.CapUpdateManager), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (result == DialogResult.Yes)
				{
					// This handler does not touch the grid; the row is removed by hash in
					// Model_ModuleDeleted.
					Model.Delete(moduleHash);
				}
			}
		}
		
		/// <summary>
		/// 選択アイテムを取得する
		/// </summary>
		/// <returns></returns>
		private string GetSelectedItem()
		{
			// Exactly one selected row is required; zero rows, or a row without a Tag, gives
			// string.Empty.
			if (gdvModuleList.SelectedRows.Count == 1)
			{
				object	moduleHash = gdvModuleList.SelectedRows[0].Tag;
				
				if (moduleHash != null)
				{
					return moduleHash.ToString();
				}
			}
			
			return string.Empty;
		}

		/// <summary>
		/// 選択行の指定カラムのテキストを取得
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		private string GetSelectedRowText(int col)
		{
			// Only the first selected row is read; an empty string is returned when nothing is
			// selected or the cell value is null.
			string retcode = string.Empty;
			
			// 各セルの取得
			foreach (DataGridViewRow r in gdvModuleList.SelectedRows)
			{
				DataGridViewCell cell = r.Cells[col];
				if (cell == null || cell.Value == null)
				{
					break;
				}

				retcode = cell.Value.ToString();
				break;	
			}
			return retcode;
		}

		/// <summary>
		/// 行がポストペイントされたイベント 
		/// (列 ModuleName に Icon を表示する)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gdvModuleList_RowPostPaint(Object sender, DataGridViewRowPostPaintEventArgs e)
		{
			// Negative indices are skipped because they are not data rows.
			if(e.RowIndex >= 0)
			{
				DataGridViewCell cell	= null;
				Icon cellicon			= null;

				// Any error while fetching the cell or its Tag leaves cell or cellicon null, and
				// the row is then left without an icon.
				try
				{
					cell		= gdvModuleList[ModuleName.Index, e.RowIndex];
					cellicon	= cell.Tag as Icon;
				}
				catch(Exception)
				{
				}

				// Only rows whose name cell Tag holds an Icon set in SetRow get one. A resized
				// copy is made on each paint and disposed after drawing, so the stored Tag icon is
				// never changed.
				if( cell != null && cellicon != null )
				{
					// Graphicsの描画可能範囲情報を退避
					RectangleF clipbakcup = e.Graphics.ClipBounds;

					// アイコンの大きさを調整して再構築。
					cellicon = new Icon(cellicon, cell.Size.Height, cell.Size.Height);

					// 描画用矩形を作成。列 ModuleName のサイズをベースにする
					Rectangle row_rect  = gdvModuleList.GetCellDisplayRectangle(ModuleName.Index, e.RowIndex, true);

					// 描画可能範囲を アイコンが表示されるエリアだけ に限定する。
					e.Graphics.SetClip(row_rect);
					
					// アイコンの左を１ピクセルスペースを開けて、上下は中央に描く。
					e.Graphics.DrawIcon(cellicon, row_rect.Left + 1, row_rect.Top + (cell.Size.Height - cellicon.Height) / 2);

					// 再構築したアイコンを解放する
					cellicon.Dispose();
					
					// 描画可能範囲データなどを戻す
					e.Graphics.SetClip(clipbakcup);
				}
			}
		}

		/// <summary>
		/// ダウンロード中アニメーション
		/// </summary>
		private void AnimationInProgress()
		{
			// One frame is fetched per tick, so all downloading rows animate in step. Modules with
			// no row yet are skipped because GetRow returns false, and any exception ends this
			// tick's pass without a message.
			try
			{
				Icon icon	= this.GetNextDownloadingAnimationIcon();
				foreach (ModuleInformation info in Model.ModuleList)
				{
					if (info.Status == ModuleStatus.Downloading)
					{
						DataGridViewRow row = null;
						if (this.GetRow(info.Hash, out row))
						{
							row.Cells[Status.Index].Value = icon;
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		/// <summary>
		/// ダウンロード中アニメーションの次のアイコンを取得する
		/// </summary>
		/// <returns></returns>
		private Icon GetNextDownloadingAnimationIcon()
		{
			// The index cycles 1, 2 … 15, 0, 1, so MainForm.Icons.AnimIcon needs at least
			// ANIMATION_ICON_COUNT entries. Both SetRow and the timer call this, so each call
			// moves the shared index.
			_animationIndex++;
			if(_animationIndex > (ANIMATION_ICON_COUNT - 1))
			{
				_animationIndex = 0;
			}
			

			return MainForm.Icons.AnimIcon[_animationIndex];
		}

		/// <summary>
		/// アニメーション用タイマー
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void animTimer_Tick(object sender, EventArgs e)
		{
			this.AnimationInProgress();
		}





		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; it owns animTimer, so the timer goes
			// with the form.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labelSelectExecutableProgram = new System.Windows.Forms.Label();
            this.gdvModuleList = new System.Windows.Forms.DataGridView();
            this.Status = new System.Windows.Forms.DataGridViewImageColumn();
            this.ModuleName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Version = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Progress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSuspend = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnExecute = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnOptions = new System.Windows.Forms.Button();
            this.btnResume = new System.Windows.Forms.Button();
            this.btnRetry = new System.Windows.Forms.Button();
            this.animTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gdvModuleList)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSelectExecutableProgram
            // 
            this.labelSelectExecutableProgram.AutoSize = true;
            this.labelSelectExecutableProgram.Location = new System.Drawing.Point(10, 9);
            this.labelSelectExecutableProgram.Name = "labelSelectExecutableProgram";
            this.labelSelectExecutableProgram.Size = new System.Drawing.Size(35, 12);
            this.labelSelectExecutableProgram.TabIndex = 1;
            this.labelSelectExecutableProgram.Text = "label1";
            // 
            // gdvModuleList
            // 
            this.gdvModuleList.AllowUserToAddRows = false;
            this.gdvModuleList.AllowUserToDeleteRows = false;
            this.gdvModuleList.AllowUserToResizeRows = false;
            this.gdvModuleList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gdvModuleList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gdvModuleList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Status,
            this.ModuleName,
            this.Version,
            this.Progress});
            this.gdvModuleList.Location = new System.Drawing.Point(12, 24);
            this.gdvModuleList.MultiSelect = false;
            this.gdvModuleList.Name = "gdvModuleList";
            this.gdvModuleList.ReadOnly = true;
            this.gdvModuleList.RowHeadersVisible = false;
            this.gdvModuleList.RowTemplate.Height = 21;
            this.gdvModuleList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gdvModuleList.Size = new System.Drawing.Size(524, 143);
            this.gdvModuleList.TabIndex = 2;
            this.gdvModuleList.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.gdvModuleList_RowPostPaint);
            this.gdvModuleList.SelectionChanged += new System.EventHandler(this.gdvModuleList_SelectionChanged);
            this.gdvModuleList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gdvModuleList_CellFormatting);
            // 
            // Status
            // 
            this.Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Width = 44;
            // 
            // ModuleName
            // 
            this.ModuleName.HeaderText = "Module Name";
            this.ModuleName.Name = "ModuleName";
            this.ModuleName.ReadOnly = true;
            // 
            // Version
            // 
            this.Version.HeaderText = "Version";
            this.Version.Name = "Version";
            this.Version.ReadOnly = true;
            // 
            // Progress
            // 
            this.Progress.HeaderText = "%";
            this.Progress.Name = "Progress";
            this.Progress.ReadOnly = true;
            // 
            // btnSuspend
            // 
            this.btnSuspend.Location = new System.Drawing.Point(12, 173);
            this.btnSuspend.Name = "btnSuspend";
            this.btnSuspend.Size = new System.Drawing.Size(100, 23);
            this.btnSuspend.TabIndex = 3;
            this.btnSuspend.Text = "Suspend";
            this.btnSuspend.UseVisualStyleBackColor = true;
            this.btnSuspend.Click += new System.EventHandler(this.btnSuspend_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(436, 173);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnExecute
            // 
            this.btnExecute.Location = new System.Drawing.Point(118, 173);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(100, 23);
            this.btnExecute.TabIndex = 6;
            this.btnExecute.Text = "Execute";
            this.btnExecute.UseVisualStyleBackColor = true;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(224, 173);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 23);
            this.btnDelete.TabIndex = 7;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnOptions
            // 
            this.btnOptions.Location = new System.Drawing.Point(330, 173);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(100, 23);
            this.btnOptions.TabIndex = 8;
            this.btnOptions.Text = "Options";
            this.btnOptions.UseVisualStyleBackColor = true;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btnResume
            // 
            this.btnResume.Location = new System.Drawing.Point(12, 173);
            this.btnResume.Name = "btnResume";
            this.btnResume.Size = new System.Drawing.Size(100, 23);
            this.btnResume.TabIndex = 4;
            this.btnResume.Text = "Resume";
            this.btnResume.UseVisualStyleBackColor = true;
            this.btnResume.Click += new System.EventHandler(this.btnResume_Click);
            // 
            // btnRetry
            // 
            this.btnRetry.Location = new System.Drawing.Point(12, 173);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(100, 23);
            this.btnRetry.TabIndex = 5;
            this.btnRetry.Text = "Retry";
            this.btnRetry.UseVisualStyleBackColor = true;
            this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // animTimer
            // 
            this.animTimer.Tick += new System.EventHandler(this.animTimer_Tick);
            // 
            // ModuleListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 208);
            this.Controls.Add(this.btnRetry);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnExecute);
            this.Controls.Add(this.btnOptions);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnResume);
            this.Controls.Add(this.btnSuspend);
            this.Controls.Add(this.gdvModuleList);
            this.Controls.Add(this.labelSelectExecutableProgram);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModuleListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ModuleListForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ModuleListForm_FormClosing);
            this.Load += new System.EventHandler(this.ModuleListForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gdvModuleList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
