/*
 * Lets one process host an IUpdateManager as a server and another process call its two methods
 * over a named pipe, coordinated by named events and a named mutex whose names all derive from a
 * shared id string. On the server side, InitializeServer takes the Running mutex and starts
 * PollingThread. That thread loops: create the pipe, signal ready, accept one client, read one
 * command, let Parser run it on the stub, write the reply, wait for the client's done signal, then
 * close the pipe. On the client side, InitializeClient returns a Formatter; each of its calls
 * waits for the ready signal, writes a newline-separated command, reads the bool reply and signals
 * done. All state lives in static fields, so a process plays one role at a time. The class also
 * builds update storage paths and picks the newest cached module entry.
 */
#define TRACE
using System;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Diagnostics;
using DSS.DSSLogger;
// Mono keeps named events and mutexes inside one process; server and client are two processes (stand-ins: stubs/Threading).
using EventWaitHandle = Stubs.Threading.NamedEventWaitHandle;
using Mutex = Stubs.Threading.NamedMutex;


namespace DSS.UpdateManagerLibrary
{
	/// <summary>
	/// アプリケーションの更新を可能にするクラスです.
	/// </summary>
	public class UpdateManagerCommon 
	{
		/// <summary>IPCポートのプレフィックス.</summary>
		private const string IPC_PORT_NAME_PREFIX = "Minoza-DSS-UpdateManager";
		/// <summary>サーバ側起動完了通知名前付きイベントの名前.</summary>
		private const string IPC_READY_NAME = "ReadySvrRecv";
		/// <summary>クライアント側実行完了通知名前付きイベントの名前.</summary>
		private const string IPC_DONE_NAME = "DoneCliRecv";
		/// <summary>サーバ側起動中排他待ち/クライアント側サーバ起動確認ミューテックス名のサフィックス.</summary>
		private const string IPC_RUNNING_NAME = "Running";

		/// <summary>
		/// Relative folder appended under the common, local and temp roots by the properties below.
		/// </summary>
		private const string UPDATEMANAGER_FOLDER_PATH = "Minoza\\UpdateManager";

		/// <summary>ソフトウェアファーム更新格納ディレクトリ名.</summary>
		public static string SoftwareUpdataBasePath
		{
			get
			{
				// Machine-wide data folder shared by all users. The trailing \\ in the combined
				// part makes the result end with a separator.
				string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				path = Path.Combine(path, UPDATEMANAGER_FOLDER_PATH + "\\Software\\");
				return path;
			}
		}
		/// <summary>カメラファーム更新格納ディレクトリ名.</summary>
		public static string FirmwareUpdataBasePath
		{
			get
			{
				// Per-user local data folder, unlike the software path. GetDownloadFilePath builds
				// its result under this root.
				string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				path = Path.Combine(path, UPDATEMANAGER_FOLDER_PATH + "\\Firmware\\");
				return path;
			}
		}
		/// <summary>常にtrueを返します.</summary>
		public static bool IsAdmin
		{
			get
			{
				return true;
			}
		}

