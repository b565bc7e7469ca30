/*
 * Asks a license server over UDP whether this machine may run a module, and keeps the answer on
 * the instance. LicenseInit takes the server address and port from the workgroup options of the
 * UtilDataManager singleton. Without that singleton, an address or a port, the check ends
 * unlicensed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using OptionManagement;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// UDP のライセンス確認。オプションのライセンスサーバへ問い合わせ、許可の返事がなければライセンスなし。
	/// </summary>
	public class UDPWrapper
	{
		public enum ModuleType
		{
			Player = 0,
			/// <summary>
			/// Dictation takes Player's value, so both are 0 and Transcription, following the last
			/// explicit value, is 1.
			/// </summary>
			Dictation = Player,
			Transcription,
		}

		private const int cTIMEOUT = 2000;
		private static bool initCheck;
		private bool licensed;

		/// <summary>このプロセスで LicenseInit が済んでいるか。</summary>
		public static bool InitCheck
		{
			get { return initCheck; }
		}

		public bool Licensed
		{
			get { return this.licensed; }
		}

		public void LicenseInit(ModuleType module)
		{
			// Set before any check, so InitCheck is true even after an early return or a failed
			// exchange.
			initCheck = true;
			this.licensed = false;
			UtilDataManager manager = UtilDataManager.GetInstance();
			CfgMnWorkgroup workgroup = null;
			if (manager != null)
			{
				manager.OptionManager.GetCfgMnWorkgroup(out workgroup);
			}
			if (workgroup == null || string.IsNullOrEmpty(workgroup.strLicenseServerAddress) || workgroup.uiLicenseServerPort == 0)
			{
				Log.Output(Log.LogType.WARNING, "UDPWrapper", "LicenseInit", "no license server");
				return;
			}
			try
			{
				using (UdpClient client = new UdpClient())
				{
					client.Client.ReceiveTimeout = cTIMEOUT;
					byte[] request = Encoding.ASCII.GetBytes("LICENSE " + module + " " + Environment.MachineName);
					client.Send(request, request.Length, workgroup.strLicenseServerAddress, (int)workgroup.uiLicenseServerPort);
					IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
					string answer = Encoding.ASCII.GetString(client.Receive(ref from));
					// Only a reply whose first characters are exactly "OK" (ordinal,
					// case-sensitive) grants the license. A silent server makes Receive throw
					// after cTIMEOUT, and the catch leaves licensed false.
					this.licensed = answer.StartsWith("OK", StringComparison.Ordinal);
				}
			}
			catch (Exception ex)
			{
				Log.Output(Log.LogType.WARNING, "UDPWrapper", "LicenseInit", ex.Message);
			}
			Log.Output(Log.LogType.INFO, "UDPWrapper", "LicenseInit", "licensed={0}", this.licensed);
		}
	}
}
