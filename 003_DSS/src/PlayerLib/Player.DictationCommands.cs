/*
 * Implements the dictation commands of Player: opening an existing dictation to play or edit,
 * preparing one without loading controls, creating a new recording target, saving, closing one or
 * all players, decrypting, cancelling, and starting playback or recording. The open paths check
 * their input and close whatever is open. They then fill the shared fields objOpenDictation,
 * mainFile, commentFile, openMode, tempPotision and tempDuration. Finally they either run
 * OpenProcess or arm timerOpen, leaving playerState at Loading. Play and Rec finish a pending open
 * themselves before acting, and CloseDictation resets all of that state, with update events raised
 * after each change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using DSS.CFAWrapperLib;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.FolderLib;
using DSS.UtilityLib;
using DSS.WorkflowLib;

namespace DSS.PlayerLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// 再生ライブラリのクラスです。
	/// </summary>
	public sealed partial class Player : IDisposable
	{
		#region パブリック メソッド宣言

		/// <summary>指定のディクテーションをオープンします。</summary>
		/// <param name="source">オープンするディクテーション</param>
		/// <param name="password">パスワード</param>
		/// <param name="mode">オープンモード</param>
		/// <param name="sync">オープンをする際に終了まで待機するか否か（false: 待たない,  true:  待つ）</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		public ResultCode OpenDictation(DictationReference source, string password, OpenMode mode, bool sync)
		{
			// メソッドが呼び出し済みの場合
			if (disposed)
			{
				// インスタンスが廃棄されている旨をログに記録する
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorObjectDisposed.ToString());
				return ResultCode.ErrorObjectDisposed;
			}

			// A null source is refused before any file access, since every later step reads its
			// paths.
			if (source == null)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorParameter.ToString());
				return ResultCode.ErrorParameter;
			}

			// NotOpen is not a mode to open into; it is the value CloseDictation leaves in
			// openMode.
			if (mode == OpenMode.NotOpen)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorOpenMode.ToString());
				return ResultCode.ErrorOpenMode;
			}

			// A refusal by the execution gate is logged as a warning rather than an error.
			if (!IsExecuteOpenDictation())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ErrorExecutionRestriction.ToString());
				return ResultCode.ErrorExecutionRestriction;
			}

			//
			// 2007/01/17 ディレクトリの存在とオンラインをチェックする処理起動に処理フローを見直し
			//
			if (!FolderAccessChecker.GetInstance().IsOnline(source.FolderPath))
			{
				// The folder is checked before the file, so an offline folder yields
				// TargetNotAccessible rather than ErrorFileNotFound.
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.TargetNotAccessible.ToString());
				return ResultCode.TargetNotAccessible;
			}

			// デバイスフォルダ上のファイルかどうかでファイル存在確認方法を分ける
			bool isDeviceFolder = FileOperation.IsDeviceFolder(source.FilePath);
			// Only a device-folder file in a VPN remote session is checked through
			// ClientDeviceFile. Every other path, including a device folder outside VPN mode, uses
			// File.Exists.
			bool deviceFolderOnline = isDeviceFolder && RemoteSession.IsVpnMode;
			bool isExist = false;
			if (deviceFolderOnline)
			{
				isExist = ClientDeviceFile.Exists(source.FilePath);
			}
			else
			{
				isExist = File.Exists(source.FilePath);
			}

			if (!isExist)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorFileNotFound.ToString());
				return ResultCode.ErrorFileNotFound;
			}

			// The password never reaches the log: a non-empty one is masked, and a null or empty
			// one is logged as empty.
			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(source.FilePath, string.IsNullOrEmpty(password) ? string.Empty : "********", mode));

			// 強制排他エラーが発生したファイルと再度開くファイルが同じかチェックする
			bool bReopen = false;
			// A forced-lock failure recorded by Play is consumed on the next open, whatever file
			// that open is for. bReopen is set only when the same path is reopened, so the saved
			// position is restored just once.
			if (bMutexError && mutexEDictation != null)
			{
				if (mutexEDictation.FilePath == source.FilePath)
				{
					bReopen = true;
				}
				bMutexError = false;
				mutexEDictation = null;
			}

			// position stays 0 unless the same file moves from Prepare to Play, and a 0 here means
			// no position is carried over.
			int position = 0;
			// Same file already open: Play over Play returns at once, without closing it or firing
			// events. Prepare to Play carries the current position over, and any other pair
			// reopens from the start.
			if (objOpenDictation != null && objOpenDictation.FilePath == source.FilePath)
			{
				if (mode == this.openMode && mode == OpenMode.Play)
				{
					return ResultCode.SUCCESS;
				}
				else if (this.OpenMode == OpenMode.Prepare && mode == OpenMode.Play)
				{
					// 準備状態から再生で開く場合は現在の位置を引き継ぐ
					position = this.Position;
				}
			}
			PlayerFilePath main = new PlayerFilePath(source.FilePath);
			// The instruction comment is optional. When FileUtil gives no path for it the comment
			// object is dropped, and later steps test commentFile for null.
			PlayerFilePath comment = new PlayerFilePath(FileUtil.GetInstructionCommentPath(source));
			if (comment.CurrentPath == null)
			{
				comment = null;
			}

			// result starts as UnexpectedError so an early exception still reports failure. The
			// catch replaces only a SUCCESS value, so a specific code such as ErrorAlreadyOpen
			// survives.
			ResultCode result = ResultCode.UnexpectedError;
			// FlgEdit records whether something was open before this call. Update events then fire
			// even after a failed open, so listeners see the close that already happened.
			bool FlgEdit = ((openMode == OpenMode.NotOpen) ? false : true);
			try
			{
				// 開いているディクテーションを閉じる（再生モードの場合は遅延して閉じる）
				if (openMode == OpenMode.Play)
				{
					// A Play-mode dictation is closed with a delay. Events are suppressed here
					// because the block at the end of this method reports the final state.
					CloseDictation(true, false);
				}
				else
				{
					CloseDictation(false, false);
				}

				// オープンモードのチェック
				if (mode == OpenMode.Edit
					|| mode == OpenMode.EditDirect)
				{
					// Edit modes refuse a locked dictation. The throw sends control to the catch,
					// which keeps ErrorAlreadyOpen, but the previous dictation is already closed
					// by then.
					if (source.IsLocked)
					{
						result = ResultCode.ErrorAlreadyOpen;
						throw new Exception();
					}
				}

				// ロック・暗号化チェック
				if (source.IsEncrypted)
				{
					// For an encrypted dictation, the main file and any comment file get the same
					// password as both original and current value.
					main.OriginalPassword = password;

					if (comment != null)
					{
						comment.OriginalPassword = password;
					}

					main.CurrentPassword = main.OriginalPassword;

					if (comment != null)
					{
						comment.CurrentPassword = comment.OriginalPassword;
					}
				}

				// objOpenDictation is a new DictationReference built from the source cast to
				// WorkItemProperties, not the caller's instance. Later same-file checks compare
				// its FilePath.
				objOpenDictation = new DictationReference((WorkItemProperties)source);

				mainFile = main;
				commentFile = comment;
				openMode = mode;

				// 2006/07/03 不具合対応
				// トラック音声の終端から次のトラック音声にオープンしようとした時に、
				// 次のトラック音声オープンに失敗して、トラック音声の終端で止まってしまうのを回避する。
				tempPotision = 0;
				// A carried position is kept only if it lies within the recording. For example,
				// position 5000 with RecordingTime 4000 is dropped, and playback starts at 0.
				if (position != 0 && position > 0 && position <= source.RecordingTime)
				{
					tempPotision = position;
				}


				// 強制排他エラーのため、再度開くファイルとおなじ場合は再生位置を設定する
				if (bReopen)
				{
					// A reopen after the forced-lock error overrides any carried position with the
					// one saved when Play failed. The saved value is then cleared so it is used
					// once.
					tempPotision = this.nPositionAtMutexE;
					this.nPositionAtMutexE = 0;
				}

				tempDuration = source.RecordingTime;

				// playerState stays Loading until the open completes. Play, Rec and
				// InstCommentWaitOpen finish the open themselves when they find this state.
				playerState = PlayerState.Loading;
				GetHeaderInfo(source);
				DateTime now = DateTime.Now;
				TimeSpan span = (now - prevOpenTime);
				// An open that follows the previous one within DelayOpenThreshold ticks is
				// deferred to timerOpen and reported as success at once. Otherwise OpenProcess
				// runs now and waits for completion when sync is true. prevOpenTime is updated on
				// both paths, so quick successive opens keep deferring.
				if (span.Ticks < DelayOpenThreshold)
				{
					timerOpen.Enabled = true;
					result = ResultCode.SUCCESS;
				}
				else
				{
					result = OpenProcess(sync);
				}
				prevOpenTime = now;
			}
			catch (Exception ex)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(),  String.Empty, ex);

				if (result == ResultCode.SUCCESS)
				{
					result = ResultCode.UnexpectedError;
				}
			}

			// 2007/5/22 強制排他エラーは失敗と扱わない（暫定）
			try
			{
				// Listeners are told of the new state when something was closed, when the open
				// succeeded, or when only WarningMutexError came back. A failed open on an idle
				// player raises nothing.
				if (FlgEdit == true ||
					result == ResultCode.SUCCESS ||
					result == ResultCode.WarningMutexError)
				{
					CallUpdateState();
					CallUpdateDuration(tempDuration);
					CallUpdatePosition(tempPotision);
					CallUpdateIndexMark();
					CallUpdateVerbalComment();
				}
			}
			catch (Exception ex)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(),  "CallUpdate", ex);
			}



			// The final result goes to PlayerLog.FailedError whether or not it succeeded.
			PlayerLog.FailedError(result, MethodBase.GetCurrentMethod(), result.ToString());

			return result;
		}

		/// <summary>指定のディクテーションを再生準備します。</summary>
		/// <param name="source">オープンするディクテーション</param>
		/// <param name="password">パスワード</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		public ResultCode PrepareDictation(DictationReference source, string password)
		{
			// メソッドが呼び出し済みの場合
			if (disposed)
			{
				// インスタンスが廃棄されている旨をログに記録する
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorObjectDisposed.ToString());
				return ResultCode.ErrorObjectDisposed;
			}

			if (source == null)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorParameter.ToString());
				return ResultCode.ErrorParameter;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(source.FilePath, string.IsNullOrEmpty(password) ? string.Empty : "********", OpenMode.Prepare));

			// 同じファイルを準備状態で開いている場合、
			if (objOpenDictation != null && objOpenDictation.FilePath == source.FilePath
				&& openMode == OpenMode.Prepare)
			{
				// 準備状態だった場合は無視して終了
				return ResultCode.SUCCESS;
			}

			// 2007/7/05 暫定対応
			//クリップを準備でオープンする際、再生中クリップがある場合、
			//準備した音声の再生開始時、再生中クリップのバッチ発火の影響で
			//音声ファイルが見えなくなるため、クリップを準備にオープンする際
			//PlayerList内に再生中のPlayerが有るか確認し、あればこのfunction(player)を
			//抜けるようにして対応
			try
			{
				// playerListLock guards the static playerList. While any other player is open in
				// Play mode and is playing or loading, the prepare is skipped and SUCCESS
				// returned. In that case this player's current dictation is not closed and no
				// events are raised.
				lock (Player.playerListLock)
				{
					for (int i = 0; i < playerList.Count; i++)
					{
						if (!playerList[i].Equals(this))
						{
							Player player = (Player)playerList[i];
							if (player.OpenMode == OpenMode.Play
								&& (player.State == PlayerState.Play
								|| player.State == PlayerState.Loading))
							{
								//クリップを準備でオープンしようとした時、
								//再生中クリップが有るので、処理終了
								return ResultCode.SUCCESS;
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				// If the scan fails it is logged, and the prepare goes on as if no other player
				// were playing.
				PlayerLog.Error(MethodBase.GetCurrentMethod(), "PlayerListCheck", ex);
			}

			PlayerFilePath main = new PlayerFilePath(source.FilePath);
			PlayerFilePath comment = new PlayerFilePath(FileUtil.GetInstructionCommentPath(source));
			if (comment.CurrentPath == null)
			{
				comment = null;
			}

			// Unlike OpenDictation, result starts at SUCCESS and GetHeaderInfo supplies the code,
			// so an exception thrown before that call becomes UnexpectedError in the catch.
			ResultCode result = ResultCode.SUCCESS;
			
			try
			{
				// 開いているディクテーションを閉じる（再生モードの場合は遅延して閉じる）
				if (openMode == OpenMode.Play)
				{
					// Closed without events, since the block after the try reports the prepared
					// state.
					CloseDictation(true, false);
				}
				else
				{
					CloseDictation(false, false);
				}

				// 再生状態の変更
				playerState = PlayerState.Stop;

				// ロック・暗号化チェック
				if (source.IsEncrypted)
				{
					// An encrypted dictation leaves the player in Encrypted, which Play and
					// InstCommentWaitOpen refuse until Decrypt is called.
					playerState = PlayerState.Encrypted;
					main.OriginalPassword = password;
					if (comment != null)
					{
						comment.OriginalPassword = password;
					}

					main.CurrentPassword = main.OriginalPassword;

					if (comment != null)
					{
						comment.CurrentPassword = comment.OriginalPassword;
					}
				}

				objOpenDictation = new DictationReference((WorkItemProperties)source);
				
				mainFile = main;
				commentFile = comment;

				// Prepare reads header information only. The play controls are cleared so no audio
				// is opened until a Play-mode OpenDictation or Decrypt.
				openMode = OpenMode.Prepare;

				tempPotision = 0;
				tempDuration = source.RecordingTime;

				result = GetHeaderInfo(source);

				objMainPlayControl = null;
				objCurrentPlayControl = null;
				objInstructionPlayControl = null;
			}
			catch (Exception e)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);

				// 確たるエラーコードがセットされていなければ、
				// ここに飛んできたときのエラーコードをセットする
				if (result == ResultCode.SUCCESS)
				{
					result = ResultCode.UnexpectedError;
				}
			}

			try
			{
				// These events always fire here, with position 0. They are followed by
				// CallOpenProcessEnded because no asynchronous open is pending.
				CallUpdateState();
				CallUpdateDuration(tempDuration);
				CallUpdatePosition(0);
				CallUpdateIndexMark();
				CallUpdateVerbalComment();
				CallOpenProcessEnded();
			}
			catch (Exception e)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), "CallUpdate", e);
			}

			PlayerLog.FailedError(result, MethodBase.GetCurrentMethod(), result.ToString());

			return result;
		}

		/// <summary>
		/// 指示コメントのオープン完了を待機します。
		/// </summary>
		/// <returns>戻り値</returns>
		public ResultCode InstCommentWaitOpen()
		{
			// Waits on the instruction comment control, not on objCurrentPlayControl. If that
			// control does not exist yet, the open is still in progress and Warning_OpenProcessing
			// is returned.
			if (playerState == PlayerState.Encrypted)
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ErrorNotModifyInEncrypted.ToString());
				return ResultCode.ErrorNotModifyInEncrypted;
			}

			if (!IsExecutePlay())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ErrorExecutionRestriction.ToString());
				return ResultCode.ErrorExecutionRestriction;
			}

			if (objInstructionPlayControl == null)
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.Warning_OpenProcessing.ToString());
				return ResultCode.Warning_OpenProcessing;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

			ResultCode result = ResultCode.UnexpectedError;
			try
			{
				// Only a Loading player waits, for up to 3000 ms, and then runs OpenEndProcess. A
				// failed wait throws, so the catch logs it and keeps the wait's error code.
				if (playerState == PlayerState.Loading)
				{

					result = ApError.ToResultCode(objInstructionPlayControl.WaitOpen(3000));
					if (result == ResultCode.SUCCESS)
					{
						
						result = this.OpenEndProcess();

					}
					else
					{
						throw new Exception("WaitOpen");
					}
				}
			}
			catch (Exception e)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);

				if (result == ResultCode.SUCCESS)
				{
					result = ResultCode.UnexpectedError;
				}
			}

			return result;
		}

		/// <summary>新規ディクテーションのために、録音インスタンスを用意します。</summary>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		/// <remarks>保存ファイル名は、重複しない名前を自動的に生成します</remarks>
		public ResultCode NewDictation()
		{
			// メソッドが呼び出し済みの場合
			if (disposed)
			{
				// インスタンスが廃棄されている旨をログに記録する
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorObjectDisposed.ToString());
				return ResultCode.ErrorObjectDisposed;
			}

			// 録音トレイを取得する
			FolderReference folder = this.GetRecordingTray();
			// With no recording tray the call fails before any file name is chosen.
			if (folder != null)
			{
				// 録音フォルダ指定
				return this.NewDictation(folder, null);
			}
			else
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.UnexpectedError.ToString());
				return ResultCode.UnexpectedError;
			}
		}

		/// <summary>新規ディクテーションのために、録音インスタンスを用意します。</summary>
		/// <param name="fileName">録音を保存するファイル名</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		/// <remarks>保存先フォルダは、録音トレイを指定します</remarks>
		public ResultCode NewDictation(string fileName)
		{
			// メソッドが呼び出し済みの場合
			if (disposed)
			{
				// インスタンスが廃棄されている旨をログに記録する
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorObjectDisposed.ToString());
				return ResultCode.ErrorObjectDisposed;
			}

			// 録音トレイを取得する
			FolderReference folder = this.GetRecordingTray();
			if (folder != null)
			{
				// 録音フォルダ、ファイル名指定
				return this.NewDictation(folder, fileName);
			}
			else
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.UnexpectedError.ToString());
				return ResultCode.UnexpectedError;
			}
		}

		/// <summary>新規ディクテーションのために、録音インスタンスを用意します。</summary>
		/// <param name="folder">録音を保存するフォルダ</param>
		/// <param name="fileName">録音を保存するファイル名</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		public ResultCode NewDictation(FolderReference folder, string fileName)
		{
			// メソッドが呼び出し済みの場合
			if (disposed)
			{
				// インスタンスが廃棄されている旨をログに記録する
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorObjectDisposed.ToString());
				return ResultCode.ErrorObjectDisposed;
			}
			
			if (folder == null)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorParameter.ToString());
				return ResultCode.ErrorParameter;
			}

			// The audio format set for new recordings decides the extension used in the generated
			// name.
			AUDIOFORMAT format = AudioFormatTable.IdToFormat(this.newRecordingAudioFormat);
			FileType fileTypeCode = (FileType)format.FileType;
			string newRecordPath = null;

			try
			{
				if (fileName != null && fileName.Length > 0)
				{
					// Only the file-name part of fileName is kept, so any directory in it is
					// replaced by the target folder.
					newRecordPath = Path.Combine(folder.TargetPath.PathIs, Path.GetFileName(fileName));
				}
				else
				{
					// 重複しない名前をつける
					string appendName = Player.NewRecordFileName + FileUtil.GetExtension(fileTypeCode);
					newRecordPath = Path.Combine(folder.TargetPath.PathIs, appendName);

					// Unique name search: the plain name is tried first, then suffixes 01, 02 and
					// so on, formatted with d2. If the plain name and 01 both exist, 02 is chosen,
					// and past 99 the suffix grows to three digits.
					int suffix = 1;
					while (File.Exists(newRecordPath))
					{
						appendName = Player.NewRecordFileName + suffix.ToString("d2") + FileUtil.GetExtension(fileTypeCode);
						newRecordPath = Path.Combine(folder.TargetPath.PathIs, appendName);
						suffix++;
					}
				}
			}
			catch (Exception ex)
			{
				// Even after a naming failure NewDictationWithPath is still called. Given a null
				// or empty path, it builds a name in the recording tray itself.
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
				// 命名に失敗したら、録音時に自動命名させる
			}

			// 録音インスタンスの生成
			return this.NewDictationWithPath(newRecordPath);
		}

		/// <summary>新規ディクテーションのために、録音インスタンスを用意します。</summary>
		/// <param name="dictation">録音するディクテーションの情報</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		/// <remarks>フォルダとファイル名を指定した新規録音用</remarks>
		public ResultCode NewDictation(DictationReference dictation)
		{
			// メソッドが呼び出し済みの場合
			if (disposed)
			{
				// インスタンスが廃棄されている旨をログに記録する
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorObjectDisposed.ToString());
				return ResultCode.ErrorObjectDisposed;
			}

			if (dictation == null)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorParameter.ToString());
				return ResultCode.ErrorParameter;
			}

			// The dictation's FilePath is passed unchanged; NewDictationWithPath swaps its
			// extension for the recording format's.
			return this.NewDictationWithPath(dictation.FilePath);
		}

		/// <summary>新規ディクテーションのために、録音インスタンスを用意します。</summary>
		/// <param name="path">録音する先のパス</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		/// <remarks>新規録音専用</remarks>
		public ResultCode NewDictationWithPath(string path)
		{
			// メソッドが呼び出し済みの場合
			if (disposed)
			{
				// インスタンスが廃棄されている旨をログに記録する
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ErrorObjectDisposed.ToString());
				return ResultCode.ErrorObjectDisposed;
			}

			if (!IsExecuteNewDictation())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ErrorExecutionRestriction.ToString());
				return ResultCode.ErrorExecutionRestriction;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(path));

			ResultCode result = ResultCode.UnexpectedError;
			try
			{
				// 開いているディクテーションを閉じる
				CloseDictation(false);

				// The format id must map to a positive FileType. Otherwise nothing is created and
				// ErrorInvalidAudioFormatId is returned, although the current dictation has
				// already been closed.
				AUDIOFORMAT format = AudioFormatTable.IdToFormat(this.newRecordingAudioFormat);
				if (format.FileType > 0)
				{
					FileType type = (FileType)format.FileType;

					string ext = FileUtil.GetExtension(type);
					string tempPath = null;

					// 指定されたパスに拡張するサフィックスを設定する
					if (path != null && path.Length > 0)
					{
						// A given path keeps its folder and name but takes the recording format's
						// extension.
						tempPath = FileUtil.ChangeExtension(path, ext);
					}
					else
					{
						FolderReference folder = this.GetRecordingTray();
						// Without a recording tray the name is combined with an empty folder. It
						// therefore stays relative, and File.Exists resolves it against the
						// process's current directory.
						string errFolerPath = string.Empty;
						if (folder != null)
						{
							errFolerPath = folder.TargetPath.PathIs;
						}
						tempPath = Path.Combine(errFolerPath, Player.NewRecordFileName + ext);
						int suffix = 1;
						while (File.Exists(tempPath))
						{
							tempPath = Path.Combine(errFolerPath, Player.NewRecordFileName + suffix.ToString("d2") + ext);
							suffix++;
						}
					}

					// This player's device and sound settings are pushed into the new recording
					// control. If NewRecControl returns null, result stays UnexpectedError.
					IRecControl recControl = this.NewRecControl(format, tempPath);
					if (recControl != null)
					{
						recControl.SetSpeakerDevice(this.speakerName);
						recControl.SetVolume(this.speakerVolume);
						recControl.SetMute(this.speakerMute);
						recControl.SetMicrophoneDevice(this.microphoneName);
						recControl.SetSpeedControlValue(this.speedControlValue);
						recControl.SetToneControlValue(this.toneControlValue, 100);
						recControl.SetNoiseCancelValue((int)noiseCancelerValue);
						recControl.SetChannelSeparatorValue((int)channelSeparaterValue);

						// The recording control also serves as the main and current play control.
						// There is no instruction comment, and the player enters Edit mode in Stop
						// state on a path that need not exist yet.
						this.objMainPlayControl = (IPlayControl)recControl;
						this.objCurrentPlayControl = this.objMainPlayControl;
						this.objInstructionPlayControl = null;

						this.mainFile = new PlayerFilePath();
						this.mainFile.CurrentPath = tempPath;
						this.commentFile = null;
						this.openMode = OpenMode.Edit;

						// 再生状態を変更する
						this.playerState = PlayerState.Stop;
						this.audioFormat = newRecordingAudioFormat;

						this.fileType = (FileType)format.FileType;

						this.NewHeaderInfo();

						// 2007/08/10 感度を設定する
						this.SetMicrophoneSense();

						// イベントを通知する
						this.CallUpdateState();
						// A new recording starts with zero duration and position, so listeners are
						// reset to 0.
						this.CallUpdateDuration(0);
						this.CallUpdatePosition(0);

						result = ResultCode.SUCCESS;
					}
				}
				else
				{
					result = ResultCode.ErrorInvalidAudioFormatId;
				}
			}
			catch (Exception e)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);

				if (result == ResultCode.SUCCESS)
				{
					result = ResultCode.UnexpectedError;
				}
			}
			// Runs whether or not the recording instance was created.
			this.IsEnableMicrophoneSensitive();

			PlayerLog.FailedError(result, MethodBase.GetCurrentMethod(), result.ToString());

			return result;
		}

		/// <summary>ディクテーションを保存します。</summary>
		/// <param name="finished">ディクテーションの編集終了指定</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		/// <remarks>未対応</remarks>
		public ResultCode SaveDictation(bool finished)
		{
			// The finished flag is ignored by both overloads that take it; they save exactly like
			// the ones without it.
			return this.SaveDictation(null);
		}

		/// <summary>ディクテーションを保存します。</summary>
		/// <param name="folder">ディクテーションフォルダ</param>
		/// <param name="finished">ディクテーションの編集終了指定</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		/// <remarks>未対応</remarks>
		public ResultCode SaveDictation(FolderReference folder, bool finished)
		{
			return this.SaveDictation(folder);
		}

		/// <summary>ディクテーションを保存します。</summary>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		public ResultCode SaveDictation()
		{
			return this.SaveDictation(null);
		}

		/// <summary>ディクテーションを保存します。</summary>
		/// <param name="folder">ディクテーションフォルダ</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		public ResultCode SaveDictation(FolderReference folder)
		{
			// With no explicit password, the main file's current password is reused, or null when
			// nothing is open.
			return this.SaveDictation(folder, this.mainFile != null ? this.mainFile.CurrentPassword : null);
		}

		/// <summary>ディクテーションを保存します。</summary>
		/// <param name="folder">ディクテーションフォルダ</param>
		/// <param name="password">パスワード</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		public ResultCode SaveDictation(FolderReference folder, string password)
		{
			if (!IsExecuteSaveDictation())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ErrorExecutionRestriction.ToString());
				return ResultCode.ErrorExecutionRestriction;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(folder != null ? folder.TargetPath.PathIs : null, string.IsNullOrEmpty(password) ? string.Empty : "********"));

			ResultCode result = ResultCode.UnexpectedError;
			try
			{
				if (folder != null)
				{
					// A given folder moves the save target of both the main and comment files into
					// that directory. A null folder saves in place.
					this.mainFile.CurrentDirectory = folder.TargetPath.PathIs;
					if (this.commentFile != null)
					{
						this.commentFile.CurrentDirectory = folder.TargetPath.PathIs;
					}
				}
				// The password is set on the main file only; the comment file keeps its own
				// current password.
				this.mainFile.CurrentPassword = password;
				
				result = this.Save();
			}
			catch (Exception e)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);

				if (result == ResultCode.SUCCESS)
				{
					result = ResultCode.UnexpectedError;
				}
			}

			PlayerLog.FailedError(result, MethodBase.GetCurrentMethod(), result.ToString());

			return result;
		}

		/// <summary>ディクテーションを閉じます。</summary>
		/// <returns>常にゼロを返します。</returns>
		/// <remarks>再生モードの場合は少し遅延してからインスタンスを消す</remarks>
		public ResultCode CloseDictation()
		{
			// Play mode closes with a delay and every other mode closes at once; events are raised
			// in both cases.
			return this.CloseDictation((openMode == OpenMode.Play) ? true : false);
		}

		/// <summary>ディクテーションを閉じます。</summary>
		/// <param name="delayClose">再生コントロールを遅延閉じるか</param>
		/// <returns>常にゼロを返します。</returns>
		/// <remarks>少し遅延してからインスタンスを消す</remarks>
		public ResultCode CloseDictation(bool delayClose)
		{
            return this.CloseDictation(delayClose, true);
		}

		/// <summary>
		/// Always returns SUCCESS. Stop and DeleteRecoveryInfo run while the controls are still
		/// held, before ReleaseControl frees them and every reference set by the open paths is
		/// cleared.
		/// </summary>
		internal ResultCode CloseDictation(bool delayClose, bool callEvent)
		{

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(delayClose, callEvent));

			// 閉じる前に開いていたかを保持し、イベント通知の要否に使用する
			bool FlgEdit = ((playerState == PlayerState.NotOpen) ? false : true);
			{
				// オープン待ちタイマを停止する
				this.timerOpen.Enabled = false;

				// 再生の停止
				this.Stop();

				// 回復情報を削除する
				this.DeleteRecoveryInfo();

				// 再生・録音ライブラリクラスのComObjectを解放する
				this.ReleaseControl(delayClose);

				// 再生ライブラリクラスのコントロールをクリアする
				this.objCurrentPlayControl = null;
				this.objMainPlayControl = null;
				this.objInstructionPlayControl = null;
				this.objProcessRecControl = null;

				// 開いているディクテーションをクリアする
				this.objOpenDictation = null;

				// ファイル情報をクリアする
				this.mainFile = null;
				this.commentFile = null;

				// オープンモードを変更する
				this.openMode = OpenMode.NotOpen;

				// 再生状態を変更する
				this.playerState = PlayerState.NotOpen;

				// 消去処理で使用した再生位置をクリアする
				this.erasePosition = Int32.MinValue;

				// 追加録音のみの処理で使用した再生位置をクリアする
				this.verbalCommentPosition = Int32.MinValue;
				// Int32.MinValue marks erasePosition and verbalCommentPosition as unset.
				this.verbalCommentOnlyRecording = false;

				// An audioFormat of 0 and FileType.Unknown mark that no format is loaded.
				this.audioFormat = 0;

				this.fileType = FileType.Unknown;

				// 録音情報をリセットする
				this.recStartTime = new DateTime();
				// recStartTime returns to the DateTime default (year 1). Rec treats any year below
				// 100 as not yet started.
				this.recEndTime = new DateTime();

				// 設定項目の変更履歴をクリアする
				this.mainHistory.Clear();
				// Both the main and instruction comment histories are emptied, so the next
				// dictation starts without earlier changes.
				this.icHistory.Clear();

				// 2006/07/03 不具合対応
				// トラック音声の終端から次のトラック音声にオープンしようとした時に、
				// 次のトラック音声オープンに失敗して、トラック音声の終端で止まってしまうのを回避する。
				tempPotision = 0;
				tempDuration = 0;

				// 各種イベントを通知する
				if (callEvent)
				{
					// Events fire only when callEvent is set and something was open, so closing an
					// idle player stays silent.
					if (FlgEdit == true)
					{
						this.CallUpdateState();
						this.CallUpdateDuration(0);
						this.CallUpdatePosition(0);
						this.CallUpdateIndexMark();
						this.CallUpdateVerbalComment();
					}
				}
			}

			return ResultCode.SUCCESS;
		}

		/// <summary>ディクテーションを全て閉じます。</summary>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		/// <remarks>静的メソッドなのでインスタンスを破棄しない</remarks>
		public static ResultCode CloseDictationWithAllPlayer()
		{
			return CloseDictationWithAllPlayer(null);
		}

		/// <summary>ディクテーションを閉じます。</summary>
		/// <param name="path">ファイルパス</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		public static ResultCode CloseDictationWithAllPlayer(string path)
		{
			ResultCode result = ResultCode.SUCCESS;
			// Matching players are gathered under the lock and closed afterwards. The lock is
			// therefore not held while Invoke blocks on each player's UI thread.
			List<Player> players = new List<Player>();

			lock (playerListLock)
			{
				foreach (Player player in playerList)
				{
					if (!string.IsNullOrEmpty(path))
					{
						// With a path, a player matches when its file path starts with that path,
						// ignoring case. For example, a folder path matches every file inside that
						// folder, and also any sibling whose name begins with the same text.
						if (!string.IsNullOrEmpty(player.FilePath) && player.FilePath.ToLower().IndexOf(path.ToLower()) == 0)
						{
							players.Add(player);
						}
					}
					else
					{
						players.Add(player);
					}
				}
			}

			foreach (Player player in players)
			{
				PlayerLog.Info(MethodBase.GetCurrentMethod(), "Invoke");

				ResultCode invokeResult = ResultCode.UnexpectedError;
				try
				{

					// メインスレッドで処理を実行する
					if (player.invokeControl != null
						&& player.invokeControl.IsHandleCreated)
					{
						// CloseDictation(false) runs on the thread that owns invokeControl. A
						// player whose control has no handle is skipped, but invokeResult stays
						// UnexpectedError, so the overall result still fails.
						invokeResult = (ResultCode)player.invokeControl.Invoke(new CloseDictationFunc(player.CloseDictation)
							, new object[] { false });
					}
				}
				catch (Exception e)
				{
					PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
				}

				// Every matching player is tried; one failure does not stop the rest.
				if (invokeResult != ResultCode.SUCCESS)
				{
					result = ResultCode.UnexpectedError;
				}
			}

			return result;
		}

		/// <summary>ディクテーションの解除を行います。</summary>
		/// <param name="password">パスワード</param>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		public ResultCode Decrypt(string password)
		{
			if (!IsExecuteDecrypt())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ErrorExecutionRestriction.ToString());
				return ResultCode.ErrorExecutionRestriction;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(string.IsNullOrEmpty(password) ? string.Empty : "********"));

			// Both files get the password as original and current value, and the dictation is then
			// reopened synchronously. A prepared dictation is promoted to Play, so OpenProcess
			// loads it fully.
			this.mainFile.OriginalPassword = password;
			this.mainFile.CurrentPassword = password;

			if (this.commentFile != null)
			{
				this.commentFile.OriginalPassword = password;
				this.commentFile.CurrentPassword = password;
			}

			// 再生状態を変更する
			this.playerState = PlayerState.Loading;
			if (this.openMode == OpenMode.Prepare)
			{
				this.openMode = OpenMode.Play;
			}

			ResultCode result = OpenProcess(true);

			PlayerLog.FailedError(result, MethodBase.GetCurrentMethod(), string.Empty);

			return result;
		}

		/// <summary>再生の準備処理を中断します。</summary>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		public ResultCode Cancel()
		{
			// Only an Edit or EditDirect player that is Loading and has a processing record
			// control can be cancelled. Everything else returns ErrorExecutionRestriction, and so
			// does an exception thrown by Cancel.
			ResultCode result = ResultCode.ErrorExecutionRestriction;
			try
			{
				if (openMode == OpenMode.Edit
					|| openMode == OpenMode.EditDirect)
				{
					if (playerState == PlayerState.Loading && objProcessRecControl != null)
					{
						objProcessRecControl.Cancel();
						result = ResultCode.SUCCESS;
					}
					else
					{
						// 処理が確定しているが、処理を開始出来ていないので警告を設定する
						result = ResultCode.ErrorExecutionRestriction;
					}
				}
				else
				{
					// 処理が確定しているが、処理を開始出来ていないので警告を設定する
					result = ResultCode.ErrorExecutionRestriction;
				}
			}
			catch (Exception e)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
			}

			return result;
		}

		/// <summary>再生します。</summary>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		public ResultCode Play()
		{
			// 再生待ち状態にセットして再生する
			return Play(true);
		}

		/// <summary>
		/// 再生します。
		/// </summary>
		/// <param name="isWaitOpen">再生待ち状態にセットして再生する(true)、再生待ち状態にセットせず再生する(false)</param>
		/// <returns>
		/// ResultCode.SUCCESS   正常終了<br/>
		/// 再生待ち状態にセットせず再生する場合に、再生待ち状態だった時<br/> 
		/// ResultCode.ErrorNotModifyInEncrypted  暗号化情報が有効な場合エラー<br/>
		/// ResultCode.ErrorExecutionRestriction  実行制限エラー
		/// </returns>
		public ResultCode Play(bool isWaitOpen)
		{
			// An encrypted player has to be decrypted before it can play.
			if (playerState == PlayerState.Encrypted)
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ErrorNotModifyInEncrypted.ToString());
				return ResultCode.ErrorNotModifyInEncrypted;
			}

			if (!IsExecutePlay())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ErrorExecutionRestriction.ToString());
				return ResultCode.ErrorExecutionRestriction;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

			ResultCode result = ResultCode.UnexpectedError;
			try
			{
				// 再生待ち状態から再生する
				if (playerState == PlayerState.Loading)
				{

					// With isWaitOpen false, a pending open is left alone and SUCCESS is returned
					// without starting playback.
					if (isWaitOpen)
					{
						//再生待ち状態と、再生待ちタイマ起動状態が残った場合
						if (timerOpen.Enabled)
						{
							//確実にタイマ停止
							timerOpen.Enabled = false;
							//オープン待ちに、戻す処理追加
							result = OpenProcess(false);
						}

						// Any deferred open still armed on timerOpen has been started just above.
						// The current control is then waited on for up to 3000 ms and
						// OpenEndProcess completes the open. A failed wait throws, and the catch
						// keeps that code.
						result = ApError.ToResultCode(objCurrentPlayControl.WaitOpen(3000));
						if (result == ResultCode.SUCCESS)
						{
							result = OpenEndProcess();
						}
						else
						{
							throw new Exception("WaitOpen");
						}
					}
					else
					{
						//再生待ち状態→何もしないで抜ける
						return ResultCode.SUCCESS;
					}
				}

				// 再生の先頭位置を調整する
				SetSeekCommnad(false, PlayerState.Play);

				if (playerState == PlayerState.Pause)
				{
					// When paused exactly at the end, playing would produce nothing, so the player
					// stops at that position instead.
					int position = this.Position;
					if (position == this.Duration)
					{
						// 終端で一時停止している場合は、その位置で停止する
						return this.StopSpecifiedPosition((uint)position);
					}
				}

				// 再生コントロールの処理を呼び出して再生処理をする
				int temp = objCurrentPlayControl.Play();
				// The control's int result is read as uint so it can be compared with the code
				// named in the comment below. Negative values are failures.
				uint code = (uint)temp;

				// 音声ファイルが強制的にロックされていた場合は、開き直して再生する
				if (code == 0xA0010002u)
				{
					// Lock recovery: the dictation, position, password and mode are saved and
					// bMutexError is set. The dictation is then closed and reopened synchronously,
					// and OpenDictation restores nPositionAtMutexE. If the reopen leaves the
					// player Loading, SUCCESS is returned without starting playback.
					DictationReference objTempDictation = this.objOpenDictation;
					mutexEDictation = objTempDictation;
					this.bMutexError = true;
					this.nPositionAtMutexE = this.Position;
					string password = this.mainFile.CurrentPassword;
					OpenMode mode = this.OpenMode;
					this.CloseDictation();
					this.OpenDictation(objTempDictation, password, mode, true);
					if (this.playerState == PlayerState.Loading)
					{
						return ResultCode.SUCCESS;
					}
					temp = objCurrentPlayControl.Play();
				}

				// After a reopen, temp holds the retried Play result.
				if (temp >= 0)
				{
					// 再生状態を変更する
					this.playerState = PlayerState.Play;

					// タイマをオンにする
					timerPlay.Enabled = true;

					// 再生状態変更イベントの前処理を呼び出す
					this.PlayStateChangedProcess();

					// イベントを通知する
					this.CallUpdateState();

					result = ResultCode.SUCCESS;
				}
				else
				{
					// On failure the control's state is queried. If it reports Stop, or no state
					// at all, the player moves to Stop and listeners are told. The state object is
					// released when it is a COM object.
					IPlayState playState;
					this.objCurrentPlayControl.GetState(out playState);
					if (playState == null || playState.GetState() == ApPlayState.Stop)
					{
						this.playerState = PlayerState.Stop;
						this.timerPlay.Enabled = false;
						this.PlayStateChangedProcess();
						this.CallUpdateState();
					}
					if (Marshal.IsComObject(playState)) Marshal.ReleaseComObject(playState);

					// ApError converts the negative control code into a ResultCode.
					result = ApError.ToResultCode(temp);
				}
			}
			catch (Exception e)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);

				if (result == ResultCode.SUCCESS)
				{
					result = ResultCode.UnexpectedError;
				}
			}

			PlayerLog.FailedError(result, MethodBase.GetCurrentMethod(), result.ToString());

			return result;
		}

		/// <summary>録音を開始します。</summary>
		/// <returns>正常時はゼロ、異常時はそれ以外</returns>
		public ResultCode Rec()
		{
			if (!IsExecuteRec())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ErrorExecutionRestriction.ToString());
				return ResultCode.ErrorExecutionRestriction;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

			ResultCode result = ResultCode.UnexpectedError;
			try
			{
				// 再生待ち状態から再生する
				if (playerState == PlayerState.Loading)
				{
					//再生待ち状態と、再生待ちタイマ起動状態が残った場合
					if (timerOpen.Enabled)
					{
						//確実にタイマ停止
						timerOpen.Enabled = false;
						//オープン待ちに、戻す処理追加
						result = OpenProcess(false);
					}

					// Completes a pending open the same way Play does when isWaitOpen is true.
					result = ApError.ToResultCode(objCurrentPlayControl.WaitOpen(3000));
					if (result == ResultCode.SUCCESS)
					{
						result = OpenEndProcess();
					}
					else
					{
						throw new Exception("WaitOpen");
					}
				}

				// Playback is stopped so recording starts from the current position.
				this.Stop();

				// The cast throws for a control that is not a recording control. The catch then
				// reports UnexpectedError.
				IRecControl recControl = (IRecControl)objCurrentPlayControl;

				if (recControl != null)
				{
					// With no microphone chosen, DeviceType.Company is tried first and then
					// DeviceType.All. If neither works, recording is refused. A successful choice
					// raises CallUpdateDevice.
					if (this.microphoneName == null)
					{
						result = ChangeMicrophoneDevice(DeviceType.Company, false);
						if (result != ResultCode.SUCCESS)
						{
							result = ChangeMicrophoneDevice(DeviceType.All, false);
						}

						if (result != ResultCode.SUCCESS)
						{
							PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ActionUnavailable_NoRecordingDevice.ToString());
							return ResultCode.ActionUnavailable_NoRecordingDevice;
						}

						this.CallUpdateDevice();
					}

					// recordingInfo captures the start position, the prior duration and the insert
					// flag. Index marks and verbal comments are cloned only when the main
					// dictation, not the instruction comment, is being recorded.
					recordingInfo.Clear();
					recordingInfo.InsertRecording = insertRecording;
					recordingInfo.StartPosition = this.Position;
					recordingInfo.BeforeDuration = this.Duration;

					if (!this.IsInstructionCommentPlay())
					{
						recordingInfo.BeforeIndexMarks = mainHistory.IndexMark.Clone();
						recordingInfo.BeforeVerbalComments = mainHistory.VerbalComment.Clone();
					}

					// The VCVA level is sent shifted by one so that 0 means off. For example,
					// vcvaLevel 2 with VCVA enabled sends 3.
					recControl.SetVCVALevel(this.enableVcva ? this.vcvaLevel + 1 : 0);
					// Rec is called only if setting insert mode succeeded. Either failure code is
					// converted by ApError.ToResultCode.
					int temp = recControl.SetInsertRecording(insertRecording);
					if (temp >= 0)
					{
						temp = recControl.Rec();
					}

					if (temp >= 0)
					{
						// 再生状態を変更する
						this.playerState = PlayerState.Rec;

						// 2006/08/25 対応
						// 録音を開始した位置でヘッダ情報を更新することにより、
						// タイマの表示と編集位置情報を一致させる
						if (!IsInstructionCommentPlay())
						{
							// The history of whichever file is being recorded gets the start
							// position and is backed up.
							this.mainHistory.PlayInfo.Position = recordingInfo.StartPosition;
							this.mainHistory.Backup();
						}
						else
						{
							this.icHistory.PlayInfo.Position = recordingInfo.StartPosition;
							this.icHistory.Backup();
						}
						
						// 今回の録音の開始時刻が初期化されたままの場合は更新する
						if (recStartTime.Year < 100)
						{
							// Only the first successful Rec after opening sets the start time,
							// because CloseDictation leaves recStartTime at year 1.
							recStartTime = DateTime.Now;
						}

						// タイマをオンにする
						this.timerPlay.Enabled = true;

						// 再生状態変更イベントの前処理を呼び出す
						this.PlayStateChangedProcess();

						// イベントを通知する
						this.CallUpdateState();

						result = ResultCode.SUCCESS;
					}
					else
					{
						result = ApError.ToResultCode(temp);
					}
				}
			}
			catch (Exception e)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);

				if (result == ResultCode.SUCCESS)
				{
					result = ResultCode.UnexpectedError;
				}
			}

			PlayerLog.FailedError(result, MethodBase.GetCurrentMethod(), result.ToString());

			return result;
		}

		#endregion
	}
}
