/*
 * Drives timed fast-forward, rewind and cue movement, and keeps a recording's index marks and
 * verbal-comment ranges consistent while it is edited. PositionChangeCommand runs a 100 ms
 * WinForms timer. Each tick adds to the elapsed counters and calls BlockProc, which picks a speed
 * level from positionChangeSettings once per 1000 ms block and then raises ChangePosition with a
 * per-tick position offset, a play speed, or both. Levels come from a constructor or Initialize; a
 * handler must be attached before Start, and End stops the timer. RecordingInfo keeps the marks
 * and comments present when recording began plus those added since, and rebuilds the current lists
 * on each read by shifting (insert recording) or cutting (overwrite) the recorded span.
 * VerbalCommentList is the capacity-bounded list of comment ranges, ordered by StartTime, that it
 * uses.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DSS.PlayerLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// Sent with every ChangePosition. SetPlay asks the handler to apply PlayRelativePosition and,
	/// in playing mode, SpeedRate. EnableDisplayPosition marks OffsetForDisplay as meaningful.
	/// SpeedRate is only assigned at a block start in playing mode and otherwise keeps its default.
	/// </summary>
	internal class PositionChangeEventArgs : EventArgs
	{
		internal bool EnableDisplayPosition;
		internal int OffsetForDisplay;
		internal bool SetPlay;
		internal int PlayRelativePosition;
		internal double SpeedRate;
	}

	internal class PositionChangeCommand
	{
		#region Constants

		/// <summary>
		/// Granularity of movement per second. Initialize accepts only non-zero multiples of 500,
		/// and the WindingSpeed constructor rounds each level toward zero to a multiple of it.
		/// </summary>
		private const int	MovementUnit	= 500;
		/// <summary>
		/// Length of one speed block in ms; the level is only re-chosen once this much time has
		/// built up in the current block. It is also the factor that turns a WindingSpeed rate into
		/// movement per second and seconds into ms.
		/// </summary>
		protected const int	BlockInterval	= 1000;

		#endregion

		#region Members

		private System.ComponentModel.Container components;
		/// <summary>
		/// Created in InitializeComponent with a 100 ms Interval; every Tick advances both elapsed
		/// counters and runs BlockProc.
		/// </summary>
		private System.Windows.Forms.Timer timerMove;

		/// <summary>
		/// Speed levels, searched by BlockProc from the highest index downward. ElapsedTime is the
		/// ms since Start after which a level may apply; MovementPerSec is the positions moved per
		/// second, and a negative value means backward.
		/// </summary>
		protected PositionChangeSetting[] positionChangeSettings;

		/// <summary>
		/// ms since Start or Reset, capped at 100000 by the tick handler; a value of zero makes
		/// BlockProc choose a level.
		/// </summary>
		protected int						totalElapsedTime;
		/// <summary>
		/// When true, BlockProc sets play speed once per block and steps by offsets only for fast
		/// or backward levels; when false, every call sends a relative jump.
		/// </summary>
		protected bool						playing;
		protected PositionChangeStatus		status;

		#endregion

		#region Events

		/// <summary>
		/// Raised on every BlockProc call; Start refuses to run without a handler because BlockProc
		/// invokes it without a null check.
		/// </summary>
		internal event PositionChangeEventHandler ChangePosition;

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves the settings empty, so Initialize must supply levels before Start can succeed;
		/// derived commands replace the array after this constructor runs.
		/// </summary>
		internal PositionChangeCommand()
		{
			InitializeComponent();
			this.totalElapsedTime = 0;
			this.playing = false;
			this.positionChangeSettings = new PositionChangeSetting[]{};
			this.status = new PositionChangeStatus();
		}


		/// <summary>
		/// Initialize winding speed
		/// </summary>
		/// <param name="windingSpeed">winding speed</param>
		/// <param name="reverse">reverse</param>
		/// <param name="play">play</param>
		internal PositionChangeCommand(WindingSpeed windingSpeed, bool reverse, bool play)
		{
			PlayerLog.Info( System.Reflection.MethodBase.GetCurrentMethod(),
							PlayerLog.Args( windingSpeed.Level1Rate, 
											windingSpeed.Level1second, 
											windingSpeed.Level2Rate, 
											windingSpeed.Level2second, 
											windingSpeed.Level3Rate, 
											windingSpeed.Level3second, 
											windingSpeed.Level4Rate, 
											windingSpeed.Level4second, 
											reverse, 
											play) );

			InitializeComponent();
			this.totalElapsedTime = 0;
			this.status = new PositionChangeStatus();
			this.playing = play;
			this.positionChangeSettings = new PositionChangeSetting[4];

			// The reverse flag flips the sign of every level. Example: Level1Rate 2.5 gives 2500,
			// and 2500/500*500 stays 2500. Rate 1.3 gives 1300, which integer division trims to
			// 1000. Reversed, -1300/500 is -2, so the level becomes -1000.
			double factor = (reverse ? -BlockInterval : BlockInterval);

			this.positionChangeSettings[0].ElapsedTime			= 0;
			this.positionChangeSettings[0].MovementPerSec		= ((int)((double)windingSpeed.Level1Rate * factor) / MovementUnit) * MovementUnit;

			// Each later level starts once the previous level's seconds value, cast to int and
			// scaled to ms, has elapsed since Start; Level1second 3 makes level 1 eligible from
			// 3000 ms. Level 0 starts at 0.
			this.positionChangeSettings[1].ElapsedTime			= ((int)windingSpeed.Level1second) * BlockInterval;
			this.positionChangeSettings[1].MovementPerSec		= ((int)((double)windingSpeed.Level2Rate * factor) / MovementUnit) * MovementUnit;

			this.positionChangeSettings[2].ElapsedTime			= ((int)windingSpeed.Level2second) * BlockInterval;
			this.positionChangeSettings[2].MovementPerSec		= ((int)((double)windingSpeed.Level3Rate * factor) / MovementUnit) * MovementUnit;
			
			this.positionChangeSettings[3].ElapsedTime			= ((int)windingSpeed.Level3second) * BlockInterval;
			this.positionChangeSettings[3].MovementPerSec		= ((int)((double)windingSpeed.Level4Rate * factor) / MovementUnit) * MovementUnit;
		}
		#endregion

		#region Destructor

		/// <summary>
		/// Stops the timer through End and releases the container that owns it.
		/// </summary>
		~PositionChangeCommand()
		{
			this.End();
			if( this.components != null )
			{
				this.components.Dispose();
				this.components = null;
			}
		}

		#endregion

		#region Methods

		#region Interface

		/// <summary>
		/// Initialize winding
		/// </summary>
		/// <param name="playing">play or reverse</param>
		/// <param name="settings">PositionChangeSetting sequence</param>
		/// <returns>Error code</returns>
		internal virtual ResultCode Initialize(bool playing, PositionChangeSetting[] settings)
		{
			// A null or empty sequence is rejected before any level is examined.
			if( settings == null || settings.Length == 0 )
			{
				PlayerLog.Error( System.Reflection.MethodBase.GetCurrentMethod(), ResultCode.SYS_E_PARAMETER.ToString() );
				return ResultCode.SYS_E_PARAMETER;
			}
			for(int i = 0; i < settings.Length; i++ )
			{
				// A single level with zero movement or one that is not a multiple of 500 rejects
				// the whole call, and the previous settings and playing flag stay in force.
				if( settings[i].MovementPerSec == 0 || (settings[i].MovementPerSec % MovementUnit) != 0 )
				{
					PlayerLog.Error( System.Reflection.MethodBase.GetCurrentMethod(), ResultCode.SYS_E_PARAMETER.ToString() );
					return ResultCode.SYS_E_PARAMETER;
				}
			}

			this.playing = playing;
			// The caller's array reference is stored, so later edits to it change the levels of
			// the running command.
			this.positionChangeSettings = settings;

			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// Start winding
		/// </summary>
		/// <returns>Error code</returns>
		internal virtual ResultCode Start()
		{
			// At least one level is required because BlockProc indexes positionChangeSettings and
			// calls ChangePosition directly.
			if( this.ChangePosition == null
				|| this.positionChangeSettings == null
				|| this.positionChangeSettings.Length == 0 )
			{
				PlayerLog.Error( System.Reflection.MethodBase.GetCurrentMethod(), ResultCode.SYS_E_UNEXPECTED.ToString() );
				return ResultCode.SYS_E_UNEXPECTED;
			}

			// Runs the first block at once, so the handler gets an event at time 0 instead of
			// after the first 100 ms tick. totalElapsedTime is 0 after construction, End or Reset,
			// which makes BlockProc choose a level.
			this.BlockProc();

			timerMove.Enabled = true;
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// Reset winding
		/// </summary>
		/// <returns>Error code</returns>
		internal virtual ResultCode Reset()
		{
			// Restarts the level progression without stopping the timer. The next tick raises
			// totalElapsedTime to 100 before BlockProc runs, so the current level goes on until
			// ElapsedTimeInBlock reaches 1000; the level is then re-chosen as if 1000 ms had
			// passed.
			this.totalElapsedTime = 0;
			this.status.ElapsedTimeInBlock = 0;
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// End winding
		/// </summary>
		/// <returns>Error code</returns>
		internal virtual ResultCode End()
		{
			// Stops ticking and drops all block state, so a later Start chooses levels from time 0
			// again.
			timerMove.Enabled = false;
			this.totalElapsedTime = 0;
			this.status = new PositionChangeStatus();
			return ResultCode.SUCCESS;
		}

		#endregion

		/// <summary>
		/// Called once by Start and then on every tick. At a block start it re-chooses the level
		/// and computes the play speed and per-tick offset; on every call it then raises
		/// ChangePosition.
		/// </summary>
		internal virtual ResultCode BlockProc()
		{
			PositionChangeStatus preStatus = this.status;

			// A new block begins on the first call and whenever 1000 ms have built up in the
			// current block, which is every tenth tick at the 100 ms interval.
			if( this.totalElapsedTime == 0
				|| this.status.ElapsedTimeInBlock >= PositionChangeCommand.BlockInterval )
			{
				// setteingindexの更新と、StatusInfoの初期化
				int i;
				// Picks the highest level whose start time has been reached and whose movement is
				// non-zero, falling back to index 0. Example: with start times 0, 3000, 6000 and
				// 9000 and totalElapsedTime 4500, i=3 and i=2 fail and i=1 matches, so level 1
				// runs.
				for( i = this.positionChangeSettings.Length-1; i > 0; i-- )
				{
					if( this.positionChangeSettings[i].MovementPerSec != 0
						&& this.totalElapsedTime >= this.positionChangeSettings[i].ElapsedTime )
					{
						break;
					}
				}

				this.status.SettingIndex				= i;
				this.status.ElapsedTimeInBlock			= 0;
				this.status.BlockStartPosition			= 0;
				// BlockStartPosition is always 0, so BlockEndPosition equals the signed movement
				// for one 1000 ms block.
				this.status.BlockEndPosition			= this.positionChangeSettings[i].MovementPerSec;
				this.status.OffsetPosition				= 0;
				this.status.PlaySpeed					= 0;
				
				int movementPerSec = this.positionChangeSettings[i].MovementPerSec;

				// playing時のみの処理
				if( this.playing )
				{
					// 再生スピードは、「1秒に移動するポジション単位の数」/ 1000(単位ポジション数が1000/sec)
					if( Math.Abs(movementPerSec) < 2000 )
					{
						// Play speed is the absolute movement per second divided by 1000, capped
						// at 2.0. For example, 500 gives 0.5, 1500 gives 1.5, and 2000 or more in
						// either direction gives 2.0.
						this.status.PlaySpeed = Math.Abs(movementPerSec/1000.0);
					}
					else
					{
						this.status.PlaySpeed = 2.0;
					}
				}

				// Offset stepping is used when play speed alone cannot cover the movement: above
				// 2000 forward, any backward level, or whenever playing is false. The offset is
				// one block's movement scaled to the timer interval, so 4000 * 100 / 1000 = 400
				// positions per tick. At exactly 2000 while playing, the offset stays 0 and the
				// 2.0 play speed does the moving.
				if( movementPerSec > 2000 ||
					movementPerSec < 0 ||
					!this.playing )
				{
					this.status.OffsetPosition				= (this.status.BlockEndPosition - this.status.BlockStartPosition)
					* this.timerMove.Interval / PositionChangeCommand.BlockInterval;
				}
			}

			PositionChangeEventArgs e = new PositionChangeEventArgs();
			e.EnableDisplayPosition = false;
			e.OffsetForDisplay = 0;
			e.SetPlay = false;
			e.PlayRelativePosition = 0;

			// playing時のみの処理
			if( this.playing )
			{
				// 2倍速以上の時は移動表示をする
				if( this.positionChangeSettings[this.status.SettingIndex].MovementPerSec > 2000 ||
					this.positionChangeSettings[this.status.SettingIndex].MovementPerSec < 0 )
				{
					// ブロックの開始位置だったら、前ブロックの終了offset座標
					if( this.status.ElapsedTimeInBlock == 0 )
					{
						// A display offset is reported only for levels above 2000 or backward. At
						// a block start it is taken from preStatus, read before the reset above;
						// within a block it is the current level's per-tick offset.
						e.OffsetForDisplay = preStatus.OffsetPosition;
					}
					else
					{
						e.OffsetForDisplay = this.status.OffsetPosition;
					}
					e.EnableDisplayPosition = true;
				}

				// Play位置、スピードの設定
				if( this.status.ElapsedTimeInBlock == 0 )
				{
					// Only a backward level has BlockEndPosition below the start of 0. The player
					// is then told to jump back by the whole block's movement, for example -4000
					// at each block start for a -4000 level; forward levels leave
					// PlayRelativePosition at 0 and change only the speed.
					if( this.status.BlockStartPosition > this.status.BlockEndPosition )
					{
						e.PlayRelativePosition = this.status.BlockEndPosition;
					}
					// Speed and SetPlay are sent once per block, at its start; later ticks in the
					// same block send SetPlay false.
					e.SpeedRate = this.status.PlaySpeed;
					e.SetPlay = true;
				}

			}
			else
			{
				// ブロックの開始位置だったら、前ブロックの終了offset座標を、
				// そうでなければ、現在までのoffset座標を渡す
				if( this.status.ElapsedTimeInBlock == 0 )
				{
					// Without playback, every call sets a relative jump: preStatus's offset at a
					// block start, otherwise the current per-tick offset. A 2000 level thus moves
					// 200 per tick, which is 2000 per second.
					e.PlayRelativePosition = preStatus.OffsetPosition;
				}
				else
				{
					e.PlayRelativePosition = this.status.OffsetPosition;
				}
				e.SetPlay = true;
			}

			// Invoked directly; Start has already checked that a handler is attached.
			this.ChangePosition( this, e );

			return ResultCode.SUCCESS;
		}

		protected void timerMove_Tick(object sender, System.EventArgs e)
		{
			// Both counters advance by the timer interval before BlockProc decides whether a new
			// block starts.
			this.status.ElapsedTimeInBlock += this.timerMove.Interval;
			this.totalElapsedTime += this.timerMove.Interval;
			// The cap keeps the counter from growing without bound during long winding; a level
			// whose ElapsedTime is at most 100000 stays selected once reached.
			if( this.totalElapsedTime > 100000 )
			{
				this.totalElapsedTime = 100000;
			}

			this.BlockProc();
		}

		/// <summary>
		/// 必要な変数を初期化
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timerMove = new System.Windows.Forms.Timer( this.components );
			this.timerMove.Interval = 100;
			this.timerMove.Tick += new System.EventHandler(this.timerMove_Tick);
		}

		#endregion
	}

	internal class FFCommand : PositionChangeCommand
	{
		/// <summary>
		/// The base constructor has already created the timer and an empty level array. This array
		/// replaces it with forward levels from 2000 per second at time 0 up to 32000 from 12000
		/// ms. With playing false, each tick moves by offset only, for example 200 per tick at
		/// level 0.
		/// </summary>
		internal FFCommand()
		{
			this.positionChangeSettings = new PositionChangeSetting[4];

			this.positionChangeSettings[0].ElapsedTime			= 0;
			this.positionChangeSettings[0].MovementPerSec		= 2000;

			this.positionChangeSettings[1].ElapsedTime			= 3 * 1000;
			this.positionChangeSettings[1].MovementPerSec		= 4000;
			
			this.positionChangeSettings[2].ElapsedTime			= 6 * 1000;
			this.positionChangeSettings[2].MovementPerSec		= 8000;
			
			this.positionChangeSettings[2].ElapsedTime			= 9 * 1000;
			this.positionChangeSettings[2].MovementPerSec		= 16000;
			
			this.positionChangeSettings[3].ElapsedTime			= 12 * 1000;
			this.positionChangeSettings[3].MovementPerSec		= 32000;

			this.playing										= false;
		}
	}

	internal class CueCommand : FFCommand
	{
		/// <summary>
		/// FFCommand's constructor runs first and this array replaces its one. With playing true,
		/// level 0 at 2000 plays at speed 2.0 with no offset stepping, while faster levels also
		/// report display offsets.
		/// </summary>
		internal CueCommand()
		{
			this.positionChangeSettings = new PositionChangeSetting[4];

			this.positionChangeSettings[0].ElapsedTime			= 0;
			this.positionChangeSettings[0].MovementPerSec		= 2000;

			this.positionChangeSettings[1].ElapsedTime			= 3 * 1000;
			this.positionChangeSettings[1].MovementPerSec		= 4000;
			
			this.positionChangeSettings[2].ElapsedTime			= 6 * 1000;
			this.positionChangeSettings[2].MovementPerSec		= 8000;
			
			this.positionChangeSettings[2].ElapsedTime			= 9 * 1000;
			this.positionChangeSettings[2].MovementPerSec		= 16000;
			
			this.positionChangeSettings[3].ElapsedTime			= 12 * 1000;
			this.positionChangeSettings[3].MovementPerSec		= 32000;

			this.playing										= true;
		}
	}

	internal class RewCommand : FFCommand
	{
		/// <summary>
		/// Backward levels with playing false: every tick sends a backward jump, for example -200
		/// per tick at level -2000.
		/// </summary>
		internal RewCommand()
		{
			this.positionChangeSettings = new PositionChangeSetting[4];

			this.positionChangeSettings[0].ElapsedTime			= 0;
			this.positionChangeSettings[0].MovementPerSec		= -2000;

			this.positionChangeSettings[1].ElapsedTime			= 3 * 1000;
			this.positionChangeSettings[1].MovementPerSec		= -4000;
			
			this.positionChangeSettings[2].ElapsedTime			= 6 * 1000;
			this.positionChangeSettings[2].MovementPerSec		= -8000;
			
			this.positionChangeSettings[2].ElapsedTime			= 9 * 1000;
			this.positionChangeSettings[2].MovementPerSec		= -16000;
			
			this.positionChangeSettings[3].ElapsedTime			= 12 * 1000;
			this.positionChangeSettings[3].MovementPerSec		= -32000;

			this.playing										= false;
		}
	}

	internal class RevCommand : FFCommand
	{
		/// <summary>
		/// Backward levels with playing true: the speed is capped at 2.0, and each block start
		/// sends a jump back by the level's whole movement, for example -2000 at level 0, plus
		/// display offsets.
		/// </summary>
		internal RevCommand()
		{
			this.positionChangeSettings = new PositionChangeSetting[4];

			this.positionChangeSettings[0].ElapsedTime			= 0;
			this.positionChangeSettings[0].MovementPerSec		= -2000;

			this.positionChangeSettings[1].ElapsedTime			= 3 * 1000;
			this.positionChangeSettings[1].MovementPerSec		= -4000;
			
			this.positionChangeSettings[2].ElapsedTime			= 6 * 1000;
			this.positionChangeSettings[2].MovementPerSec		= -8000;
			
			this.positionChangeSettings[2].ElapsedTime			= 9 * 1000;
			this.positionChangeSettings[2].MovementPerSec		= -16000;
			
			this.positionChangeSettings[3].ElapsedTime			= 12 * 1000;
			this.positionChangeSettings[3].MovementPerSec		= -32000;

			this.playing										= true;
		}
	}

	/// <summary>
	/// Holds the marks and comments present when recording started (Before*) plus those added since
	/// (add*), and recombines them on every Current* read. The StartPosition and BeforeDuration
	/// setters also reset the current position and duration, and the Before* setters empty the
	/// added lists, so together they mark the start of a new recording.
	/// </summary>
	internal class RecordingInfo
	{
		#region Members

		private bool				insertRecording;

		private int					startPosition;
		private int					currentPosition;
		private int					beforeDuration;
		private int					currentDuration;

		private IndexMarkList		beforeIndexMarks;
		private IndexMarkList		addIndexMarks;

		/// <summary>
		/// Copy of the result of the latest CurrentIndexMarks read, or of the Before value;
		/// IsChangedIndexMark compares against it.
		/// </summary>
		private IndexMarkList		lastAccessIndexMarks;

		private VerbalCommentList	beforeVerbalComments;
		private VerbalCommentList	addVerbalComments;

		private VerbalCommentList	lastAccessVerbalComments;

		#endregion

		#region Constructors

		internal RecordingInfo()
		{
			// 初期化
			this.Clear();
		}

		#endregion

		#region Methods

		#region Interface

		/// <summary>
		/// 録音情報の初期化
		/// </summary>
		internal void Clear()
		{
			// 初期化
			this.insertRecording	= false;
			this.startPosition		= 0;
			this.currentPosition	= 0;
			this.beforeDuration		= 0;
			this.currentDuration	= 0;
			this.beforeIndexMarks	= new IndexMarkList();
			this.addIndexMarks		= new IndexMarkList( 32 );
			this.lastAccessIndexMarks		= new IndexMarkList();
			this.beforeVerbalComments		= new VerbalCommentList();
			// Added comments are limited to 32 per recording; beyond that VerbalCommentList.Add
			// returns SYS_E_FULL_FAVORITES.
			this.addVerbalComments			= new VerbalCommentList( 32 );
			this.lastAccessVerbalComments	= new VerbalCommentList();
		}

		/// <summary>
		/// 録音時のインデックス位置を登録
		/// </summary>
		/// <param name="position">インデックス位置</param>
		/// <returns>エラーコード</returns>
		internal ResultCode AddIndexMark( int position )
		{
			// Positions from 0 up to and including the current duration are accepted.
			if( position < 0 || position > this.currentDuration )
			{
				return ResultCode.SYS_E_PARAMETER;
			}

			// Builds the merged current list so that IndexMarkList.Add judges the new position
			// against everything present. That merged list is then discarded, and only the
			// position is kept in addIndexMarks. The read also resets lastAccessIndexMarks to the
			// state before this mark, so a following IsChangedIndexMark returns true.
			IndexMarkList	marks	= this.CurrentIndexMarks;
	
			ResultCode	ret	= marks.Add( position );

			if( ret == ResultCode.SUCCESS )
			{
				this.addIndexMarks.Add( position );
			}

			return ret;
		}

		/// <summary>
		/// インデックスが変更されたか？
		/// </summary>
		/// <returns>true変更あり/false変更なし</returns>
		internal bool IsChangedIndexMark()
		{
			// lastAccessIndexMarks is read before CurrentIndexMarks because that getter overwrites
			// it; a second call with no change in between therefore returns false.
			IndexMarkList	lastMarks	= this.lastAccessIndexMarks;
			IndexMarkList	marks		= this.CurrentIndexMarks;

			bool ret	= false;

			if( marks.Compare(lastMarks) != ResultCode.SUCCESS )
			{
				ret	= true;
			}

			return ret;
		}

		/// <summary>
		/// USR情報領域に登録
		/// </summary>
		/// <param name="comment">USR情報</param>
		/// <returns>エラーコード</returns>
		internal ResultCode AddVerbalComment( DssFormat.DssVerbalComment comment )
		{
			// Only the start is checked against the current duration; an end beyond it is
			// accepted.
			if( comment.StartTime > this.currentDuration )
			{
				return ResultCode.SYS_E_PARAMETER;
			}

			// Follows the same pattern as AddIndexMark: VerbalCommentList.Add checks overlap and
			// capacity against the merged list, and on success the comment is also kept in
			// addVerbalComments.
			VerbalCommentList	comments	= this.CurrentVerbalComments;
	
			ResultCode	ret	= comments.Add( comment );

			if( ret == ResultCode.SUCCESS )
			{
				this.addVerbalComments.Add( comment );
			}

			return ret;
		}

		/// <summary>
		/// USR情報が変更されたか？
		/// </summary>
		/// <returns>true変更あり/false変更なし</returns>
		internal bool IsChangedVerbalComment()
		{
			// Uses the same read order as IsChangedIndexMark; Compare checks the count and each
			// StartTime/EndTime pair in index order.
			VerbalCommentList	lastComments	= this.lastAccessVerbalComments;
			VerbalCommentList	comments		= this.CurrentVerbalComments;

			bool ret	= false;

			if( comments.Compare(lastComments) != ResultCode.SUCCESS )
			{
				ret	= true;
			}
			return ret;
		}

		#endregion

		#region Properties

		/// <summary>
		/// [Property] 挿入録音
		/// </summary>
		internal bool InsertRecording
		{
			get
			{
				return this.insertRecording;
			}

			set
			{
				this.insertRecording	= value;
			}
		}

		/// <summary>
		/// [Property] 録音開始位置
		/// </summary>
		internal int StartPosition
		{
			get
			{
				return this.startPosition;
			}

			set
			{
				// Moving the start also moves the current position, so the recorded length,
				// currentPosition - startPosition, begins at 0.
				this.startPosition	= value;
				this.currentPosition	= value;
			}
		}

		/// <summary>
		/// [Property] 録音時位置
		/// </summary>
		internal int CurrentPosition
		{
			get
			{
				return this.currentPosition;
			}

			set
			{
				this.currentPosition	= value;
			}
		}

		/// <summary>
		/// [Property] 録音開始時録音時間
		/// </summary>
		internal int BeforeDuration
		{
			get
			{
				return this.beforeDuration;
			}

			set
			{
				// currentDuration is reset to the same value, so duration growth is measured from
				// here.
				this.beforeDuration	= value;
				this.currentDuration	= value;
			}
		}

		/// <summary>
		/// [Property] 現在時録音時間
		/// </summary>
		internal int CurrentDuration
		{
			get
			{
				return this.currentDuration;
			}

			set
			{
				this.currentDuration	= value;
			}
		}

		/// <summary>
		/// [Property] 録音開始時インデックス位置一覧
		/// </summary>
		internal IndexMarkList BeforeIndexMarks
		{
			get
			{
				return this.beforeIndexMarks;
			}

			set
			{
				// Both stored lists are clones, so later edits to the caller's list don't reach
				// them. Clearing the added marks starts a new set of additions, and the given list
				// becomes the change baseline.
				this.beforeIndexMarks		= value.Clone();
				this.addIndexMarks.Clear();
				this.lastAccessIndexMarks	= value.Clone();
			}
		}

		/// <summary>
		/// [Property] 現在時インデックス位置一覧
		/// </summary>
		internal IndexMarkList CurrentIndexMarks
		{
			get
			{
				// Rebuilt on every read from a clone, so beforeIndexMarks itself is never altered.
				// Insert recording calls OffsetRange from startPosition + 1 to beforeDuration by
				// the recorded length; overwrite calls RemoveRange from startPosition + 1 to
				// currentPosition. The marks added during recording are then appended.
				IndexMarkList	ret	= new IndexMarkList( this.beforeIndexMarks.Capacity );

				IndexMarkList	befores	= this.beforeIndexMarks.Clone();

				if( this.insertRecording == true )
				{
					int	len	= this.currentPosition - this.startPosition;
					befores.OffsetRange( this.startPosition + 1, this.beforeDuration, len );
					ret	= befores;
				}
				else
				{
					befores.RemoveRange( this.startPosition + 1, this.currentPosition, false );
					ret	= befores;
				}

				for( int i = 0; i < this.addIndexMarks.Count; i++ )
				{
					ret.Add( this.addIndexMarks[i] );
				}
				// Every read resets the baseline used by IsChangedIndexMark, including reads made
				// inside AddIndexMark.
				this.lastAccessIndexMarks	= ret.Clone();

				return ret;
			}
		}

		/// <summary>
		/// [Property] 最後にアクセスした時のインデックス位置一覧
		/// </summary>
		private IndexMarkList LastAccessIndexMarks
		{
			get
			{
				return this.lastAccessIndexMarks;
			}
		}

		/// <summary>
		/// [Property] 録音開始時USR情報一覧
		/// </summary>
		internal VerbalCommentList BeforeVerbalComments
		{
			get
			{
				return this.beforeVerbalComments;
			}

			set
			{
				// Same pattern as BeforeIndexMarks: cloned storage, added comments cleared, and
				// the baseline reset.
				this.beforeVerbalComments		= value.Clone();
				this.addVerbalComments.Clear();
				this.lastAccessVerbalComments	= value.Clone();
			}
		}

		/// <summary>
		/// [Property] 現在時USR情報一覧
		/// </summary>
		internal VerbalCommentList CurrentVerbalComments
		{
			get
			{
				// Same rebuild as CurrentIndexMarks, but the range starts at startPosition itself.
				// Insert example with start 5000, current 8000 and beforeDuration 20000:
				// OffsetRange(5000, 20000, 3000) moves [6000,8000) to [9000,11000) and splits
				// [4000,7000) into [4000,5000) and [8000,10000). Overwrite example:
				// RemoveRange(5000, 8000, false) trims [4000,7000) to [4000,5000) and drops
				// [6000,7500) entirely.
				VerbalCommentList	ret	= new VerbalCommentList( this.beforeVerbalComments.Capacity );

				VerbalCommentList	befores	= this.beforeVerbalComments.Clone();

				if( this.insertRecording == true )
				{
					int	len	= this.currentPosition - this.startPosition;
					befores.OffsetRange( this.startPosition, this.beforeDuration, len );
					ret	= befores;
				}
				else
				{
					befores.RemoveRange( this.startPosition, this.currentPosition, false );
					ret	= befores;
				}

				// Added comments go in through Add, which keeps the rebuilt list sorted and
				// rejects overlaps.
				for( int i = 0; i < this.addVerbalComments.Count; i++ )
				{
					ret.Add( this.addVerbalComments[i] );
				}
				// As in CurrentIndexMarks, every read resets the baseline that
				// IsChangedVerbalComment compares against.
				this.lastAccessVerbalComments	= ret.Clone();

				return ret;
			}
		}

		/// <summary>
		/// [Property] 最後にアクセスした時のUSR情報一覧
		/// </summary>
		private VerbalCommentList LastAccessVerbalComments
		{
			get
			{
				return this.lastAccessVerbalComments;
			}
		}

		#endregion

		#endregion
	}

	/// <summary>
	/// An ArrayList of DssVerbalComment ranges, bounded by capacity. Add rejects overlaps and
	/// re-sorts by StartTime, and Find and Remove treat each range as [StartTime, EndTime). The
	/// ItemArray setter and the range operations write entries without the overlap check.
	/// </summary>
	internal class VerbalCommentList
	{
		#region Members

		private int capacity;
		private ArrayList listData;

		#endregion

		#region Constructors

		internal VerbalCommentList()
		{
			// Default capacity is 32 entries.
			this.capacity	= 32;
			this.Clear();
		}

		internal VerbalCommentList(int capacity)
		{
			this.capacity	= capacity;
			this.Clear();
		}

		internal VerbalCommentList(DssFormat.DssVerbalComment[] comments)
		{
			if( comments != null )
			{
				// Capacity equals the array length, so the list starts full. A null array gives
				// capacity 0, after which every Add returns SYS_E_FULL_FAVORITES.
				this.capacity	= comments.Length;
				this.Clear();
				this.ItemArray	= comments;
			}
			else
			{
				this.capacity	= 0;
				this.Clear();
			}
		}

		internal VerbalCommentList(VerbalCommentList list)
		{
			if( list != null )
			{
				this.capacity	= list.capacity;
				this.Clear();
				this.ItemArray	= list.ItemArray;
			}
			else
			{
				this.capacity	= 0;
				this.Clear();
			}
		}

		#endregion

		#region Destructor

		~VerbalCommentList()
		{
			this.listData	= null;
		}

		#endregion

		#region Methods

		#region Interface

		/// <summary>
		/// 初期化
		/// </summary>
		internal void Clear()
		{
			this.listData	= new ArrayList();
		}

		/// <summary>
		/// クローン
		/// </summary>
		/// <returns>VerbalCommentListインスタンス</returns>
		internal VerbalCommentList Clone()
		{
			// Capacity is set before the items, because the default of 32 would otherwise truncate
			// longer lists in the ItemArray setter.
			VerbalCommentList newList	= new VerbalCommentList();
			newList.Capacity	= this.Capacity;
			newList.ItemArray	= this.ItemArray;
			return newList;
		}

		/// <summary>
		/// 比較
		/// </summary>
		/// <param name="target">比較インスタンス</param>
		/// <returns>エラーコード</returns>
		internal ResultCode Compare(VerbalCommentList target)
		{
			ResultCode ret = ResultCode.SUCCESS;

			// A null target counts as equal. Otherwise only the count and each StartTime/EndTime
			// pair, in index order, are compared.
			if( target != null )
			{
				if( target.Count == this.Count )
				{
					ret					= ResultCode.SUCCESS;

					DssFormat.DssVerbalComment[] thisArray	= this.ItemArray;
					DssFormat.DssVerbalComment[] itemArray	= target.ItemArray;

					for( int i = 0; i < thisArray.Length; i++ )
					{
						if( thisArray[i].StartTime != itemArray[i].StartTime ||
							thisArray[i].EndTime != itemArray[i].EndTime )
						{
							ret = ResultCode.NG;
							break;
						}
					}
				}
				else
				{
					ret = ResultCode.NG;
				}
			}
			return ret;
		}

		/// <summary>
		/// 追加
		/// </summary>
		/// <param name="comment">USR情報</param>
		/// <returns>エラーコード</returns>
		internal ResultCode Add(DssFormat.DssVerbalComment comment)
		{
			ResultCode ret = 0;
			// Overlap test against each held range [S,E): a new range is rejected if its start
			// lies in [S,E), its end lies in (S,E], or it covers [S,E). With [1000,3000) held,
			// [2500,4000) fails the first test, while [0,1000) passes all three, so ranges that
			// only touch are allowed.
			if( this.listData.Count < this.capacity )
			{
				for( int i = 0; i < this.listData.Count; i++ )
				{
					if( (comment.StartTime >= ((DssFormat.DssVerbalComment)this.listData[i]).StartTime &&
						comment.StartTime < ((DssFormat.DssVerbalComment)this.listData[i]).EndTime)
						||
						(comment.EndTime > ((DssFormat.DssVerbalComment)this.listData[i]).StartTime &&
						comment.EndTime <= ((DssFormat.DssVerbalComment)this.listData[i]).EndTime)
						||
						(comment.StartTime <= ((DssFormat.DssVerbalComment)this.listData[i]).StartTime &&
						comment.EndTime >= ((DssFormat.DssVerbalComment)this.listData[i]).EndTime) )
					{
						ret = ResultCode.SYS_E_PARAMETER;
						break;
					}
				}
				if( ret == ResultCode.SUCCESS )
				{
					this.listData.Add( comment );
					// Re-sorting keeps the order by StartTime that Next, Previous and Find rely
					// on.
					this.Sort();
				}
			}
			else
			{
				ret = ResultCode.SYS_E_FULL_FAVORITES;
			}
			return ret;
		}

		/// <summary>
		/// 追加
		/// </summary>
		/// <param name="list">追加対象</param>
		/// <returns>エラーコード</returns>
		internal ResultCode Add(VerbalCommentList list)
		{
			ResultCode ret = 0;
			// All or nothing: the combined count must fit the capacity, and each incoming range is
			// checked against the ranges held before the call. The working copy replaces listData
			// only if every range passes.
			if( this.listData.Count + list.Count <= this.capacity )
			{
				ArrayList		newList	= (ArrayList)this.listData.Clone();

				for( int j = 0; j < list.Count; j++ )
				{
					for( int i = 0; i < this.listData.Count; i++ )
					{
						if( (list[j].StartTime >= ((DssFormat.DssVerbalComment)this.listData[i]).StartTime &&
							list[j].StartTime < ((DssFormat.DssVerbalComment)this.listData[i]).EndTime)
							||
							(list[j].EndTime > ((DssFormat.DssVerbalComment)this.listData[i]).StartTime &&
							list[j].EndTime <= ((DssFormat.DssVerbalComment)this.listData[i]).EndTime)
							||
							(list[j].StartTime <= ((DssFormat.DssVerbalComment)this.listData[i]).StartTime &&
							list[j].EndTime >= ((DssFormat.DssVerbalComment)this.listData[i]).EndTime) )
						{
							ret = ResultCode.SYS_E_PARAMETER;
							break;
						}
					}
					if( ret != ResultCode.SUCCESS )
					{
						break;
					}
					newList.Add( list[j] );
				}
				if( ret == ResultCode.SUCCESS )
				{
					this.listData	= newList;
					this.Sort();
				}
			}
			else
			{
				ret = ResultCode.SYS_E_FULL_FAVORITES;
			}
			return ret;
		}

		/// <summary>
		/// 指定位置を含むUSR情報を削除
		/// </summary>
		/// <param name="position">削除位置</param>
		/// <returns>エラーコード</returns>
		internal ResultCode Remove(int position)
		{
			// A range that contains the position exactly wins and stops the search. Otherwise the
			// first range within 100 ms on either side is kept as a fallback while the scan goes
			// on. Example with [1000,2000) and [2050,3000): 2020 removes the first range by
			// tolerance; 2060 matches the first by tolerance, then the second exactly, so the
			// second is removed.
			ResultCode ret = ResultCode.SYS_E_NONEXISTENT;
			if( this.listData.Count > 0 )
			{
				int index = -1;
				for( int i = 0; i < this.listData.Count; i++ )
				{
					if( position >= ((DssFormat.DssVerbalComment)this.listData[i]).StartTime &&
						position < ((DssFormat.DssVerbalComment)this.listData[i]).EndTime )
					{
						index = i;
						break;
					}
					if( index == -1 &&
						position >= (((DssFormat.DssVerbalComment)this.listData[i]).StartTime - 100) &&
						position < (((DssFormat.DssVerbalComment)this.listData[i]).EndTime + 100) )
					{
						index = i;
					}
				}
				if( index >= 0 )
				{
					this.listData.RemoveAt( index );
					this.Sort();
					ret	= ResultCode.SUCCESS;
				}
			}
			else
			{
				// An empty list gives SYS_E_EMPTY_FAVORITES; a non-empty list with no match gives
				// SYS_E_NONEXISTENT.
				ret = ResultCode.SYS_E_EMPTY_FAVORITES;
			}
			return ret;
		}

		/// <summary>
		/// 指定範囲を含むUSR情報を削除
		/// </summary>
		/// <param name="start">開始位置</param>
		/// <param name="end">終了位置</param>
		/// <param name="spacepack">詰めるflag</param>
		/// <returns>エラーコード</returns>
		internal ResultCode RemoveRange(int start, int end, bool spacepack)
		{
			// Entries wholly inside [start, end] match no branch and are dropped. With spacepack,
			// the cut length end - start is closed up: later ranges move left, and a range
			// spanning the cut loses that length. Without it, the gap stays and a spanning range
			// is split in two. Cutting 1000..2000 from [500,2500) gives [500,1500) packed, or
			// [500,1000) and [2000,2500) unpacked.
			ResultCode ret		= ResultCode.SUCCESS;

			DssFormat.DssVerbalComment	newComment;

			if( this.listData.Count > 0 )
			{
				ArrayList newList	= new ArrayList();

				for( int i = 0; i < this.listData.Count; i++ )
				{
					if( ((DssFormat.DssVerbalComment)this.listData[i]).EndTime < start )
					{
						newList.Add( (DssFormat.DssVerbalComment)this.listData[i] );
					}
					else if( ((DssFormat.DssVerbalComment)this.listData[i]).StartTime > end )
					{
						if( spacepack == true )
						{
							newComment	= (DssFormat.DssVerbalComment)this.listData[i];
							newComment.StartTime -= (end-start);
							newComment.EndTime   -= (end-start);
							newList.Add( newComment );
						}
						else
						{
							newList.Add( (DssFormat.DssVerbalComment)this.listData[i] );
						}
					}
					else if( ((DssFormat.DssVerbalComment)this.listData[i]).StartTime < start ||
							 ((DssFormat.DssVerbalComment)this.listData[i]).EndTime > end )
					{
						if( ((DssFormat.DssVerbalComment)this.listData[i]).StartTime < start &&
							((DssFormat.DssVerbalComment)this.listData[i]).EndTime > end )
						{
							if( spacepack == true )
							{
								newComment	= (DssFormat.DssVerbalComment)this.listData[i];
								newComment.EndTime -= (end-start);
								newList.Add( newComment );
							}
							else
							{
								newComment	= (DssFormat.DssVerbalComment)this.listData[i];
								newComment.EndTime	= start;
								newList.Add( newComment );

								newComment	= (DssFormat.DssVerbalComment)this.listData[i];
								newComment.StartTime	= end;
								newList.Add( newComment );
							}
						}
						else if( spacepack == true )
						{
							// In packed mode, a range starting before the cut is trimmed to end at
							// start. A range ending after the cut is pulled to start and shortened
							// by the cut length, so [1500,2500) with cut 1000..2000 becomes
							// [1000,1500).
							if( ((DssFormat.DssVerbalComment)this.listData[i]).StartTime < start )
							{
								newComment	= (DssFormat.DssVerbalComment)this.listData[i];
								newComment.EndTime	= start;
							}
							else
							{
								newComment	= (DssFormat.DssVerbalComment)this.listData[i];
								newComment.StartTime	= start;
								newComment.EndTime		= newComment.EndTime - (end - start);
							}
							newList.Add( newComment );
						}
						else
						{
							// Without packing, only the overlapping part is cut off, so
							// [1500,2500) with cut 1000..2000 becomes [2000,2500).
							if( ((DssFormat.DssVerbalComment)this.listData[i]).StartTime < start )
							{
								newComment	= (DssFormat.DssVerbalComment)this.listData[i];
								newComment.EndTime	= start;
							}
							else
							{
								newComment	= (DssFormat.DssVerbalComment)this.listData[i];
								newComment.StartTime	= end;
							}
							newList.Add( newComment );
						}
					}
				}

				this.listData	= newList;
			}

			return ret;
		}

		/// <summary>
		/// USR情報のオフセットをずらす
		/// </summary>
		/// <param name="movement">ずらす量(ms)</param>
		/// <returns>エラーコード</returns>
		internal ResultCode Offset(int movement)
		{
			// Shifts every range by movement; a zero movement returns before any work.
			if( movement == 0 )
			{
				return ResultCode.SUCCESS;
			}

			ResultCode ret				= ResultCode.SUCCESS;

			DssFormat.DssVerbalComment	comment;

			if( this.listData.Count > 0 )
			{
				ArrayList newList	= new ArrayList();

				for( int i = 0; i < this.listData.Count; i++ )
				{
					comment	= (DssFormat.DssVerbalComment)this.listData[i];
					comment.StartTime	= comment.StartTime + movement;
					comment.EndTime		= comment.EndTime + movement;
					newList.Add( comment );
				}

				this.listData	= newList;
			}

			return ret;
		}

		/// <summary>
		/// USR情報のオフセットを指定範囲ずらす
		/// </summary>
		/// <param name="start">開始位置</param>
		/// <param name="end">終了位置</param>
		/// <param name="movement">ずらす量(ms)</param>
		/// <returns>エラーコード</returns>
		internal ResultCode OffsetRange(int start, int end, int movement)
		{
			// Opens a gap of movement ms at start. Ranges ending by start or starting after end
			// stay put; ranges inside [start, end] move. A range crossing start is split so that
			// its part from start onward moves, and a range that starts inside and runs past end
			// moves its start while its end becomes end + movement. See CurrentVerbalComments for
			// a worked insert.
			if( movement == 0 )
			{
				return ResultCode.SUCCESS;
			}

			ResultCode ret				= ResultCode.SUCCESS;

			DssFormat.DssVerbalComment	comment;

			if( this.listData.Count > 0 )
			{
				ArrayList newList	= new ArrayList();

				for( int i = 0; i < this.listData.Count; i++ )
				{
					if( ((DssFormat.DssVerbalComment)this.listData[i]).EndTime <= start )
					{
						// 開始以前にUSRが登録されている場合は、そのまま登録
						newList.Add( (DssFormat.DssVerbalComment)this.listData[i] );
					}
					else if( ((DssFormat.DssVerbalComment)this.listData[i]).StartTime > end )
					{
						// 終了以降にUSRが登録されている場合も、そのまま登録
						newList.Add( (DssFormat.DssVerbalComment)this.listData[i] );
					}
					else
					{
						if( ((DssFormat.DssVerbalComment)this.listData[i]).StartTime >= start &&
							((DssFormat.DssVerbalComment)this.listData[i]).EndTime <= end )
						{
							// 範囲内に全て入っていれば、ずらして登録
							comment	= (DssFormat.DssVerbalComment)this.listData[i];
							comment.StartTime	= comment.StartTime + movement;
							comment.EndTime		= comment.EndTime + movement;
							newList.Add( comment );
						}
						else if( ((DssFormat.DssVerbalComment)this.listData[i]).StartTime < start &&
								 ((DssFormat.DssVerbalComment)this.listData[i]).EndTime > end )
						{
							// 範囲をまたいで入っていれば、分割して登録
							comment	= (DssFormat.DssVerbalComment)this.listData[i];
							comment.EndTime		= start;
							newList.Add( comment );

							comment	= (DssFormat.DssVerbalComment)this.listData[i];
							comment.StartTime   = start + movement;
							comment.EndTime		= comment.EndTime + movement;
							newList.Add( comment );
						}
						else if( ((DssFormat.DssVerbalComment)this.listData[i]).StartTime < start )
						{
							// 開始をまたいで入っていれば、分割して登録
							comment	= (DssFormat.DssVerbalComment)this.listData[i];
							comment.EndTime		= start;
							newList.Add( comment );

							comment	= (DssFormat.DssVerbalComment)this.listData[i];
							comment.StartTime   = start + movement;
							comment.EndTime		= comment.EndTime + movement;
							newList.Add( comment );
						}
						else
						{
							// 終了をまたいで入っていれば、ずらして登録
							comment	= (DssFormat.DssVerbalComment)this.listData[i];
							comment.StartTime	= comment.StartTime + movement;
							comment.EndTime		= end + movement;
							newList.Add( comment );
						}
					}
				}

				this.listData	= newList;
			}

			return ret;
		}

		/// <summary>
		/// 次のUSR情報の開始位置(終端の場合は終了位置)以降の時間へ移動
		/// </summary>
		/// <remarks>
		/// 指定位置よりも後で最初にあるUSR情報の開始位置(終端の場合は終了位置)へ移動
		/// </remarks>
		/// <param name="position">現在時間(ms)</param>
		/// <returns>エラーコード</returns>
		internal ResultCode Next(ref int position)
		{
			return this.Next( ref position, false );
		}

		/// <summary>
		/// 次のUSR情報の開始位置(終端の場合は終了位置)以降の時間へ移動
		/// </summary>
		/// <remarks>
		/// 指定位置よりも後で最初にあるUSR情報の開始位置(終端の場合は終了位置)へ移動
		/// </remarks>
		/// <param name="position">現在時間(ms)</param>
		/// <param name="end">最後にあるUSR情報の終端まで行くかどうかのフラグ(終端まで行く:true)</param>
		/// <returns>エラーコード</returns>
		internal ResultCode Next(ref int position, bool end)
		{
			// Scans in ascending order and moves position to the first StartTime after it. With
			// end true, a range already containing the position sends it to that range's EndTime
			// instead. With [1000,2000) and [3000,4000) and position 1500, end false gives 3000
			// and end true gives 2000. With no target, position is left unchanged and
			// SYS_E_NONEXISTENT is returned.
			ResultCode ret = ResultCode.SYS_E_NONEXISTENT;

			for( int i = 0; i < this.listData.Count; i++ )
			{
				if( position < ((DssFormat.DssVerbalComment)this.listData[i]).StartTime )
				{
					position = ((DssFormat.DssVerbalComment)this.listData[i]).StartTime;
					ret = ResultCode.SUCCESS;
					break;
				}
				if( end && position < ((DssFormat.DssVerbalComment)this.listData[i]).EndTime )
				{
					position = ((DssFormat.DssVerbalComment)this.listData[i]).EndTime;
					ret = ResultCode.SUCCESS;
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// 前のUSR情報の開始位置(終端の場合は終了位置)以前の時間へ移動
		/// </summary>
		/// <remarks>
		/// 指定位置よりも前で最初にあるUSR情報の開始位置(終端の場合は終了位置)へ移動
		/// </remarks>
		/// <param name="position">現在時間(ms)</param>
		/// <returns>エラーコード</returns>
		internal ResultCode Previous(ref int position)
		{
			return this.Previous( ref position, false );
		}

		/// <summary>
		/// 前のUSR情報の開始位置(終端の場合は終了位置)以前の時間へ移動
		/// </summary>
		/// <remarks>
		/// 指定位置よりも前で最初にあるUSR情報の開始位置(終端の場合は終了位置)へ移動
		/// </remarks>
		/// <param name="position">現在時間(ms)</param>
		/// <param name="end">最後にあるUSR情報の終端まで行くかどうかのフラグ(終端まで行く:true)</param>
		/// <returns>エラーコード</returns>
		internal ResultCode Previous(ref int position, bool end)
		{
			// Scans from the back. For each range, with end true, an EndTime before the position
			// is taken first; otherwise a StartTime before the position is taken. With [1000,2000)
			// and [3000,4000), position 4500 gives 4000 with end true and 3000 with end false, and
			// position 3500 gives 3000 either way.
			ResultCode ret = ResultCode.SYS_E_NONEXISTENT;

			for( int i = this.listData.Count-1; i >= 0; i-- )
			{
				if( end && position > ((DssFormat.DssVerbalComment)this.listData[i]).EndTime )
				{
					position = ((DssFormat.DssVerbalComment)this.listData[i]).EndTime;
					ret = ResultCode.SUCCESS;
					break;
				}
				if( position > ((DssFormat.DssVerbalComment)this.listData[i]).StartTime )
				{
					position = ((DssFormat.DssVerbalComment)this.listData[i]).StartTime;
					ret = ResultCode.SUCCESS;
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// 検索
		/// </summary>
		/// <remarks>
		/// 指定位置を含む情報を検索
		/// </remarks>
		/// <param name="position">現在時間(ms)</param>
		/// <returns>検索結果位置</returns>
		internal int Find(int position)
		{
			// Returns the index of the first range containing position, or -1 if none; a position
			// equal to EndTime is not contained.
			int ret = -1;

			for (int i = 0; i < this.listData.Count; i++)
			{
				DssFormat.DssVerbalComment comment =
					(DssFormat.DssVerbalComment)this.listData[i];

				if (position >= comment.StartTime &&
					position < comment.EndTime)
				{
					ret = i;
					break;
				}
			}

			return ret;
		}

		#endregion

		#region Internal

		internal void Sort()
		{
			// In-place exchange sort by ascending StartTime, quadratic in the count, which the
			// capacities used here keep small.
			for( int i = 0; i < this.listData.Count-1; i++ )
			{
				for( int j = i+1; j < this.listData.Count; j++ )
				{
					if( ((DssFormat.DssVerbalComment)this.listData[i]).StartTime >
						((DssFormat.DssVerbalComment)this.listData[j]).StartTime )
					{
						DssFormat.DssVerbalComment comment = (DssFormat.DssVerbalComment)this.listData[i];
						this.listData[i] = (DssFormat.DssVerbalComment)this.listData[j];
						this.listData[j] = comment;
					}
				}
			}
		}

		#endregion

		#endregion

		#region Properties

		/// <summary>
		/// [Property] 最大数
		/// </summary>
		internal int Capacity
		{
			get
			{
				return this.capacity;
			}

			set
			{
				// Lowering the capacity drops entries from the end of the list; raising it again
				// does not restore them.
				this.capacity = value;
				if( this.listData.Count > this.capacity )
				{
					this.listData.RemoveRange( this.capacity, this.listData.Count - this.capacity );
				}
			}
		}

		/// <summary>
		/// [Property] 設定数
		/// </summary>
		internal int Count
		{
			get
			{
				return this.listData.Count;
			}
		}

		/// <summary>
		/// [Property] USR情報
		/// </summary>
		/// <param name="index">インデックス</param>
		internal DssFormat.DssVerbalComment this[int index]
		{
			get
			{
				// An out-of-range index returns a (-1,-1) comment instead of throwing, and the
				// setter ignores out-of-range writes.
				DssFormat.DssVerbalComment	ret	= new DssFormat.DssVerbalComment(-1,-1);

				if( index >= 0 && index < this.listData.Count)
				{
					ret	= (DssFormat.DssVerbalComment)this.listData[index];
				}
				return ret;
			}

			set
			{
				if( index >= 0 && index < this.listData.Count)
				{
					this.listData[index] = value;
				}
			}
		}
		
		/// <summary>
		/// [Property] リストデータ
		/// </summary>
		internal DssFormat.DssVerbalComment[] ItemArray
		{
			get
			{
				// A new array is built on each read, so replacing its elements doesn't change the
				// list.
				DssFormat.DssVerbalComment[] comments = new DssFormat.DssVerbalComment[this.listData.Count];
				this.listData.CopyTo( comments );
				return comments;
			}

			set
			{
				// Replaces the content with at most capacity leading items, in the given order,
				// with no overlap check or sorting.
				int num = Math.Min( value.Length, this.capacity );
				this.listData.Clear();
				for( int i = 0; i < num; i++ )
				{
					this.listData.Add( value[i] );
				}
			}
		}

		#endregion
	}
}
