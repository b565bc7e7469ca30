/*
 * Talks to a local service over a named pipe, with one XML request and one XML answer per call:
 * login at start, logout at end, and recording a license-server address. Request connects,
 * retrying while the pipe can't be opened. It writes the request as UTF-16, reads a single answer
 * and returns the text of its result element. LMStart stores that result code and the account it
 * sent, and LMEnd reuses the account and clears the result. Licensed is therefore true only
 * between a successful LMStart and LMEnd.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// ユーザー認証サービス(UAService)との接続。ライセンスサーバ(License Manager)へはサービスが取り次ぐ。
	/// 起動時にログインし、終了時にログアウトする。ライセンスサーバの接続先もサービスに記録させる。
	/// サービスの答え(結果コード)を持ち、"00" 以外はライセンスなしのまま。
	/// </summary>
	public class LMwrapper
	{
		/// <summary>サービスのパイプ(025 InsideAccessManager)。</summary>
		private const string cPIPE_NAME = @"\\.\pipe\UAService";
		/// <summary>サービスはクライアントごとにパイプを作り直すので、つながるまで試す回数と間隔。</summary>
		private const int cCONNECT_RETRY = 100;
		private const int cCONNECT_WAIT = 100;
		/// <summary>
		/// Standard Windows CreateFile access and creation values for opening an existing pipe for
		/// reading and writing.
		/// </summary>
		private const uint GENERIC_READ = 0x80000000;
		private const uint GENERIC_WRITE = 0x40000000;
		private const uint OPEN_EXISTING = 3;

		[DllImport("kernel32")]
		private static extern IntPtr CreateFile(string fileName, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);
		[DllImport("kernel32")]
		private static extern bool WriteFile(IntPtr file, byte[] buffer, uint toWrite, ref int written, IntPtr overlapped);
		[DllImport("kernel32")]
		private static extern bool ReadFile(IntPtr file, byte[] buffer, uint toRead, ref int read, IntPtr overlapped);
		[DllImport("kernel32")]
		private static extern bool CloseHandle(IntPtr handle);

		/// <summary>
		/// Null until LMStart gets an answer, and null again after LMEnd.
		/// </summary>
		private string lastResult;
		/// <summary>ログインしたアカウント(終了時にはモジュールの設定がもう無いので、ログイン時に決める)。</summary>
		private string account;

		/// <summary>サービスがログインを受け付けたか(結果 "00")。</summary>
		public bool Licensed
		{
			get { return this.lastResult == "00"; }
		}

		/// <summary>サービスがログインに返した結果コード(返事がなければ null)。</summary>
		public string LastResult
		{
			get { return this.lastResult; }
		}

		public void LMStart()
		{
			this.account = Account();
			this.lastResult = Request("dssp_msg_login", this.account);
			Log.Output(Log.LogType.INFO, "LMwrapper", "LMStart", "result={0}", this.lastResult);
		}

		public void LMEnd()
		{
			// サービスがログインに答えていればログアウトを知らせる
			if (this.lastResult != null)
			{
				// The account XML built at login is sent again here.
				Request("dssp_msg_logout", this.account);
			}
			// Cleared even when the logout fails, so Licensed is false afterwards.
			this.lastResult = null;
		}

		/// <summary>ライセンスサーバの接続先をサービスにローカルマシンへ記録させる。</summary>
		public void SetRegistry(string address, int port)
		{
			// The address is XML-escaped and the port is written as a decimal number.
			string result = Request("dssp_msg_reg_lm", "<lm><address>" + SecurityElement.Escape(address ?? string.Empty) + "</address><port>" + port + "</port></lm>");
			Log.Output(Log.LogType.INFO, "LMwrapper", "SetRegistry", "result={0}", result);
		}

		private static string Account()
		{
			// Any module other than typeTM, or no manager at all, counts as the Dictation Module.
			string module = UtilDataManager.GetInstance() != null && UtilDataManager.GetInstance().Module == OptionManagement.ModuleType.typeTM ? "Transcription Module" : "Dictation Module";
			return "<acc><name>" + SecurityElement.Escape(Environment.UserName) + "</name><module>" + module + "</module></acc>";
		}

		/// <summary>サービスへ要求を一つ送り、答えの結果コードを返す(答えがなければ null)。</summary>
		private static string Request(string name, string data)
		{
			IntPtr pipe = new IntPtr(-1);
			// -1 is the invalid handle value. With 100 tries and a 100 ms sleep after each
			// failure, a service that never answers holds the caller for about 10 seconds.
			for (int i = 0; i < cCONNECT_RETRY && (pipe = CreateFile(cPIPE_NAME, GENERIC_READ | GENERIC_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero)).ToInt64() == -1; i++)
			{
				Thread.Sleep(cCONNECT_WAIT);
			}
			if (pipe.ToInt64() == -1)
			{
				Log.Output(Log.LogType.ERROR, "LMwrapper", "Request", "UAService does not answer: " + name);
				return null;
			}
			try
			{
				byte[] request = Encoding.Unicode.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\" ?><ua_service revision=\"0001\"><request name=\"" + name + "\"/><data>" + data + "</data></ua_service>");
				byte[] answer = new byte[4096];
				int written = 0, read = 0;
				// There is one write and one read, so the answer must arrive in a single read of
				// at most 4096 bytes.
				if (!WriteFile(pipe, request, (uint)request.Length, ref written, IntPtr.Zero) || !ReadFile(pipe, answer, (uint)answer.Length, ref read, IntPtr.Zero))
				{
					return null;
				}
				XmlDocument doc = new XmlDocument();
				// Parse or XPath errors end in the catch, where they are logged and give null.
				doc.LoadXml(Encoding.Unicode.GetString(answer, 0, read));
				XmlNode result = doc.SelectSingleNode("/ua_service/result");
				return result == null ? null : result.InnerText;
			}
			catch (Exception ex)
			{
				Log.Output(Log.LogType.ERROR, "LMwrapper", "Request", ex.Message);
				return null;
			}
			finally
			{
				// Reached only with a valid handle, because the not-connected case returns before
				// the try.
				CloseHandle(pipe);
			}
		}
	}
}
