/*
 * Tracks one background connection job per device, replacing, stopping or discarding it as devices
 * connect, disconnect or finish connecting. Connect, Disconnect and the completion handler each
 * take a per-device AutoCriticalSection and then the shared list lock. They return early, with
 * DeviceBusy or silently, when the device section is unavailable. The nested job first registers
 * the device's storage info with up to five attempts, then attaches the root folder, on its own
 * thread or inline when properties change. When the attach ends, the job marks itself completed
 * and invokes its callback, which removes and disposes it from the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DSS.DeviceOperation;
using DSS.FolderLib;
using System.Threading;
using DSS.FileOperationLib.Log;

namespace DSS.FileOperationLib
{
	internal class DeviceConnect : IDisposable
	{
		private const string className = "DeviceConnect";						// クラス名

		/// <summary>
		/// Holds at most one entry per device, since each path removes any existing entry matching
		/// by Equals before adding a new one.
		/// </summary>
		private List<ConnectCommand> connections = new List<ConnectCommand>();		// 接続中デバイス
        private object lockConnections = new object();													// 接続中デバイスロック用

		/// <summary>
		/// コンストラクタ
		/// </summary>
		internal DeviceConnect()
		{
		}

		/// <summary>
		/// 破棄
		/// </summary>
		public void Dispose()
		{
			// Clears the list without disposing the entries.
			connections.Clear();
		}

		/// <summary>
		/// デバイスの接続開始
		/// </summary>
		/// <param name="device"></param>
		/// <returns></returns>
		internal ResultCode Connect( Device device, bool download, bool modeChange )
		{
			Logging.Info( className, "Connect", "Args: [{0}]", Logging.Args( device, download, modeChange ) );

			ResultCode rc = ResultCode.InternalError;
			using( AutoCriticalSection autoLock = new AutoCriticalSection( device ) )
			{
				// 重複実行中はロック失敗する
				if (autoLock.IsEnable() == false)
				{
					return ResultCode.DeviceBusy;
				}
				try
				{
					lock( lockConnections )
					{
						// 既に登録されている場合は古い情報を除去
						ConnectCommand oldConnection = null;
						foreach( ConnectCommand connection in connections )
						{
							// The break right after Remove ends the enumeration before the
							// modified list is read again.
							if( connection.Device.Equals( device ) == true )
							{
								oldConnection = connection;
								connections.Remove( connection );
								break;
							}
						}
						if( oldConnection != null )
						{
							// 古い情報は破棄
							oldConnection.Dispose();
						}
						// コネクトコマンドを実行する
						ConnectCommand command = new ConnectCommand( device, download, modeChange );
						command.ConnectCompleted += new ConnectCompletedProc( ConnectCommand_ConnectCompleted );
						// When modeChange is true, Start runs the attach inline. On any
						// non-Success result, the device folder registration is undone and the
						// command is not tracked.
						rc = command.Start();
						if (rc == ResultCode.Success)
						{
							connections.Add(command);
						}
                        else
                        {
                            FileOperation.Instance.Processor.UnRegisterStorageDeviceFolder( device );
                        }
					}
				}
				catch( Exception ex )
				{
					Logging.Error( className, "Connect", string.Empty, ex );
				}
			}
			return rc;
		}

		/// <summary>
		/// デバイスの切断
		/// </summary>
		/// <param name="device"></param>
		/// <returns></returns>
		internal ResultCode Disconnect( Device device )
		{
			Logging.Info( className, "Disconnect", "Args: [{0}]", Logging.Args( device ) );

			ResultCode rc = ResultCode.InternalError;
			using( AutoCriticalSection autoLock = new AutoCriticalSection( device ) )
			{
				// 重複実行中はロック失敗する
				if (autoLock.IsEnable() == false)
				{
					return ResultCode.DeviceBusy;
				}
				try
				{
					lock( lockConnections )
					{
						// 既に登録されている場合は古い情報を除去
						ConnectCommand oldConnection = null;
						foreach( ConnectCommand connection in connections )
						{
							if( connection.Device.Equals( device ) == true )
							{
								oldConnection = connection;
								connections.Remove( connection );
								break;
							}
						}
						if( oldConnection != null )
						{
							// ConnectCommand中なら中止
							oldConnection.Stop( 3000 );
							// 古い情報は破棄
							oldConnection.Dispose();
						}
						// The Disconnect result comes from unregistering the folder, whether or
						// not a connection entry existed.
						rc = FileOperation.Instance.Processor.UnRegisterStorageDeviceFolder( device );
					}
				}
				catch( Exception ex )
				{
					Logging.Error( className, "Disconnect", string.Empty, ex );
				}
			}
			return rc;
		}

		/// <summary>
		/// デバイス接続開始完了時に呼ばれます。
		/// </summary>
		/// <param name="device"></param>
		void ConnectCommand_ConnectCompleted( Device device )
		{
			// Runs when the attach finishes, on the attach thread or inline within Start for the
			// modeChange path. In the inline case the command has not yet been added to the list,
			// so it is not removed here.
			using( AutoCriticalSection autoLock = new AutoCriticalSection( device ) )
			{
				// 重複実行中はロック失敗する
				if (autoLock.IsEnable() == false)
				{
					return;
				}
				try
				{
					lock( lockConnections )
					{
						// 既に登録されている場合は古い情報を除去
						ConnectCommand oldConnection = null;
						foreach( ConnectCommand connection in connections )
						{
							if( connection.Device.Equals( device ) == true )
							{
								oldConnection = connection;
								connections.Remove( connection );
								break;
							}
						}
						if( oldConnection != null )
						{
							// 古い情報は破棄
							oldConnection.Dispose();
						}
					}
				}
				catch( Exception ex )
				{
					Logging.Error( className, "ConnectCommand_ConnectCompleted", string.Empty, ex );
				}
			}
		}
		/// <summary>
		/// デバイス接続開始完了時に呼ばれます。
		/// </summary>
		/// <param name="device"></param>
		private delegate void ConnectCompletedProc( Device device );

		/// <summary>
		/// デバイス接続コマンド
		/// </summary>
		class ConnectCommand : IDisposable
		{
			private Device device;					// 対象デバイス
			private Thread thread;					// 処理用スレッド
			private FolderReference rootFolder;		// ルートフォルダ
			private bool download;						// ダウンロード
			private bool propChange;				// プロパティ変更
			private bool cancel;						// 中止
			/// <summary>
			/// Set once the attach has run. After that, Start returns Success without redoing work
			/// and Stop returns at once.
			/// </summary>
			private bool completed;					// 終了（再実行不可)
			private MediaSetting media = MediaSetting.Auto;		// 媒体情報
			private object lockThread = new object();		// スレッドロック用

			/// <summary>
			/// Single completion callback, combined through the event accessors and cleared in
			/// Dispose.
			/// </summary>
			private ConnectCompletedProc d;			// 接続完了時に呼ばれます。
			/// <summary>
			/// 対象デバイス
			/// </summary>
			internal Device Device
			{
				get { return device; }
			}	

			public event ConnectCompletedProc ConnectCompleted
			{
				// Synchronized locks on this instance, so concurrent add and remove calls do not
				// lose subscriptions.
				[MethodImpl( MethodImplOptions.Synchronized )]
				add
				{
					this.d += value;
				}
				[MethodImpl( MethodImplOptions.Synchronized )]
				remove
				{
					this.d -= value;
				}
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="device">対象デバイス</param>
			/// <param name="download">ダウンロードするかどうか</param>
			/// <param name="propChange">プロパティ変更</param>
			internal ConnectCommand( Device device, bool download, bool propChange )
			{
				this.device = device;
				this.download = download;
				this.propChange = propChange;
			}
			
			/// <summary>
			/// デストラクタ
			/// </summary>
			~ConnectCommand()
			{
				Dispose();
			}

			/// <summary>
			/// 破棄　
			/// </summary>
			public void Dispose()
			{
				// The callback is cleared first, so an attach thread that ends after disposal
				// finds no callback to invoke. Stop(0) sets the cancel flag and checks once
				// without waiting. Dropping the device afterwards makes later Start and Stop calls
				// return DeviceLost.
				d = null;
				Stop( 0 );
				device = null;				// DisposeしてはいけないDLLなのでDisposeは呼ばず解放のみ行います。
			}

			/// <summary>
			/// 処理開始
			/// </summary>
			/// <returns></returns>
			internal ResultCode Start()
			{
				Logging.Info( className, "Start", "Start" );
				if( device == null )
				{
					return ResultCode.DeviceLost;
				}
				if( completed == true )
				{
					return ResultCode.Success;
				}
				ResultCode rc = ResultCode.InternalError;
				lock( lockThread )
				{
					// When a thread is already recorded, rc stays InternalError and nothing new is
					// started.
					if( thread == null )
					{
						try
						{
							// Makes up to five attempts. Success or Failed ends the loop, and any
							// other result waits 100 ms and retries, so a device that keeps
							// returning another code costs about 500 ms and yields that last code.
							for( int i = 0; i < 5; i ++ )
							{
								rc = FileOperation.Instance.Processor.RegisterStorageDeviceInfo( device, propChange, out rootFolder, out media );
								if( rc == ResultCode.Success || rc == ResultCode.Failed )
								{
									break;
								}
								// 接続中ロック中なら少し待ってリトライ
                                Thread.Sleep(100);
                                Logging.Warn(className, "Start", "RegisterStorageDeviceInfo: retry {0}", i);
							}
							//  成功していたらストレージフォルダを一時フォルダへ接続する
							if( rc == ResultCode.Success )
							{
								// Without a property change, the folder attach runs on a new
								// thread and Start returns Success at once. With one, the attach
								// runs inline and its result is returned.
								if( propChange == false )
								{
									Logging.Info( className, "Start", "ConnectProc - Check" );
									thread = new Thread( ConnectProc );
									thread.Name = "ConnectCommand - ConnectProc";
									thread.Start();
								}
								else
								{
									Logging.Info( className, "Start", "Connecting - Check" );
									rc = this.Connecting( false );
								}
							}
						}
						catch( Exception )
						{
							// An exception leaves rc at its last value and no thread recorded.
							thread = null; 
						}
					}
				}
				Logging.Info( className, "Start", "End" );
				return rc;
			}

			/// <summary>
			/// 処理中止
			/// </summary>
			/// <param name="waitTime">停止するまで待つ時間（ミリ秒）</param>
			/// <returns></returns>
			internal ResultCode Stop( int waitTime )
			{
				if( device == null )
				{
					return ResultCode.DeviceLost;
				}
				// A Stop after cancellation or after completion returns Success without waiting.
				if( completed == true || cancel == true )
				{
					return ResultCode.Success;
				}
				cancel = true;
				bool remain = true;
				int totalWait = waitTime;
				ResultCode rc = ResultCode.Timeout;
				// Polls every 50 ms; for example, Stop(3000) sleeps at most 60 times before a
				// final check, while Stop(0) checks once. Timeout is returned if the thread is
				// still recorded at the end. On the inline path no thread is ever set, so the
				// first check returns Success.
				while( remain )
				{
					lock( lockThread )
					{
						if( thread == null )
						{
							remain = false;
							rc = ResultCode.Success;
						}
					}
					// 停止しない場合は待つ
					if( totalWait <= 0 )
					{
						remain = false;			// タイムアウト
					}
					if( remain )
					{
						Thread.Sleep( 50 );
						totalWait -= 50;
					}
				}
				return rc;
			}

			/// <summary>
			/// 処理中スレッド
			/// </summary>
			private void ConnectProc()
			{
				this.Connecting( true );
			}

			/// <summary>
			/// シンクしながら接続
			/// </summary>
			private ResultCode Connecting( bool syncNotify )
			{
				ResultCode rc = ResultCode.InternalError;
				try
				{
					// ストレージデバイスフォルダを接続（staorage:root）
					rc = FileOperation.Instance.Processor.RegisterStorageDeviceFolder( device, media, rootFolder, download, propChange, syncNotify, new IsCancelProc( IsCancel ) );	
				}
				catch( Exception ex )
				{
					Logging.Error( className, "ConnectProc", string.Empty, ex );
				}
				// completed is set before the thread reference is cleared, so a Start after the
				// thread ends returns Success instead of launching again.
				completed = true;
				lock( lockThread )
				{
					thread = null;
				}
				try
				{
					// 待ちが無ければ即終了もありえる
					if( d != null )
					{
						// The callback runs after the thread reference is cleared, and any
						// exception it throws is logged rather than propagated.
						d( device );
					}
				}
				catch( Exception ex )
				{
					Logging.Error( className, "ConnectProc", string.Empty, ex );
				}
				return rc;
			}

			/// <summary>
			/// 停止要求確認
			/// </summary>
			/// <returns></returns>
			private bool IsCancel()
			{
				return cancel;
			}
		}
	}
}
