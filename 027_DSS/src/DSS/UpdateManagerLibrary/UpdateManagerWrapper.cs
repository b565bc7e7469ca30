/*
 * Gives a client process an IUpdateManager that reaches the update manager server through
 * UpdateManagerCommon. Until a connection succeeds, calls go to UpdateManagerUnconnected and
 * return false, so callers never work with a null proxy. Initialize probes the server's ready
 * event, starts the server executable when nothing answers, waits for it and then connects.
 * Dispose releases the process-wide client pipe.
 */
using System;
using System.Diagnostics;

namespace DSS.UpdateManagerLibrary
{
	/// <summary>クライアント側から使用するダミークラス.</summary>
	internal class UpdateManagerUnconnected : IUpdateManager
	{
		/// <summary>Updataの確認を行います.</summary>
		/// <param name='packageName'>生成アプリケーション名.</param>
		/// <param name='moduleName'>モジュール名.</param>
		/// <param name='managementType'>管理種別.</param>
		/// <param name='currentVersion'>現在バージョン文字列.</param>
		/// <param name='updateInfoUri'>UpdateInfo.xmlのURL.</param>
		/// <param name='showConfirm'>アップデート確認ダイアログ表示有無.</param>
		/// <param name='autoCheck'>autoCheckがtrueの場合想定外の動作処理を行わない</param>
		/// <returns>常にfalseを返します.</returns>
		public bool CheckUpdate(string packageName, string moduleName, string managementType, string currentVersion, string updateInfoUri, bool showConfirm, bool autoCheck)
		{
			// Makes an unconnected wrapper report that no update is needed.
			return false;
		}

		/// <summary>Updataの実行を行います.</summary>
		/// <param name='updataPath'>更新されるファイルを格納しているフォルダパス.</param>
		/// <param name='requestAppPath'>要求元アプリケーションパス.</param>
		/// <param name='dssRestartSwitch'>起動オプション</param>
		/// <returns>常にfalseを返します.</returns>
		public bool Execute(string updataPath, string requestAppPath, string dssRestartSwitch)
		{
			return false;
		}
	}

	/// <summary>クライアント側から使用するラッパークラス.</summary>
	public class UpdateManagerWrapper : IUpdateManager, IDisposable
	{
		/// <summary>実体クラスの参照.</summary>
		private IUpdateManager _proxy = new UpdateManagerUnconnected();

		/// <summary>コンストラクタ.</summary>
		public UpdateManagerWrapper()
		{
		}

		/// <summary>サーバ(本体)へ接続を行います.</summary>
		/// <param name='updateManagerPath'>アップデートマネージャー実行体のファイル名.
		/// サーバが起動していなかったときに起動に使用します.</param>
		/// <param name='portName'>プロセス固有のID文字列.</param>
		/// <param name='bootTimeout'>ブート時のタイムアウト時間(ミリ秒).</param>
		/// <returns>接続に成功したときはtrue.<br/>
		/// サーバが起動できないときはfalse.</returns>
		public bool Initialize(string updateManagerPath, string portName, int bootTimeout)
		{
			// Timeline with bootTimeout 10000: a 0 ms probe, then up to 10 s for the new process
			// to go input-idle, up to 10 s more for the ready event, then Connect. The result of
			// StartUpdateManager is ignored here; only the ready event decides.
			bool ret = false;
			
			// サーバ起動完了を確認
			bool b = UpdateManagerCommon.WaitForReady(portName, 0);
			
			// サーバが起動していなければ起動して、起動するまで待つ
			if (!b)
			{
				// サーバプロセス開始
				StartUpdateManager(updateManagerPath, bootTimeout);
				// サーバ起動完了を確認
				b = UpdateManagerCommon.WaitForReady(portName, bootTimeout);
			}

			// サーバ起動完了が確認できれば接続を行う
			if (b)
			{
				// Connect also receives bootTimeout, which later bounds the ready wait of every
				// forwarded call.
				ret = Connect(portName, bootTimeout);
			}
			return ret;
		}


