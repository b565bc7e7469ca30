/*
 * Runs an external recognition program once per audio file, in list order, and reports each step
 * through DnsNotification. SetFileList fills the remainder queue. Start checks that the program
 * named by the environment variable exists, then runs Run either inline or on a thread-pool
 * thread. Run removes a file from the queue only after the program exits with code 0. As a result,
 * GetRemainderList returns every file not yet recognized, including the one that stopped the run,
 * and Dispose kills a program that is still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace DSS.UtilityLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;

	/// <summary>
	/// 音声認識(Dragon)へ音声ファイルを渡して認識させる。
	/// Dragon はホストプログラム: 環境変数 DSS_DRAGON_PROGRAM のプログラムを、ファイルごとに
	/// 「プログラム ファイルパス」で起動し、終了コード 0 を認識済みとする。
	/// 1ファイルごとに Processing / Processed を通知し、通知先が false を返したら中断する。
	/// </summary>
	public class DragonSpeech : IDisposable
	{
		/// <summary>Dragon のプログラムを示す環境変数</summary>
		public const string ProgramVariable = "DSS_DRAGON_PROGRAM";

		/// <summary>
		/// Holds the UpdateDSProcess subscribers; it is asked before each file whether to go on,
		/// and it receives each state change.
		/// </summary>
		private readonly DnsNotification notification = new DnsNotification();
		private readonly List<string> remainder = new List<string>();
		private DragonSpeechState state = DragonSpeechState.Unprocessing;
		/// <summary>
		/// The program process started for the current file, kept so Dispose can kill it; it is
		/// null between files.
		/// </summary>
		private Process running;

		/// <summary>処理の通知 (false で中断)</summary>
		public event UpdateDSProcessEventHandler UpdateDSProcess
		{
			add { notification.Notification += value; }
			remove { notification.Notification -= value; }
		}

		/// <summary>Dragon が使えるか (プログラムがあるか)</summary>
		public static bool IsValid()
		{
			string program = Environment.GetEnvironmentVariable(ProgramVariable);
			return !string.IsNullOrEmpty(program) && File.Exists(program);
		}

		/// <summary>処理状態</summary>
		public DragonSpeechState State
		{
			get { return state; }
		}

		/// <summary>認識させるファイル</summary>
		public void SetFileList(string[] files)
		{
			remainder.Clear();
			if (files != null)
			{
				remainder.AddRange(files);
			}
		}

		/// <summary>
		/// 認識を始める。wait が true なら全ファイルが終わるまで戻らない
		/// </summary>
		public ResultCode Start(bool wait)
		{
			if (!IsValid())
			{
				return ResultCode.ERROR_NOT_SUPPORTED_COMBINATION;
			}
			if (wait)
			{
				Run();
			}
			else
			{
				// With wait false, SUCCESS is returned at once and results arrive only through the
				// notifications.
				System.Threading.ThreadPool.QueueUserWorkItem(delegate { Run(); });
			}
			return ResultCode.SUCCESS;
		}

		private void Run()
		{
			string program = Environment.GetEnvironmentVariable(ProgramVariable);
			state = DragonSpeechState.Preparing;
			while (remainder.Count > 0)
			{
				string file = remainder[0];
				state = DragonSpeechState.Processing;
				// A nonzero answer stops the run before the program starts, so this file stays at
				// the head of remainder.
				if (notification.OnConfirmProcess(file) != 0)
				{
					state = DragonSpeechState.Interruption;
					// The state is cast directly, so DragonSpeechState and ApRecognitionState must
					// keep the same numeric values.
					notification.OnUpdateState((DSS.PlayerLib.ApRecognitionState)state);
					return;
				}
				// The path is quoted so a path containing spaces reaches the program as one
				// argument.
				ProcessStartInfo info = new ProcessStartInfo(program, "\"" + file + "\"");
				info.UseShellExecute = false;
				using (running = Process.Start(info))
				{
					running.WaitForExit();
					if (running.ExitCode != 0)
					{
						running = null;
						state = DragonSpeechState.Interruption;
						notification.OnUpdateState((DSS.PlayerLib.ApRecognitionState)state);
						return;
					}
				}
				running = null;
				// The file is removed only after a successful exit, so a later Start resumes at
				// the first unfinished file.
				remainder.RemoveAt(0);
				state = DragonSpeechState.Processed;
				notification.OnUpdateState((DSS.PlayerLib.ApRecognitionState)state);
			}
			state = DragonSpeechState.Complete;
			notification.OnUpdateState((DSS.PlayerLib.ApRecognitionState)state);
		}

		/// <summary>まだ認識していないファイル</summary>
		public void GetRemainderList(out string[] files)
		{
			files = remainder.ToArray();
		}

		public void Dispose()
		{
			Process process = running;
			if (process != null && !process.HasExited)
			{
				process.Kill();
			}
		}
	}
}
