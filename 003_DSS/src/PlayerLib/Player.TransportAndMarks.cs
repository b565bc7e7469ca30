/*
 * Implements the transport, editing and mark-navigation operations of the player: stop, pause,
 * fast forward and rewind, partial erase, undo and redo, verbal comment ranges, moves to the
 * start, end or marks, and setting or removing index marks. Each public operation first asks a
 * matching IsExecute check, then logs, then returns a ResultCode rather than throwing. The methods
 * share the fields playerState, previousState, verbalCommentPosition, verbalCommentOnlyRecording
 * and erasePosition. Edits go to mainHistory, or to icHistory while IsInstructionCommentPlay is
 * true, and marks set during recording go to recordingInfo. Changes are then announced through the
 * CallUpdate methods and persisted through WriteHeaderInfo or SaveForEditDirect.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DSS.DssFormat;
using Microsoft;

namespace DSS.PlayerLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	#region classPlayer

	/// <summary>
	/// Player のクラス宣言です。
	/// </summary>
	public sealed partial class Player : IDisposable
	{
		/// <summary>指定位置で余計なif分岐無しで停止</summary>
		///<param name="pos">停止位置</param>
		///<returns>正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		///</returns>
		private ResultCode StopSpecifiedPosition(uint pos)
		{
			// Uses the same precondition check as Stop, so a caller of this helper gets the same
			// warning code when stopping is not allowed.
			if (!IsExecuteStop())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			// In these states there is nothing to stop, so the method returns SUCCESS without
			// touching the play control or moving to pos.
			if (this.playerState == PlayerState.None ||
				this.playerState == PlayerState.Loading ||
				this.playerState == PlayerState.Encrypted ||
				this.playerState == PlayerState.Stop)
			{
				PlayerLog.Info(MethodInfo.GetCurrentMethod(), ResultCode.SUCCESS.ToString());
				return ResultCode.SUCCESS;
			}

			PlayerLog.Info(MethodInfo.GetCurrentMethod(), PlayerLog.Args());
			// Starts as a failure code so that any path that never reaches the success branch
			// reports DCMN_E_OTHER.
			ResultCode resultCode = ResultCode.DCMN_E_OTHER;

			try
			{
				//Seek中状態を通過させる
				//指定位置で確実に停止するには必要。
				this.SetSeekCommnad(false, PlayerState.Stop);

				// Unlike Stop, this skips the auto back-space and recording wrap-up and moves
				// straight to the caller's position once the control has stopped.
				if (this.objCurrentPlayControl.Stop() >= 0)
				{
					// 早戻しが余計なので、未実装
					this.objCurrentPlayControl.SetPosition(pos);
					resultCode = ResultCode.SUCCESS;
					// int.MinValue marks that no verbal comment start is pending, which
					// StartVerbalComment and EndVerbalComment test with a sign check.
					this.verbalCommentPosition = int.MinValue;
					this.verbalCommentOnlyRecording = false;
					this.playerState = PlayerState.Stop;

					// The play timer is disabled before the state-change notifications, so
					// listeners see a stopped player with no further timer ticks.
					this.timerPlay.Enabled = false;
					this.PlayStateChangedProcess();
					this.CallUpdateLevel(true);
					this.CallUpdateState();
					this.WriteHeaderInfo();
				}
				else
				{
					resultCode = ResultCode.DCMN_E_PLAYER_FAILED_TO_STOP;
				}
			}
			catch (Exception ex)
			{
				PlayerLog.Error(MethodInfo.GetCurrentMethod(), string.Empty, ex);
				// An exception thrown after SUCCESS was set, for example by a notification or
				// WriteHeaderInfo, is reported as DCMN_E_OTHER. Codes that were already failures
				// are kept as they are.
				if (resultCode == ResultCode.SUCCESS)
				{
					resultCode = ResultCode.DCMN_E_OTHER;
				}
			}

			// Logs only when resultCode is a failure, judging by how every method here calls it on
			// both the success and failure paths.
			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}


		/// <summary>再生を停止します。</summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>
		public ResultCode Stop()
		{
			// A failed precondition returns a warning code, not an error, and leaves every field
			// unchanged.
			if (!IsExecuteStop())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			// Stop is idempotent. Calling it while already stopped, or with nothing loaded,
			// returns SUCCESS without any side effects.
			if (this.playerState == PlayerState.None ||
				this.playerState == PlayerState.Loading ||
				this.playerState == PlayerState.Encrypted ||
				this.playerState == PlayerState.Stop)
			{
				PlayerLog.Info(MethodInfo.GetCurrentMethod(), ResultCode.SUCCESS.ToString());
				return ResultCode.SUCCESS;
			}

			PlayerLog.Info(MethodInfo.GetCurrentMethod(), PlayerLog.Args());
			ResultCode resultCode = ResultCode.DCMN_E_OTHER;

			try
			{
				//Seek中状態を通過させる
				//指定位置で確実に停止するには必要。
				SetSeekCommnad(false, PlayerState.Stop);

				// A negative return from the play control's Stop counts as failure. Zero or
				// positive counts as success.
				if (this.objCurrentPlayControl.Stop() >= 0)
				{
					resultCode = ResultCode.SUCCESS;
					// Auto back-space applies only when stopping from Play. Stopping from fast
					// forward, rewind, pause or Rec leaves the position where it is.
					if (this.playerState == PlayerState.Play && this.autoBackSpace > 0)
					{
						uint currentPosition = 0;
						uint currentDuration = 0;
						uint newPosition = 0;

						this.objCurrentPlayControl.GetDuration(out currentDuration);
						this.objCurrentPlayControl.GetPosition(out currentPosition);
						// The subtraction is done in int so that a position shorter than the
						// back-space clamps to 0 instead of wrapping as uint. For example, 5000 -
						// 3000 gives 2000, while 1000 - 3000 gives -2000, which becomes 0.
						newPosition = (uint)Math.Max(0, (int)currentPosition - this.autoBackSpace);

						// Keeps the rewound position within the current duration before it is
						// written back to the control.
						if (newPosition > currentDuration)
						{
							newPosition = currentDuration;
						}

						this.objCurrentPlayControl.SetPosition(newPosition);
						this.CallUpdatePosition(this.Position);
					}
					else if (this.playerState == PlayerState.Rec)
					{
						uint currPos = 0;
						uint currDur = 0;

						this.objCurrentPlayControl.GetDuration(out currDur);
						this.objCurrentPlayControl.GetPosition(out currPos);
						// A duration-update event is raised only if recording actually lengthened
						// the file compared with the duration saved in
						// recordingInfo.BeforeDuration.
						if (currDur != this.recordingInfo.BeforeDuration)
						{
							this.CallUpdateDuration(currDur);
						}
						this.CallUpdatePosition(currPos);
						this.recEndTime = DateTime.Now;
						// Runs while playerState is still Rec and before verbalCommentPosition is
						// reset below, so a verbal comment range that is still open is closed at
						// the stop position.
						this.EndVerbalComment();

						// recordingInfo receives the final duration and position before the
						// IsChanged checks below, which compare the recorded marks.
						this.recordingInfo.CurrentDuration = (int)currDur;
						this.recordingInfo.CurrentPosition = (int)currPos;

						if (this.recordingInfo.IsChangedIndexMark())
						{
							this.CallUpdateIndexMark();
						}

						if (this.recordingInfo.IsChangedVerbalComment())
						{
							this.CallUpdateVerbalComment();
						}

						// Marks gathered during recording are copied into the main history only
						// outside instruction-comment play. In that mode they are not copied here.
						if (!this.IsInstructionCommentPlay())
						{
							this.mainHistory.IndexMark.ItemArray = this.recordingInfo.CurrentIndexMarks.ItemArray;
							this.mainHistory.VerbalComment.ItemArray = this.recordingInfo.CurrentVerbalComments.ItemArray;
							this.mainHistory.IsEdited = true;
						}

						// The save result becomes the result of Stop, so a failed save after a
						// successful stop from Rec is returned to the caller.
						resultCode = this.SaveForEditDirect();
					}					
					
					// From here on, every stop path resets the pending verbal comment and sets the
					// state to Stop, whatever state it started from.
					this.verbalCommentPosition = int.MinValue;
					this.verbalCommentOnlyRecording = false;
					this.playerState = PlayerState.Stop;

					this.timerPlay.Enabled = false;
					this.PlayStateChangedProcess();
					this.CallUpdateLevel(true);
					this.CallUpdateState();
					this.WriteHeaderInfo();
				}
				else
				{
					resultCode = ResultCode.DCMN_E_PLAYER_FAILED_TO_STOP;
				}
			}
			catch (Exception ex)
			{
				PlayerLog.Error(MethodInfo.GetCurrentMethod(), string.Empty, ex);
				if (resultCode == ResultCode.SUCCESS)
				{
					resultCode = ResultCode.DCMN_E_OTHER;
				}
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}
		
		/// <summary>再生を一時停止します。</summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>
		public ResultCode Pause()
		{
			// Pause has no early SUCCESS for states that are already idle. Whether it may run is
			// decided entirely by IsExecutePause.
			if (!IsExecutePause())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			PlayerLog.Info(MethodInfo.GetCurrentMethod(), PlayerLog.Args());
			ResultCode resultCode = ResultCode.DCMN_E_OTHER;

			try
			{
				//Seek中状態を通過させる
				//指定位置で確実に停止するには必要。
				SetSeekCommnad(false, PlayerState.Stop);

				// Unlike Stop, pausing does not clear a pending verbal comment start or call
				// WriteHeaderInfo, so a paused session keeps that pending state.
				if (this.objCurrentPlayControl.Pause() >= 0)
				{
					this.playerState = PlayerState.Pause;

					this.timerPlay.Enabled = false;
					this.PlayStateChangedProcess();
					this.CallUpdateLevel(true);
					this.CallUpdateState();

					resultCode = ResultCode.SUCCESS;
				}
				else
				{
					// A failed pause is reported with the same code as a failed stop.
					resultCode = ResultCode.DCMN_E_PLAYER_FAILED_TO_STOP;
				}
			}
			catch (Exception ex)
			{
				PlayerLog.Error(MethodInfo.GetCurrentMethod(), string.Empty, ex);
				if (resultCode == ResultCode.SUCCESS)
				{
					resultCode = ResultCode.DCMN_E_OTHER;
				}
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}

		/// <summary>
		/// 早送りを開始または終了します。
		/// </summary>
		/// <param name="enable">
		/// true  : 開始
		/// false : 終了
		/// </param>
		/// <returns>
		/// <see cref="ResultCode"/>
		/// </returns>
		public ResultCode FastForward(bool enable)
		{
			// Auto lets the target state depend on the current state, as worked out in the
			// two-argument overload.
			return FastForward(enable, FastForwardAction.Auto);
		}

		/// <summary>
		/// 早送りを開始または終了します。
		/// </summary>
		/// <param name="enable">
		/// true  : 開始
		/// false : 終了
		/// </param>
		/// <param name="action">
		/// <see cref="FastForwardAction"/>
		/// </param>
		/// <returns>
		/// <see cref="ResultCode"/>
		/// </returns>	
		public ResultCode FastForward(bool enable, FastForwardAction action)
		{
			if (!IsExecuteFastForward(action))
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}
			PlayerLog.Info(MethodInfo.GetCurrentMethod(), PlayerLog.Args(enable, action));

			// Stop is the default target. It is used when enable is false and the player is not in
			// a seek state, so turning fast forward off from Play, for example, asks
			// SetSeekCommnad for Stop.
			PlayerState newPlayState = PlayerState.Stop;
			if (enable)
			{
				// With Auto, a press during Play, CUE or REV gives the skip mode CUE. From any
				// other state it gives plain FF. Playing at 10 s and pressing fast forward
				// therefore selects CUE.
				if (action == FastForwardAction.Auto)
				{
					// 再生中であるか、または、スキップFFからの連続動作の場合
					if (playerState == PlayerState.Play || playerState == PlayerState.CUE || playerState == PlayerState.REV)
					{
						// スキップ早送りを行います。
						newPlayState = PlayerState.CUE;
					}
					else
					{
						// 早送りを行います。
						newPlayState = PlayerState.FF;
					}
				}
				else
				{
					if (action == FastForwardAction.Cue)
					{
						// スキップ早送りを行います
						newPlayState = PlayerState.CUE;
					}
					else
					{
						// 早送りを行います。
						newPlayState = PlayerState.FF;
					}
				}
			}

			// previousState records where to return to when the seek ends. Play and Rec both save
			// Play, so a seek started during recording resumes as Play. It is not changed in seek
			// states, so chained seeks still return to the state before the first one.
			switch (this.playerState)
			{
				case PlayerState.Play:
				case PlayerState.Rec:
					this.previousState = PlayerState.Play;
					break;

				case PlayerState.FF:
				case PlayerState.CUE:
				case PlayerState.REW:
				case PlayerState.REV:
					// Trace: from Play, FastForward(true) saves previousState = Play and targets
					// CUE. FastForward(false) while in CUE then targets previousState, so playback
					// resumes.
					if (!enable)
					{
						// 有効 → 無効
						newPlayState = this.previousState;
					}
					break;

				default:
					// Any other state, such as Stop or Pause, resets previousState to Stop, so a
					// seek that started there ends stopped.
					this.previousState = PlayerState.Stop;
					break;
			}

			// Both the change of state and the result code are left to SetSeekCommnad.
			return this.SetSeekCommnad(enable, newPlayState);
		}

		/// <summary>
		/// 巻戻しを開始または終了します。
		/// </summary>
		/// <param name="enable">
		/// true  : 開始
		/// false : 終了
		/// </param>
		/// <returns>
		/// <see cref="ResultCode"/>
		/// </returns>	
		public ResultCode Rewind(bool enable)
		{
			// Mirrors FastForward: Auto picks the skip rewind REV from Play, CUE or REV, and plain
			// REW from anything else.
			return Rewind(enable, RewindAction.Auto);
		}

		/// <summary>
		/// 巻戻しを開始または終了します。
		/// </summary>
		/// <param name="enable">
		/// true  : 開始
		/// false : 終了
		/// </param>
		/// <param name="action">
		/// <see cref="RewindAction"/>
		/// </param>
		/// <returns>
		/// <see cref="ResultCode"/>
		/// </returns>	
		public ResultCode Rewind(bool enable, RewindAction action)
		{
			if (!IsExecuteRewind(action))
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}
			PlayerLog.Info(MethodInfo.GetCurrentMethod(), PlayerLog.Args(enable, action));

			// As in FastForward, disabling outside a seek state targets Stop.
			PlayerState newPlayState = PlayerState.Stop;
			if (enable)
			{
				if (action == RewindAction.Auto)
				{
					// 再生中であるか、または、スキップ早送りからの連続動作の場合
					if (playerState == PlayerState.Play || playerState == PlayerState.CUE || playerState == PlayerState.REV)
					{
						// スキップ早戻しを行います。
						newPlayState = PlayerState.REV;
					}
					else
					{
						// 早戻しを行います
						newPlayState = PlayerState.REW;
					}
				}
				else
				{
					if (action == RewindAction.Review)
					{
						// スキップ早戻しを行います。
						newPlayState = PlayerState.REV;
					}
					else
					{
						// 早戻しを行います
						newPlayState = PlayerState.REW;
					}
				}
			}

			// Uses the same previousState bookkeeping as FastForward, so a fast-forward seek
			// followed by a rewind seek still returns to the state saved before the first seek.
			switch (this.playerState)
			{
				case PlayerState.Play:
				case PlayerState.Rec:
					this.previousState = PlayerState.Play;
					break;

				case PlayerState.FF:
				case PlayerState.CUE:
				case PlayerState.REW:
				case PlayerState.REV:
					if (!enable)
					{
						// 有効 → 無効
						newPlayState = this.previousState;
					}
					break;

				default:
					this.previousState = PlayerState.Stop;
					break;
			}

			// SetSeekCommnad receives the target state and decides the result.
			return SetSeekCommnad(enable, newPlayState);
		}
		#region 部分削除
		/// <summary>
		/// 部分削除の開始地点を設定します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>		
		public ResultCode StartPartialErase()
		{
			// Only records the start point. No audio is changed until EndPartialErase is called
			// with cancel set to false.
			if (!IsExecuteStartPartialErase())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}
			PlayerLog.Info(MethodInfo.GetCurrentMethod(), PlayerLog.Args());

			// The start is stored as the current position. EndPartialErase orders the two ends, so
			// the start may lie after the end point.
			erasePosition = this.Position;
		
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// 部分削除の終了地点を設定して削除を開始します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode EndPartialErase()
		{
			// Equivalent to ending the erase without cancelling, which removes audio between the
			// stored start and the current position.
			return EndPartialErase(false);
		}
		/// <summary>
		/// 部分削除の終了地点を設定して削除を開始します。
		/// </summary>
		///<param name="cancel">
		///		<list type="string">
		///			<item>True なら部分削除をしない。</item>
		///			<item>False なら部分削除をする。</item>
		///		</list>
		///</param>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode EndPartialErase(bool cancel)
		{
			if (!IsExecuteEndPartialErase())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}
			PlayerLog.Info(MethodInfo.GetCurrentMethod(), PlayerLog.Args(cancel));

			ResultCode resultCode = ResultCode.DCMN_E_OTHER;
			try
			{
				// This cast needs the current play control to implement IRecControl. If it does
				// not, the cast throws, the catch below logs it, and the error code is returned.
				IRecControl recControl = (IRecControl)objCurrentPlayControl;
				if (!cancel)
				{
					// ファイルに書き込まれた録音音声を削除します。
					this.Stop();
					int curPos = this.Position;
					// The two ends are ordered. With erasePosition 8000 and curPos 3000, audio
					// from 3000 to 8000 is selected and the position afterwards is 3000.
					int fromPosition = Math.Min(erasePosition, curPos);
					int toPosition = Math.Max(erasePosition, curPos);
					recControl.SetSelection((uint)fromPosition, (uint)toPosition);
					
					if (recControl.PartialErase() >= 0)
					{
						this.objCurrentPlayControl.SetPosition((uint)fromPosition);

						this.CallUpdateDuration(this.Duration);
						this.CallUpdatePosition(fromPosition);

						if (!this.IsInstructionCommentPlay())
						{
							// Copies are taken before the history is changed, so the Compare calls
							// below can tell whether any mark really fell inside the erased range.
							IndexMarkList orignalIndexMark = this.mainHistory.IndexMark.Clone();
							VerbalCommentList orignalVerbalComment = this.mainHistory.VerbalComment.Clone();
							
							// The position before the erase is stored before Backup, so Undo can
							// restore that position together with the marks.
							this.mainHistory.PlayInfo.Position = curPos;
							this.mainHistory.Backup();
							// Index marks and verbal comments inside the erased range are removed
							// in the main history, using the same ordered range as the audio.
							this.mainHistory.IndexMark.RemoveRange(fromPosition, toPosition, true);
							this.mainHistory.VerbalComment.RemoveRange(fromPosition, toPosition, true);
							this.mainHistory.IsEdited = true;

							// A Compare result other than SUCCESS is taken as a change, and only
							// then is the matching update event raised.
							if (this.mainHistory.IndexMark.Compare(orignalIndexMark) != ResultCode.SUCCESS)
							{
								this.CallUpdateIndexMark();
							}

							if (this.mainHistory.VerbalComment.Compare(orignalVerbalComment) != ResultCode.SUCCESS)
							{
								this.CallUpdateVerbalComment();
							}

							this.WriteHeaderInfo();
						}
						else
						{
							// In instruction-comment play only the position and a backup go to
							// icHistory. No marks are removed there.
							this.icHistory.PlayInfo.Position = curPos;
							this.icHistory.Backup();
						}

						resultCode = ResultCode.SUCCESS;
						// Saving is done only when the file was opened in EditDirect mode.
						// Otherwise SUCCESS is returned without saving.
						if (this.openMode == OpenMode.EditDirect)
						{
							resultCode = this.SaveForEditDirect();
						}
					}
					else
					{
						resultCode = ResultCode.DCMN_E_OTHER;
					}
				}
				else
				{
					resultCode = ResultCode.SUCCESS;				
				}
				
				// The selection is reset to the uint.MaxValue pair on both the erase and cancel
				// paths. An exception earlier in the try block skips this line.
				recControl.SetSelection(uint.MaxValue, uint.MaxValue);
			}
			catch (Exception ex)
			{
				PlayerLog.Error(MethodInfo.GetCurrentMethod(), string.Empty, ex);
				if (resultCode == ResultCode.SUCCESS)
				{
					resultCode = ResultCode.DCMN_E_OTHER;
				}
			}

			// erasePosition is reset on every path after the precondition check, including a
			// cancel, a failure or an exception, so each erase needs a new StartPartialErase.
			this.erasePosition = int.MinValue;
			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}
		#endregion
		#region Undo/Redo
		/// <summary>
		/// 編集を行う前の状態に戻します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode Undo()
		{
			// No Info entry is logged on entry, unlike most operations in this file. Only warnings
			// and failures are logged.
			if (!IsExecuteUndo())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			ResultCode resultCode = ResultCode.DCMN_E_OTHER;
			try
			{
				// The position is read before the control undoes the edit, because undoing can
				// change the audio and therefore the valid range.
				int curPos = this.Position;
				IRecControl recControl = (IRecControl)objCurrentPlayControl;
				if (recControl.Undo() >= 0)
				{
					int duration = this.Duration;
					// The position is clamped to the duration after the undo. If the position was
					// 9000 and the restored duration is 7000, the control is moved to 7000.
					int option = Math.Min(this.Position, duration);

					this.objCurrentPlayControl.SetPosition((uint)option);
						
					this.CallUpdateDuration(duration);
					this.CallUpdatePosition(option);

					if (!this.IsInstructionCommentPlay())
					{
						IndexMarkList orignalIndexMark = this.mainHistory.IndexMark.Clone();
						VerbalCommentList orignalVerbalComment = this.mainHistory.VerbalComment.Clone();

						this.mainHistory.PlayInfo.Position = curPos;
						// The history undo restores the marks and the position saved by Backup.
						// The original marks are cloned first, so only real changes raise update
						// events.
						this.mainHistory.Undo();
						this.mainHistory.IsEdited = true;

						if (this.mainHistory.IndexMark.Compare(orignalIndexMark) != ResultCode.SUCCESS)
						{
							this.CallUpdateIndexMark();
						}

						if (this.mainHistory.VerbalComment.Compare(orignalVerbalComment) != ResultCode.SUCCESS)
						{
							this.CallUpdateVerbalComment();
						}

						this.WriteHeaderInfo();
						// After the history undo, the saved position replaces the clamped one and
						// is clamped again to the new duration.
						option = Math.Min(this.mainHistory.PlayInfo.Position, duration);
					}
					else
					{
						this.icHistory.PlayInfo.Position = curPos;
						this.icHistory.Undo();
						option = Math.Min(this.icHistory.PlayInfo.Position, duration);
					}

					this.objCurrentPlayControl.SetPosition((uint)option);
					this.CallUpdatePosition(option);
					// SaveForEditDirect runs after every successful undo whatever the open mode,
					// and its code becomes the result.
					resultCode = this.SaveForEditDirect();
				}
				else
				{
					// A failed undo by the control is reported with the code for a failed stop.
					resultCode = ResultCode.DCMN_E_PLAYER_FAILED_TO_STOP;
				}
			}
			catch (Exception ex)
			{
				PlayerLog.Error(MethodInfo.GetCurrentMethod(), string.Empty, ex);
				if (resultCode == ResultCode.SUCCESS)
				{
					resultCode = ResultCode.DCMN_E_OTHER;
				}
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}

		/// <summary>
		/// 編集を行った状態に戻します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode Redo()
		{
			if (!IsExecuteRedo())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			ResultCode resultCode = ResultCode.DCMN_E_OTHER;
			try
			{
				IRecControl recControl = (IRecControl)objCurrentPlayControl;
				// Redo follows the same sequence as Undo: the control first, then a clamped
				// position, then the history, then a second clamp and a save.
				if (recControl.Redo() >= 0)
				{
					int duration = this.Duration;
					int option = Math.Min(this.Position, duration);

					this.objCurrentPlayControl.SetPosition((uint)option);

					this.CallUpdateDuration(duration);
					this.CallUpdatePosition(option);

					if (!this.IsInstructionCommentPlay())
					{
						IndexMarkList orignalIndexMark = this.mainHistory.IndexMark.Clone();
						VerbalCommentList orignalVerbalComment = this.mainHistory.VerbalComment.Clone();

						// Unlike Undo, PlayInfo.Position is not set before this call. The position
						// used below is whatever the history holds after Redo.
						this.mainHistory.Redo();
						this.mainHistory.IsEdited = true;

						if (this.mainHistory.IndexMark.Compare(orignalIndexMark) != ResultCode.SUCCESS)
						{
							this.CallUpdateIndexMark();
						}

						if (this.mainHistory.VerbalComment.Compare(orignalVerbalComment) != ResultCode.SUCCESS)
						{
							this.CallUpdateVerbalComment();
						}

						this.WriteHeaderInfo();
						// Clamps the redone position to the current duration, in the same way as
						// Undo.
						option = Math.Min(this.mainHistory.PlayInfo.Position, duration);
					}
					else
					{
						this.icHistory.Redo();
						option = Math.Min(this.icHistory.PlayInfo.Position, duration);
					}

					this.objCurrentPlayControl.SetPosition((uint)option);
					this.CallUpdatePosition(option);
					// As in Undo, SaveForEditDirect is always called on success and its code is
					// returned.
					resultCode = this.SaveForEditDirect();
				}
				else
				{
					resultCode = ResultCode.DCMN_E_PLAYER_FAILED_TO_STOP;
				}
			}
			catch (Exception ex)
			{
				PlayerLog.Error(MethodInfo.GetCurrentMethod(), string.Empty, ex);
				if (resultCode == ResultCode.SUCCESS)
				{
					resultCode = ResultCode.DCMN_E_OTHER;
				}
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}
		#endregion
		#region 登録ロケマーク
		/// <summary>
		/// 登録ロケマークの開始位置を設定します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode StartVerbalComment()
		{
			if (!IsExecuteStartVerbalComment())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}
			PlayerLog.Info(MethodInfo.GetCurrentMethod(), PlayerLog.Args());

			ResultCode resultCode = ResultCode.DCMN_E_OTHER;
			// While recording, the start is set only if none is pending. A second call before
			// EndVerbalComment keeps the first start.
			if (this.playerState == PlayerState.Rec)
			{
				if (this.verbalCommentPosition < 0)
				{
					this.verbalCommentPosition  = this.Position;
					resultCode = ResultCode.SUCCESS;
				}
			}
			else
			{
				// When not recording, the player stops, remembers the start, and begins recording.
				// The flag makes EndVerbalComment stop that recording instead of adding a range.
				this.Stop();
				this.verbalCommentPosition = this.Position;
				this.verbalCommentOnlyRecording = true;
				
				this.Rec();
			}

			// A call while recording with a start already pending keeps the DCMN_E_OTHER default
			// and is logged as a failure.
			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}

		/// <summary>
		/// 登録ロケマークの終了位置を設定して登録します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode EndVerbalComment()
		{
			// Ends the range without cancelling, so a verbal comment is added if the range is not
			// empty.
			return EndVerbalComment(false);
		}

		/// <summary>
		/// 登録ロケマークの終了位置を設定して登録します。
		/// </summary>
		///<param name="cancel">
		///		<list type="string">
		///			<item>True なら登録ロケしない。</item>
		///			<item>False なら登録ロケする。</item>
		///		</list>
		///</param>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode EndVerbalComment(bool cancel)
		{
			if (!IsExecuteEndVerbalComment())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}
			PlayerLog.Info(MethodInfo.GetCurrentMethod(), PlayerLog.Args(cancel));

			ResultCode resultCode = ResultCode.DCMN_E_OTHER;
			// With no pending start, which is signalled by a negative verbalCommentPosition,
			// nothing changes and the DCMN_E_OTHER default is returned.
			if (this.verbalCommentPosition >= 0)
			{
				if (!cancel)
				{
					// The flag is cleared before Stop, because Stop from Rec calls
					// EndVerbalComment again. With the flag cleared, that nested call takes the
					// range-adding branch instead of calling Stop a second time.
					if (this.verbalCommentOnlyRecording)
					{
						this.verbalCommentOnlyRecording = false;
						this.Stop();
					}
					else
					{
						int curPos = this.Position;
						// The two ends are ordered, so moving backwards still gives a valid range.
						// A start of 5000 with the current position at 3000 gives the range 3000
						// to 5000.
						int start = Math.Min(this.verbalCommentPosition, curPos);
						int end = Math.Max(this.verbalCommentPosition, curPos);

						// recordingInfo receives the current duration and position before the
						// comment is added.
						this.recordingInfo.CurrentDuration = this.Duration;
						this.recordingInfo.CurrentPosition = curPos;

						// An empty range, where the start equals the current position, adds
						// nothing and still returns SUCCESS.
						if (start < end)
						{
							resultCode = this.recordingInfo.AddVerbalComment(new DssVerbalComment(start, end));
							if (resultCode == ResultCode.SUCCESS)
							{
								this.CallUpdateVerbalComment();
							}
						}
						else
						{
							resultCode = ResultCode.SUCCESS;							
						}
					}
				}

				// The pending start and the recording flag are cleared whether the range was
				// added, cancelled or rejected.
				this.verbalCommentPosition = int.MinValue;
				this.verbalCommentOnlyRecording = false;
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}

		#endregion
		
		#region インデックスマーク
		
		#region 現在位置移動

		/// <summary>
		/// 再生位置を先頭に移動します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode MoveTopPosition()
		{
			if (!IsExecuteMovePosition())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}
			PlayerLog.Info(MethodInfo.GetCurrentMethod(), PlayerLog.Args());

			ResultCode resultCode = ResultCode.DCMN_E_OTHER;

			// Moves to 0 without stopping first, unlike MoveEndPosition.
			int newPos = 0;
			this.Position = newPos;
			// The update event is raised only if reading Position back gives the target. If the
			// setter did not take effect, the method returns the DCMN_E_OTHER default.
			if (this.Position == newPos)
			{
				this.CallUpdatePosition(newPos);
				resultCode = ResultCode.SUCCESS;
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}
		
		/// <summary>
		/// 再生位置を最後に移動します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode MoveEndPosition()
		{
			if (!IsExecuteMovePosition())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}
			PlayerLog.Info(MethodInfo.GetCurrentMethod(), PlayerLog.Args());

			ResultCode resultCode = ResultCode.DCMN_E_OTHER;

			// Stops before moving, and the stop result is not checked. From Play this also applies
			// the auto back-space before the jump to the end.
			this.Stop();

			// The end of the audio is taken as the current Duration, read after the stop.
			int newPos = this.Duration;
			this.Position = newPos;
			if (this.Position == newPos)
			{
				this.CallUpdatePosition(newPos);
				resultCode = ResultCode.SUCCESS;
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}
		#endregion
		
		#region 現在位置後のインデックスマーク位置に移動

		/// <summary>
		/// 再生位置を次のインデックスマークに移動します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>
		public ResultCode MoveNextIndexMark()
		{
			if (!IsExecuteMoveIndexMark())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			int targetPos = 0;
			// The search wraps around or stops at the end as loopMovePosition directs. Any code
			// other than SUCCESS is passed back to the caller unchanged.
			ResultCode resultCode = this.GetNextIndexMark(out targetPos, this.loopMovePosition);
			if (resultCode == ResultCode.SUCCESS)
			{
				PlayerLog.Info(MethodInfo.GetCurrentMethod(), targetPos.ToString());
				this.Position = targetPos;
				// If the position setter did not take effect, the code stays SUCCESS from the
				// search, but no position-update event is raised.
				if (this.Position == targetPos)
				{
					this.CallUpdatePosition(targetPos);
					resultCode = ResultCode.SUCCESS;
				}
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}

		/// <summary>
		/// 再生位置を前のインデックスマークに移動します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode MovePreviousIndexMark()
		{
			if (!IsExecuteMoveIndexMark())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			int targetPos = 0;
			// Works like MoveNextIndexMark, but searches backwards from the current position.
			ResultCode resultCode = this.GetPreviousIndexMark(out targetPos, this.loopMovePosition);
			if (resultCode == ResultCode.SUCCESS)
			{
				PlayerLog.Info(MethodInfo.GetCurrentMethod(), targetPos.ToString());
				this.Position = targetPos;
				if (this.Position == targetPos)
				{
					this.CallUpdatePosition(targetPos);
					resultCode = ResultCode.SUCCESS;
				}
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}
		#endregion
		
		#region 現在位置後の登録ロケマーク位置に移動

		/// <summary>
		/// 再生位置を次の登録ロケマークに移動します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode MoveNextVerbalComment()
		{
			if (!IsExecuteMoveVerbalComment())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}
			int targetPos = 0;
			// Works like the index-mark move, but searches the verbal comment list.
			ResultCode resultCode = this.GetNextVerbalComment(out targetPos, this.loopMovePosition);
			if (resultCode == ResultCode.SUCCESS)
			{
				PlayerLog.Info(MethodInfo.GetCurrentMethod(), targetPos.ToString());
				this.Position = targetPos;
				if (this.Position == targetPos)
				{
					this.CallUpdatePosition(targetPos);
					resultCode = ResultCode.SUCCESS;
				}
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}

		/// <summary>
		/// 再生位置を前の登録ロケマークに移動します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode MovePreviousVerbalComment()
		{
			if (!IsExecuteMoveVerbalComment())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}
			int targetPos = 0;
			// A backwards search of the verbal comment list. The result is handled in the same way
			// as the other moves.
			ResultCode resultCode = this.GetPreviousVerbalComment(out targetPos, this.loopMovePosition);
			if (resultCode == ResultCode.SUCCESS)
			{
				PlayerLog.Info(MethodInfo.GetCurrentMethod(), targetPos.ToString());
				this.Position = targetPos;
				if (this.Position == targetPos)
				{
					this.CallUpdatePosition(targetPos);
					resultCode = ResultCode.SUCCESS;
				}
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}

		#endregion

		#region 現在位置後のいずれかの設定があるポイント位置に移動

		/// <summary>
		/// 再生位置を次のインデックスマークまたは登録ロケマークに移動します。
		/// </summary>
		/// <param name="indexMark">
		/// true  : インデックスマークに移動
		/// false : インデックスマークを無視
		/// </param>
		/// <param name="verbalComment">
		/// true  : 登録ロケマークに移動
		/// false : 登録ロケマークを無視
		/// </param>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>
		public ResultCode MoveNextPoint(bool indexMark, bool verbalComment)
		{
			// Asking for neither kind of mark is a caller error and gives DCMN_E_INVALID_ARGUMENT,
			// which is logged as an error and not as a warning.
			if (!indexMark && !verbalComment)
			{
				PlayerLog.Error(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_E_INVALID_ARGUMENT.ToString());
				return ResultCode.DCMN_E_INVALID_ARGUMENT;
			}

			bool isExecuteIndexMark = IsExecuteMoveIndexMark();
			bool isExecuteVarbalComment = IsExecuteMoveVerbalComment();
			if (!isExecuteIndexMark && !isExecuteVarbalComment)
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			// Each requested kind is dropped if its own move check fails. The move goes ahead if
			// at least one requested kind is still allowed.
			if (!isExecuteIndexMark)
			{
				indexMark = false;
			}
			if (!isExecuteVarbalComment)
			{
				verbalComment = false;
			}

			// This catches a request for one kind only when the other kind is the only one
			// allowed, for example indexMark true and verbalComment false while only verbal
			// comment moves are allowed.
			if (!indexMark && !verbalComment)
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			ResultCode resultCode = ResultCode.SUCCESS;
			int targetPos = 0;
			int targetPosIndexMark = 0;
			int targetPosVerbalComment = 0;

			if (indexMark)
			{
				// A kind whose search fails is dropped quietly, so the move can still use the
				// other kind.
				if (this.GetNextIndexMark(out targetPosIndexMark, this.loopMovePosition) != ResultCode.SUCCESS)
				{
					indexMark = false;
				}
			}

			if (verbalComment)
			{
				if (this.GetNextVerbalComment(out targetPosVerbalComment, this.loopMovePosition) != ResultCode.SUCCESS)
				{
					verbalComment = false;
				}
			}

			if (indexMark && verbalComment)
			{
				// The nearer of the two following marks wins. With the next index mark at 4000 and
				// the next verbal comment at 6000, the target is 4000.
				targetPos = Math.Min(targetPosIndexMark, targetPosVerbalComment);
			}
			else if (indexMark)
			{
				targetPos = targetPosIndexMark;
			}
			else if (verbalComment)
			{
				targetPos = targetPosVerbalComment;
			}
			else
			{
				// DCMN_W_DATA_NOT_EXIST is returned only when no requested and allowed kind has a
				// mark in that direction.
				resultCode = ResultCode.DCMN_W_DATA_NOT_EXIST;
			}

			if (resultCode == ResultCode.SUCCESS)
			{
				PlayerLog.Info(MethodInfo.GetCurrentMethod(), targetPos.ToString());
				this.Position = targetPos;
				if (this.Position == targetPos)
				{
					this.CallUpdatePosition(targetPos);
					resultCode = ResultCode.SUCCESS;
				}
			}

			// Logs through FailedWarn, so an empty result is recorded as a warning and not as an
			// error.
			PlayerLog.FailedWarn(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}

		/// <summary>
		/// 再生位置を前のインデックスマークまたは登録ロケマークに移動します。
		/// </summary>
		/// <param name="indexMark">
		/// true  : インデックスマークに移動
		/// false : インデックスマークを無視
		/// </param>
		/// <param name="verbalComment">
		/// true  : 登録ロケマークに移動
		/// false : 登録ロケマークを無視
		/// </param>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>
		public ResultCode MovePreviousPoint(bool indexMark, bool verbalComment)
		{
			if (!indexMark && !verbalComment)
			{
				PlayerLog.Error(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_E_INVALID_ARGUMENT.ToString());
				return ResultCode.DCMN_E_INVALID_ARGUMENT;
			}

			// Uses the same argument and precondition handling as MoveNextPoint.
			bool isExecuteIndexMark = IsExecuteMoveIndexMark();
			bool isExecuteVarbalComment = IsExecuteMoveVerbalComment();
			if (!isExecuteIndexMark && !isExecuteVarbalComment)
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			if (!isExecuteIndexMark)
			{
				indexMark = false;
			}
			if (!isExecuteVarbalComment)
			{
				verbalComment = false;
			}

			if (!indexMark && !verbalComment)
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			ResultCode resultCode = ResultCode.SUCCESS;
			int targetPos = 0;
			int targetPosIndexMark = 0;
			int targetPosVerbalComment = 0;

			if (indexMark)
			{
				if (this.GetPreviousIndexMark(out targetPosIndexMark, this.loopMovePosition) != ResultCode.SUCCESS)
				{
					indexMark = false;
				}
			}
			if (verbalComment)
			{
				if (this.GetPreviousVerbalComment(out targetPosVerbalComment, this.loopMovePosition) != ResultCode.SUCCESS)
				{
					verbalComment = false;
				}
			}

			if (indexMark && verbalComment)
			{
				// Going backwards, the nearer mark is the larger position. With an index mark at
				// 2000 and a verbal comment at 3000, the target is 3000.
				targetPos = Math.Max(targetPosIndexMark, targetPosVerbalComment);
			}
			else if (indexMark)
			{
				targetPos = targetPosIndexMark;
			}
			else if (verbalComment)
			{
				targetPos = targetPosVerbalComment;
			}
			else
			{
				// DCMN_W_DATA_NOT_EXIST is returned when neither kind has a previous mark.
				resultCode = ResultCode.DCMN_W_DATA_NOT_EXIST;
			}

			if (resultCode == ResultCode.SUCCESS)
			{
				PlayerLog.Info(MethodInfo.GetCurrentMethod(), targetPos.ToString());
				this.Position = targetPos;
				if (this.Position == targetPos)
				{
					this.CallUpdatePosition(targetPos);
					resultCode = ResultCode.SUCCESS;
				}
			}

			PlayerLog.FailedWarn(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}
		#endregion
		#region インデックスマークの設定/解除
		/// <summary>
		/// 現在位置にインデックスマークを設定します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode AddIndexMark()
		{
			// Uses the position at the time of the call. While recording, this is the live
			// position.
			return AddIndexMark(this.Position);
		}

		/// <summary>
		/// 指定位置にインデックスマークを設定します。
		/// </summary>
		/// <param name="position">位置(ms)</param>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode AddIndexMark(int position)
		{	
			if (!IsExecuteAddIndexMark())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}

			int duration = this.Duration;
			// Positions past the current duration are rejected. With a duration of 7000,
			// AddIndexMark(7500) returns DCMN_E_INVALID_ARGUMENT.
			if (position > duration)
			{
				PlayerLog.Error(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_E_INVALID_ARGUMENT.ToString());
				return ResultCode.DCMN_E_INVALID_ARGUMENT;
			}
			PlayerLog.Info(MethodInfo.GetCurrentMethod(), position.ToString());

			ResultCode resultCode = ResultCode.DCMN_E_OTHER;

			// During recording the mark goes to recordingInfo together with the latest duration.
			// It reaches mainHistory only when Stop copies the recorded marks.
			if (this.playerState == PlayerState.Rec)
			{
				this.recordingInfo.CurrentDuration = duration;				
				resultCode = this.recordingInfo.AddIndexMark(position);
			}
			else
			{
				// Outside recording, a position already used by a verbal comment is skipped, and
				// the method then returns the DCMN_E_OTHER default.
				if (this.mainHistory.VerbalComment.Find(position) == -1)
				{
					resultCode = this.mainHistory.IndexMark.Add(position);
					if (resultCode == ResultCode.SUCCESS)
					{
						this.mainHistory.IsEdited = true;
						this.WriteHeaderInfo();
					}
				}
			}
			
			// The update event fires for both the recording path and the history path, but only on
			// success.
			if (resultCode == ResultCode.SUCCESS)
			{
				this.CallUpdateIndexMark();
			}

			PlayerLog.FailedWarn(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}
		
		/// <summary>
		/// 現在位置のインデックスマークを解除します。
		/// </summary>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode RemoveIndexMark()
		{
			// Removes a mark only if there is one exactly at the current position.
			return RemoveIndexMark(this.Position);
		}

		/// <summary>
		/// 指定位置のインデックスマークを解除します。
		/// </summary>
		/// <param name="position">位置(ms)</param>
		/// <returns>
		/// 正常終了した場合は <see cref="ResultCode.SUCCESS"/> が返ります。<para>
		/// 異常終了した場合、エラーコードが返ります。
		///	</para>
		/// </returns>	
		public ResultCode RemoveIndexMark(int position)
		{	
			if(!IsExecuteRemoveIndexMark())
			{
				PlayerLog.Warn(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION.ToString());
				return ResultCode.DCMN_W_EXECUTION_CONDITION_VIOLATION;
			}
			// Rejects positions past the duration, using the same bound as AddIndexMark.
			if (position > this.Duration)
			{
				PlayerLog.Error(MethodInfo.GetCurrentMethod(), ResultCode.DCMN_E_INVALID_ARGUMENT.ToString());
				return ResultCode.DCMN_E_INVALID_ARGUMENT;
			}
			PlayerLog.Info(MethodInfo.GetCurrentMethod(), position.ToString());

			// Removes the mark only from mainHistory, whatever the player state or
			// instruction-comment mode. A missing mark returns the code from Remove, and that code
			// is logged as a failure.
			ResultCode resultCode = this.mainHistory.IndexMark.Remove(position);
			if (resultCode == ResultCode.SUCCESS)
			{
				this.mainHistory.IsEdited = true;
				// Saves the header before announcing the change, in the same order as the history
				// path of AddIndexMark.
				this.WriteHeaderInfo();
				this.CallUpdateIndexMark();
			}

			PlayerLog.FailedError(resultCode, MethodInfo.GetCurrentMethod(), resultCode.ToString());

			return resultCode;
		}
		#endregion
	#endregion
	}
	#endregion
}