		/// <summary>サーバ(本体)が起動していなければ起動のみを行います.</summary>
		/// <param name='updateManagerPath'>アップデートマネージャー実行体のファイル名.
		/// サーバが起動していなかったときに起動に使用します.</param>
		/// <param name='portName'>プロセス固有のID文字列.</param>
		/// <param name='bootTimeout'>ブート時のタイムアウト時間(ミリ秒).</param>
		/// <returns>サーバを起動したときはtrue.<br/>
		/// 既に起動しているとき、または起動できないときはfalse.</returns>
		public bool InitializeWithoutConnect(string updateManagerPath, string portName, int bootTimeout)
		{
			// True only when this call started the process and it went input-idle in time. An
			// already ready server yields false, and no connection is made either way.
			bool ret = false;
			
			// サーバ起動完了を確認
			bool b = UpdateManagerCommon.WaitForReady(portName, 0);
			
			// サーバが起動していなければ起動する
			if (!b)
			{
				// サーバプロセス開始
				ret = StartUpdateManager(updateManagerPath, bootTimeout);
			}

			return ret;
		}

		/// <summary>サーバ(本体)へ接続を行います.</summary>
		/// <param name='portName'>プロセス固有のID文字列.</param>
		/// <param name='timeout'>接続タイムアウト時間(ミリ秒).</param>
		/// <returns>接続に成功したときはtrue.</returns>
		private bool Connect(string portName, int timeout)
		{
			IUpdateManager obj = null;
			try
			{
				// プロセスへ接続
				obj = UpdateManagerCommon.InitializeClient(portName, timeout);
			}
			catch (Exception)
			{
				obj = null;
			}
			if (obj != null)
			{
				_proxy = obj;
			}
			// Judged by the proxy type, not by this attempt. After an earlier success, a failed
			// retry still returns true and the old proxy stays in place.
			return (!(_proxy is UpdateManagerUnconnected));
		}

		/// <summary>サーバ(本体)の起動を行います.</summary>
		/// <param name='path'>アップデートマネージャー実行体のファイル名.</param>
		/// <param name='bootTimeout'>ブート時のタイムアウト時間(ミリ秒).</param>
		/// <returns>起動に成功したときはtrue.</returns>
		private bool StartUpdateManager(string path, int bootTimeout)
		{
			Process p = null;
			bool ret = false;

			try
			{
				// The child receives -t followed by bootTimeout in milliseconds, e.g. "-t 10000".
				p = Process.Start(path, "-t " + bootTimeout.ToString());
				// Any exception from starting or waiting ends in false, including a process that
				// has no message loop to go idle.
				ret = p.WaitForInputIdle(bootTimeout);
			}
			catch (Exception)
			{
				ret = false;
			}
			finally
			{
				if (p != null)
				{
					// Disposing releases only this handle; the started server keeps running.
					p.Dispose();
				}
			}
			return ret;
		}

		/// <summary>サーバ(本体)への接続を破棄します.</summary>
		public void Dispose()
		{
			if (_proxy != null)
			{
				// This closes the process-wide client pipe, so disposing any wrapper also cuts off
				// other wrappers in the same process. _proxy itself is left unchanged.
				UpdateManagerCommon.UninitializeClient(_proxy);
			}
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
			// Forwarded unchanged, so the result is false whenever no connection was made.
			return _proxy.CheckUpdate(packageName, moduleName, managementType, currentVersion, updateInfoUri, showConfirm, autoCheck);
		}

		/// <summary>Updataの実行を行います.</summary>
		/// <param name='updataPath'>更新されるファイルを格納しているフォルダパス.</param>
		/// <param name='requestAppPath'>要求アプリケーション実行ファイルパス.</param>
		/// <param name='dssRestartSwitch'>起動オプション</param>
		/// <returns>成功したときはtrue.</returns>
		public bool Execute(string updataPath, string requestAppPath, string dssRestartSwitch)
		{
			return _proxy.Execute(updataPath, requestAppPath, dssRestartSwitch);
		}
	}
}
