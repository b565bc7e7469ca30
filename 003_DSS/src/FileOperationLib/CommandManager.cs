/*
 * Keeps one shared registry of file-operation commands that are still in the Processing state, so
 * callers can start commands, cancel them all and ask how many are running. Every access to the
 * list goes through one lock. Each entry point first drops commands whose status is no longer
 * Processing, so the list only shrinks when it is touched. ReleaseInstance disposes the shared
 * instance, which cancels and waits for all running commands, and the next GetInstance builds a
 * fresh one.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace DSS.FileOperationLib
{
	internal class CommandManager : IDisposable
	{
		private const string className = "CommandManager";				// クラス名

		private static CommandManager instance;							// シングルトン

		/// <summary>
		/// インスタンス取得
		/// </summary>
		/// <returns></returns>
		public static CommandManager GetInstance()			
		{
			if (instance == null)
			{
				instance = new CommandManager();
			}
			return instance;
		}
        public static void ReleaseInstance()
        {
            if (instance != null)
            {
                instance.Dispose();
                instance = null;
            }
        }

		/// <summary>
		/// Holds only commands whose Start returned Success; an entry leaves when a later call sees
		/// that its status is not Processing.
		/// </summary>
		private List<IFoCommand> commandList = new List<IFoCommand>();	// 実行中のコマンド
		private object lockCommandList = new object();									// 実行中のコマンドロック用

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CommandManager()
		{
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~CommandManager()
		{
			Dispose();
		}

		/// <summary>
		/// 破棄
		/// </summary>
		public void Dispose()
		{
			// コマンドの中止
			Cancel( true );
			// Dispose has already waited for every command to stop, so the finalizer is not needed
			// afterwards.
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// コマンドの開始
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		public ResultCode Start( IFoCommand command )
		{
			if( command == null ) 
			{
				// A null command is reported as DeviceBusy without touching the list.
				return ResultCode.DeviceBusy;
			}
			ResultCode rc = ResultCode.InternalError;
			try
			{
				lock( lockCommandList )
				{
					//  実行中のコマンド数を更新
					for( int i = commandList.Count - 1; i >= 0; i -- )
					{
						if( commandList[ i ].Status != FoCommandStatus.Processing )
						{
							commandList.RemoveAt( i );
						}
					}
					// The command is started inside the lock and added only on Success, so a
					// command that fails to start is never tracked.
					rc = command.Start();
					if( rc == ResultCode.Success )
					{
						commandList.Add( command );
					}
				}
			}
			catch( Exception ex )
			{
				DSS.FileOperationLib.Log.Logging.Error( className, "Start", string.Empty, ex );
			}
			return rc;
		}

		/// <summary>
		/// コマンドの中止
		/// </summary>
		/// <param name="wait">中止するまで待つ場合はtrue</param>
		/// <returns></returns>
		public ResultCode Cancel( bool wait )
		{
			ResultCode rc = ResultCode.Success;
			try
			{
				// Seeded with 1 so the loop body runs at least once. With wait true the loop
				// repeats every 100 ms until every command has left Processing, with no time
				// limit; with wait false it makes a single pass.
				int beforeCount = 1;
				while( beforeCount > 0 )
				{
					lock( lockCommandList )
					{
						//  実行中強制終了
						for( int i = commandList.Count - 1; i >= 0; i -- )
						{
							if( commandList[ i ].Status == FoCommandStatus.Processing )
							{
								commandList[ i ].Cancel();
							}
							else
							{
								commandList.RemoveAt( i );
							}
						}
						beforeCount = commandList.Count;
					}
					if (wait == false)
					{
						break;	// すぐに復帰
					}
					if( beforeCount > 0 )
					{
						System.Threading.Thread.Sleep( 100 );
					}
				}
			}
			catch( Exception ex )
			{
				DSS.FileOperationLib.Log.Logging.Error( className, "Cancel", string.Empty, ex );
				rc = ResultCode.InternalError;
			}
			return rc;
		}

		/// <summary>
		/// 実行中のコマンド数
		/// </summary>
		public int ProcessCount
		{
			get
			{
				int count = 0;
				try
				{
					lock( lockCommandList )
					{
					    //  実行中のコマンド数を更新
					    for( int i = commandList.Count - 1; i >= 0; i -- )
					    {
						    if( commandList[ i ].Status != FoCommandStatus.Processing )
						    {
							    commandList.RemoveAt( i );
						    }
					    }
						// The count is taken after pruning, so it counts only Processing commands;
						// an exception during pruning makes the getter return 0.
						count = commandList.Count;
					}
				}
				catch( Exception ex )
				{
					DSS.FileOperationLib.Log.Logging.Error( className, "ProcessCount", string.Empty, ex );
				}
				return count;
			}
		}
	}
}