		/// <summary>ロガー (LogTool の Update Manager のスイッチ Logging\UpdateManager で出力する)</summary>
		public static IDssLog Logger
		{
			get
			{
				// Created on first access and reused afterwards. The field is static, so the
				// polling thread and callers share the same logger.
				if (_logger == null)
				{
					_logger = LogManager.GetFileLogger(ComponentType.UpdateManager);
				}
				return _logger;
			}
		}
		/// <summary>テンポラリフォルダパスを返します.</summary>
		private static string TemporaryPath
		{
			get
			{
				// FindRemoteUpdata looks here for an update info file that was fetched earlier.
				// Nothing in this class writes that file.
				return Path.Combine(Path.GetTempPath(), UPDATEMANAGER_FOLDER_PATH);
			}
		}
		/// <summary>サーバ(アップデートマネージャー本体)側の初期化を行います.</summary>
		/// <param name='stab'>サーバ実体.</param>
		/// <param name='id'>プロセス固有のID文字列.</param>
		/// <returns>成功したときはtrue.<br/>
		/// 既にサーバが起動しているときはfalse.<br/>
		/// </returns>
		public static bool InitializeServer(IUpdateManager stab, string id)
		{
			// Stays false when the mutex is not obtained within 5 s, which means another holder of
			// the same id is running, or when any step throws.
			bool ret = false;
			try
			{
				// プロセス名前付き排他待ちの名前を生成
				string remoteRunningName = string.Format("{0}-{1}-{2}", IPC_PORT_NAME_PREFIX, id, IPC_RUNNING_NAME);
				// パイプ名として使用する文字列を生成
				string name = string.Format("{0}-{1}", IPC_PORT_NAME_PREFIX, id);
				// 同期オブジェクト名を生成
				string pipeReadySvrRecvName = string.Format("{0}-{1}-{2}", IPC_PORT_NAME_PREFIX, id, IPC_READY_NAME);
				// Every name has the form prefix-id or prefix-id-suffix. This lets WaitForReady,
				// DoneReceiving and InitializeClient rebuild the same names from the id alone.
				string pipeDoneCliRecvName = string.Format("{0}-{1}-{2}", IPC_PORT_NAME_PREFIX, id, IPC_DONE_NAME);

				// These are stored before the mutex wait, so they are overwritten even when the
				// call ends up returning false.
				_name = name;
				_stub = stab;

				// プロセス名前付き排他待ちをセットアップ
				_remoteRunning = new Mutex(false, remoteRunningName);

				// 排他待ち成功ならサーバ処理を開始
				if (_remoteRunning.WaitOne(5000, false))
				{
					// 終了用フラグ
					_quit = new ManualResetEvent(false);
					// サーバ側起動完了通知名前付きイベント(シグナル可能モード、初期状態 = 非シグナル状態)
					_pipeReadySvrRecv = new EventWaitHandle(false, EventResetMode.ManualReset, pipeReadySvrRecvName);
					// クライアント側実行完了通知名前付きイベント(シグナル可能モード、初期状態 = 非シグナル状態)
					_pipeDoneCliRecv = new EventWaitHandle(false, EventResetMode.ManualReset, pipeDoneCliRecvName);

					// クライアントの接続待ち～コネクト受付～サーバ呼び出しのポーリングスレッドの起動
					_poll = new Thread(new ThreadStart(PollingThread));
					_poll.Name = "UpdateManagerCommon - PollingThread";
					// The thread reads _name, _stub, _quit and both events, so all of them must be
					// assigned before Start.
					_poll.Start();
					ret = true;
				}
			}
			catch (Exception)
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>サーバ(アップデートマネージャー本体)側の終了処理を行います.</summary>
		/// <param name='stab'>サーバ実体.</param>
		public static void UninitializeServer(IUpdateManager stab)
		{
			// Order matters. First set the quit flag so the loop ends after its current pass. Then
			// close the current pipe. Then Join, so the thread has finished before the handles it
			// uses are closed.
			if (_quit != null)
			{
				_quit.Set();
			}

			// Copied to a local because the polling thread replaces _pipe on every pass.
			NamedPipeMethod pipe = _pipe;
			if (pipe != null)
			{
				pipe.Close();
			}

			if (_poll != null)
			{
				_poll.Join();
			}

			if (_quit != null)
			{
				_quit.Close();
				_quit = null;
			}
			if (_pipeReadySvrRecv != null)
			{
				_pipeReadySvrRecv.Close();
				_pipeReadySvrRecv = null;
			}

			if (_remoteRunning != null)
			{
				try
				{
					// An ApplicationException from the release is ignored so that Close and the
					// reset to null still run.
					_remoteRunning.ReleaseMutex();
				}
				catch (ApplicationException)
				{
				}
				_remoteRunning.Close();
				_remoteRunning = null;
			}
		}

		/// <summary>サーバ(本体)へ接続します.</summary>
		/// <param name='id'>プロセス固有のID文字列.</param>
		/// <param name='timeout'>接続タイムアウト時間(ミリ秒).</param>
		/// <returns>サーバへの参照.<br/>
		/// 接続できないときはnull.</returns>
		public static IUpdateManager InitializeClient(string id, int timeout)
		{
			IUpdateManager ret = null;
			// パイプ名として使用する文字列を生成
			string name = string.Format("{0}-{1}", IPC_PORT_NAME_PREFIX, id);

			NamedPipeMethod pipe = new NamedPipeMethod();
			// On failure the new object is dropped, null is returned and _pipe keeps its previous
			// value.
			if (pipe.ConnectTo(name))
			{
				// 接続成功なら保存して返却用Formatterを作成
				_pipe = pipe;
				// The Formatter keeps this pipe, the id and the timeout. On every call it uses the
				// timeout as the wait for the server's ready event.
				ret = new Formatter(_pipe, id, timeout);
			}

			return ret;
		}

		/// <summary>サーバ(本体)への接続を破棄します.</summary>
		/// <param name='obj'>InitializeClientメソッドで取得した参照.</param>
		public static void UninitializeClient(IUpdateManager obj)
		{
			// コネクトしていなければ何もしない
			if (_pipe != null)
			{
				// _pipe is static, so this closes the single client pipe of the process whatever
				// obj is. The parameter itself is not used.
				_pipe.Close();
				_pipe = null;
			}
		}

		/// <summary>サーバ再起動待ちをします.</summary>
		/// <param name='id'>プロセス固有のID文字列.</param>
		/// <param name='millisecondsTimeout'>待機タイムアウト時間(ミリ秒).</param>
		public static bool WaitForReady(string id, int millisecondsTimeout)
		{
			bool ret = false;
			// 同期オブジェクト名を生成
			string pipeReadySvrRecvName = string.Format("{0}-{1}-{2}", IPC_PORT_NAME_PREFIX, id, IPC_READY_NAME);
			EventWaitHandle pipeReadySvrRecv = null;

			try
			{
				// サーバ側が起動完了するのを待つ
				pipeReadySvrRecv = new EventWaitHandle(false, EventResetMode.ManualReset, pipeReadySvrRecvName);
				// The event is manual-reset, and the server keeps it set from pipe creation until
				// it has read a command. A timeout of 0 therefore works as an instant probe of
				// whether a server is waiting for a client.
				ret = pipeReadySvrRecv.WaitOne(millisecondsTimeout, false);
			}
			catch (Exception)
			{
			}
			finally
			{
				if (pipeReadySvrRecv != null)
				{
					pipeReadySvrRecv.Close();
					pipeReadySvrRecv = null;
				}
			}
			// False on timeout or on any exception while opening or waiting on the event.
			return ret;
		}

		/// <summary>完了通知をします.</summary>
		/// <param name='id'>プロセス固有のID文字列.</param>
		public static void DoneReceiving(string id)
		{
			EventWaitHandle pipeDoneCliRecv = null;
			// 同期オブジェクト名を生成
			string pipeDoneCliRecvName = string.Format("{0}-{1}-{2}", IPC_PORT_NAME_PREFIX, id, IPC_DONE_NAME);
			try
			{
				// サーバ側に処理が終わったことを通知
				pipeDoneCliRecv = new EventWaitHandle(false, EventResetMode.ManualReset, pipeDoneCliRecvName);
				if (pipeDoneCliRecv != null)
				{
					// Releases the server, which waits up to 5 s on this event after it writes a
					// reply.
					pipeDoneCliRecv.Set();
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (pipeDoneCliRecv != null)
				{
					pipeDoneCliRecv.Close();
					pipeDoneCliRecv = null;
				}
			}
		}
		/// <summary>ポーリングスレッド.</summary>
		private static void PollingThread()
		{
			Logger.Info("UpdateManagerCommon", "PollingThread", "enter");
			// A single Parser serves the whole life of the thread and always calls the stub passed
			// to InitializeServer.
			Parser parser = new Parser(_stub);
			do
			{
				// サーバのインスタンス生成
				_pipe = new NamedPipeMethod();
				// パイプ作成
				if (_pipe.CreatePipe(_name))
				{
					// Ready is signaled only after a fresh pipe exists, so a client that sees it
					// has a pipe to connect to.
					Logger.Info("UpdateManagerCommon", "PollingThread", "CreatePipe ... OK");
					// サーバ側が起動完了したことを通知
					_pipeReadySvrRecv.Set();

					// クライアントの接続待ち
					if (_pipe.ConnectOpen())
					{
						Logger.Info("UpdateManagerCommon", "PollingThread", "ConnectOpen ... OK");
						// One command per connection: after this read and the reply, the pipe is
						// closed and a new one is created on the next pass.
						string cmd = _pipe.Read();
						// クライアントは接続後も起動完了通知を待ってからコマンドを送るので、受信してから通知を解除
						_pipeReadySvrRecv.Reset();

						// A null read sends no reply and skips the done wait. The pipe is still
						// closed below.
						if (cmd != null)
						{
							Logger.Info("UpdateManagerCommon", "PollingThread", "recv: {0}", cmd);
							// 受け取ったコマンドの解析をして呼び出しを行い戻り値をアセンブル
							string ret = parser.ParseCommand(cmd);

							// The reply is the stub's bool as text, or an empty string when Parser
							// failed.
							Logger.Info("UpdateManagerCommon", "PollingThread", "send: {0}", ret);

							// 前回の完了通知を解除
							_pipeDoneCliRecv.Reset();
							// 戻り値を送信
							_pipe.Write(ret + '\n');

							// クライアントから処理が終わったことを通知されるのを最大5秒待つ
							_pipeDoneCliRecv.WaitOne(5000, false);
							// Logged even when the 5 s wait timed out, because the wait's result
							// is not checked.
							Logger.Info("UpdateManagerCommon", "PollingThread", "DoneCliRecv ... OK");
						}
					}
					// パイプCLOSE
					_pipe.Close();
				}
			} while(!_quit.WaitOne(100, false));
			// Reached only after UninitializeServer sets _quit. The loop checks it on every pass
			// with a 100 ms wait, including after a failed CreatePipe.
			Logger.Info("UpdateManagerCommon", "PollingThread", "leave");
		}
		/// <summary>取得済みのアップデート情報から最新のモジュール情報を探します.</summary>
		private static ModuleInformation FindRemoteUpdata(string packageName, string moduleName, string managementType, string currentVersion, string updateInfoUri)
		{
			Logger.Info("UpdateManagerModel", "FindRemoteUpdata", "enter (packageName = '{0}', moduleName = '{1}', managementType = '{2}', currentVersion = '{3}', updateInfoUri = '{4}')", packageName, moduleName, managementType, currentVersion, updateInfoUri);
			// default-currentversion
			ulong currentVersionValue = ModuleInformation.VersionStringToInt(currentVersion);
			// 最終更新モジュール
			ModuleInformation minfo = null;
			// XML情報
			FileInfo xmlFile = null;
			// テンポラリパス
			string path = TemporaryPath;
			// Uri情報
			Uri xmlUri = new Uri(updateInfoUri);

			// フルパスファイル名
			string fileName = Path.Combine(path, Path.GetFileName(xmlUri.AbsoluteUri));
			xmlFile = new FileInfo(fileName);
			// XMLファイルが取得済みか
			if (xmlFile.Exists && xmlFile.Length != 0)
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, DTDs and external entities referenced by the file are not
				// fetched during Load.
				doc.XmlResolver = null;
				doc.Load(xmlFile.FullName);

				List<ModuleInformation> list = ModuleInformation.CreateList(doc, packageName, moduleName, managementType, true);
				foreach (ModuleInformation info in list)
				{
					Logger.Info("UpdateManagerModel", "FindRemoteUpdata", "module: {0}", info.ToString());
					ulong infouint = info.ModuleVersion;
					// Strictly greater keeps a running maximum. With current 100 and entries 120,
					// 150, 150, minfo ends as the first 150 entry. With no entry above 100 it
					// stays null.
					if (infouint > currentVersionValue)
					{
						currentVersionValue = infouint;
						minfo = info;
					}
				}
			}

			// Null when the file is missing or empty or holds no newer entry.
			return minfo;
		}


		/// <summary>リモートアップデートモジュール最終バージョンのダウンロードファイルパスを取得する.</summary>
		/// <param name='packageName'>生成アプリケーション名.</param>
		/// <param name='moduleName'>モジュール名.</param>
		/// <param name='managementType'>管理種別.</param>
		/// <param name='currentVersion'>現在バージョン文字列.</param>
		/// <param name='updateInfoUri'>UpdateInfo.xmlのURL.</param>
		/// <returns>ダウンロードファイルのパス.<br/>
		/// 情報の取得ができないときは空文字列.</returns>
		public static string GetDownloadFilePath(string packageName, string moduleName, string managementType, string currentVersion, string updateInfoUri)
		{
			Logger.Info("UpdateManagerCommon", "GetDownloadFilePath", "enter(packageName = '{0}', moduleName = '{1}', managementType = '{2}', currentVersion = '{3}', updateInfoUri = '{4}'", packageName, moduleName, managementType, currentVersion, updateInfoUri, updateInfoUri);
			ModuleInformation info = FindRemoteUpdata(packageName, moduleName, managementType, currentVersion, updateInfoUri);
			if (info != null)
			{
				string fileName = string.Empty;
				// The result is FirmwareUpdataBasePath\\PackageName\\Hash, so package P with hash
				// H gives ...\\Firmware\\P\\H. Whether that file exists is not checked.
				fileName = Path.Combine(FirmwareUpdataBasePath, info.PackageName);
				fileName = Path.Combine(fileName, info.Hash);
				return fileName;
			}
			// Empty when no cached entry is newer than currentVersion.
			return string.Empty;
		}

		// ポーリングスレッド
		private static Thread _poll = null;
		// 呼出元との通信バッファ
		private static NamedPipeMethod _pipe = null;
		// 終了フラグ
		private static ManualResetEvent _quit = null;
		// サーバ名
		private static string _name = string.Empty;
		// サーバ実体
		private static IUpdateManager _stub = null;

		// ロガー
		private static IDssLog _logger = null;

		// プロセス名前付き排他待ち
		private static Mutex _remoteRunning = null;
		// サーバ側起動完了通知名前付きイベント
		private static EventWaitHandle _pipeReadySvrRecv = null;
		// クライアント側実行完了通知名前付きイベント
		private static EventWaitHandle _pipeDoneCliRecv = null;

		/// <summary>クライアント側で使用するIUpdateManagerインタフェースの
		/// フォーマット処理を行うクラス.</summary>
		private class Formatter : IUpdateManager
		{
			/// <summary>クライアント側との通信用オブジェクト.</summary>
			private NamedPipeMethod _pipe;
			/// <summary>プロセス固有のID文字列.</summary>
			private string _id;
			/// <summary>接続タイムアウト時間(ミリ秒).</summary>
			private int _timeout;

			/// <summary>コンストラクタ.</summary>
			/// <param name='pipe'>接続するサーバのインスタンス.</param>
			/// <param name='id'>プロセス固有のID文字列.</param>
			/// <param name='timeout'>接続タイムアウト時間(ミリ秒).</param>
			public Formatter(NamedPipeMethod pipe, string id, int timeout)
			{
				_pipe = pipe;
				_id = id;
				_timeout = timeout;
			}

			/// <summary>Updataの確認を行います.</summary>
			/// <param name='packageName'>生成アプリケーション名.</param>
			/// <param name='moduleName'>モジュール名.</param>
			/// <param name='managementType'>管理種別.</param>
			/// <param name='currentVersion'>現在バージョン文字列.</param>
			/// <param name='updateInfoUri'>UpdateInfo.xmlのURL.</param>
			/// <param name='showConfirm'>アップデート確認ダイアログ表示有無.</param>
			/// <param name='autoCheck'>autoCheckがtrueの場合想定外の動作処理を行わない</param>
			/// <returns>アップデートが必要なときはtrue.<br/>
			/// 必要ないときはfalse.</returns>
			public bool CheckUpdate(string packageName, string moduleName, string managementType, string currentVersion, string updateInfoUri, bool showConfirm, bool autoCheck)
			{
				// Arguments are sent as newline-separated fields after the method name. Bools are
				// written as True/False text, which bool.Parse on the server accepts. An argument
				// containing a newline would shift every field after it.
				bool ret = false;
				// With no pipe, or no ready signal within _timeout, nothing is sent and false is
				// returned.
				if ((_pipe != null) && UpdateManagerCommon.WaitForReady(_id, _timeout))
				{
					// 呼び出すメソッド名と送信パラメータをアセンブル
					string cmd = string.Format("CheckUpdate\n{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n{6}", packageName, moduleName, managementType, currentVersion, updateInfoUri, showConfirm, autoCheck);
					// メソッド送信
					_pipe.Write(cmd);
					// 戻り値受信
					string val = _pipe.Read();

					// An empty or unparsable reply leaves ret false, so a server-side failure
					// looks the same as "no update needed".
					bool.TryParse(val, out ret);

					// 処理終了を通知
					UpdateManagerCommon.DoneReceiving(_id);
				}
				return ret;
			}

			/// <summary>Updataの実行を行います.</summary>
			/// <param name='updataPath'>更新されるファイルを格納しているフォルダパス.</param>
			/// <param name='requestAppPath'>要求アプリケーション実行ファイルパス.</param>
			/// <param name='dssRestartSwitch'>起動オプション</param>
			/// <returns>成功したときはtrue.</returns>
			public bool Execute(string updataPath, string requestAppPath, string dssRestartSwitch)
			{
				bool ret = false;
				// Same exchange as CheckUpdate with three string fields: wait for ready, write,
				// read the reply, signal done.
				if ((_pipe != null) && UpdateManagerCommon.WaitForReady(_id, _timeout))
				{
					// 呼び出すメソッド名と送信パラメータをアセンブル
					string cmd = string.Format("Execute\n{0}\n{1}\n{2}", updataPath, requestAppPath, dssRestartSwitch);
					// メソッド送信
					_pipe.Write(cmd);
					// 戻り値受信
					string val = _pipe.Read();

					// An empty reply from a failed Parser call gives false.
					bool.TryParse(val, out ret);

					// 処理終了を通知
					UpdateManagerCommon.DoneReceiving(_id);
				}
				return ret;
			}
		}

		/// <summary>サーバ側で使用する受信フォーマットを解析して
		/// 対象のメソッドのを呼び出すクラス.</summary>
		private class Parser
		{
			/// <summary>解析後呼び出す対象のサーバインスタンス.</summary>
			private IUpdateManager _target;

			/// <summary>コンストラクタ.</summary>
			/// <param name='target'>解析後呼び出す対象のサーバインスタンス.</param>
			public Parser(IUpdateManager target)
			{
				_target = target;
			}

			/// <summary>受信した文字列をパースしてメソッドを呼び出します.</summary>
			/// <param name='cmd'>受信文字列.</param>
			/// <returns>呼び出した関数の戻り値.</returns>
			public string ParseCommand(string cmd)
			{
				Trace.WriteLine(cmd);
				// 改行コードで分割
				string[] split = cmd.Split(new char[] { '\n' });
				string ret = string.Empty;

				// パラメータ数0の場合は、パース失敗なのでその場で終了
				if (split.Length == 0)
				{
					return ret;
				}

				// 関数名をもとに処理を振り分ける
				switch (split[0])
				{
				// Fewer pieces than expected throw IndexOutOfRangeException, and bad bool text
				// throws FormatException. Both are caught and leave ret empty.
				case "CheckUpdate":
					{
						try
						{
							// 呼出結果
							bool val = _target.CheckUpdate(split[1], split[2], split[3], split[4], split[5], bool.Parse(split[6]), bool.Parse(split[7]));
							// 返却用文字列を生成
							ret = val.ToString();
						}
						catch (Exception)
						{
						}
					}
					break;
				// Pieces beyond the three arguments are ignored.
				case "Execute":
					{
						try
						{
							// 呼出結果
							bool val = _target.Execute(split[1], split[2], split[3]);
							// 返却用文字列を生成
							ret = val.ToString();
						}
						catch (Exception)
						{
						}
					}
					// Unknown method names fall through and return an empty string, which the
					// client reads as false.
					break;
				}

				// 返却用文字列を返却
				return ret;
			}
		}
	}
}
