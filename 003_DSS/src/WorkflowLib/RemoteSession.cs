/*
 * Reports what kind of session the process runs in and relays changes in virtual channel
 * availability as events. The static properties read the remote-session flag, the WTS window
 * station name, a named mutex and registry values. An instance registers SessionNotify with
 * ClientControlWrapper and passes each notification through a hidden Control's Invoke.
 * ConnectNotify is then raised on the thread that created the instance. Dispose unregisters the
 * callback, terminates the wrapper and disposes the control.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Threading;
using System.Windows.Forms;

using DSS.UtilityLib;

namespace DSS.WorkflowLib
{
	/// <summary>
	/// [gZbV̘AƓáCxg̃C^[tF[Xłf
	/// </summary>
	public class RemoteSessionEventArgs : EventArgs
	{		
		/// <summary>
		/// Fixed at construction; the event args expose it read-only.
		/// </summary>
		private RemoteEvent eventType;

		/// <summary>
		/// RXgN^
		/// </summary>
		public RemoteSessionEventArgs(RemoteEvent eventType)
		{
			this.eventType = eventType;
		}

		/// <summary>
		/// CxgރvpeB
		/// </summary>
		public RemoteEvent EventType{ get { return(eventType); } }
	}

	/// <summary>
	/// [gZbV̏Ԃ𒲂ׂ܂B
	/// </summary>
	public sealed class RemoteSession : IDisposable
	{
		#region Constant


		/// <summary>
		/// IvVfNgɓo邩AsԂ𒲂ׂKvɂȂꍇɁAKv
		/// </summary>
		public enum WTS_INFO_CLASS
		{
			/// <summary>
			/// The members use implicit numbering from 0, so WTSWinStationName is 6; reordering or
			/// inserting members would change the value passed to WTSQuerySessionInformation.
			/// </summary>
			WTSInitialProgram,
			WTSApplicationName,
			WTSWorkingDirectory,
			WTSOEMId,
			WTSSessionId,
			WTSUserName,
			WTSWinStationName,
			WTSDomainName,
			WTSConnectState,
			WTSClientBuildNumber,
			WTSClientName,
			WTSClientDirectory,
			WTSClientProductId,
			WTSClientHardwareId,
			WTSClientAddress,
			WTSClientDisplay,
			WTSClientProtocolType,
		}

		/// <summary>
		/// ϐ̖
		/// </summary>
		private const string EnvSessionName = "SESSIONNAME";
		/// <summary>
		/// ϐlRZ
		/// </summary>
		private const string SessionConsole = "Console";
		/// <summary>
		/// ϐlCtbNX
		/// </summary>
		private const string SessionCitrix = "ica";
		/// <summary>
		/// ϐlTCi[Tr[XERfNgbv
		/// </summary>
		private const string SessionTs = "rdp";

		#endregion Constant

		#region Variable

		/// <summary>
		/// yʏԕyσtOB
		/// NTvgtWɂē̔sꕔ̋@\ω܂B
		/// </summary>
		private bool registerFunc = false;

		/// <summary>
		/// tɋRtbNƂĎg؂ŝŁAInvokeĂяof
		/// \ŗl̃Rg[܂B
		/// </summary>
		private Control invokeControl = null;
		/// <summary>
		/// NYf
		/// </summary>
		private SessionNotifyFunc callback = null;

		/// <summary>
		/// [gZbV̏Ԃύ̍ۂɗf[^
		/// </summary>
		public event RemoteSessionEventHandler ConnectNotify;

		#endregion Variable

		#region Method

		/// <summary>
		/// RXgN^
		/// </summary>
		public RemoteSession()
		{
			// tɋRtbNR[h_ł邽߂A
			// ĂяôC^[tF[Xɂ
			//		[gZbVƓsݔِؒf/qm
			//		[gZbV̏ԕȂݔȂm
			// đΉBC^[tF[X劮i乂̂ŁAeXgRg[̂𗘗p
			invokeControl = new Control("RemoteSessionInvoke", 0, 0, 0, 0);
			// The control is created here, on the constructing thread, and Invoke in SessionNotify
			// runs the handler on that thread.
			invokeControl.CreateControl();
			// Kept in a field so that the same delegate instance can be passed to
			// UnregisterSessionNotifyFunc in Dispose.
			callback = new SessionNotifyFunc(SessionNotify);

			// registerFunc becomes true only when both Initialize and the registration succeed.
			// Otherwise the wrapper is terminated at once and ConnectNotify is never raised.
			if (ClientControlWrapper.Initialize())
			{
				// oR`lϊΉɍہA
				// RdIZZVXB
				if (ClientControlWrapper.RegisterSessionNotifyFunc(callback))
					registerFunc = true;
				else
					ClientControlWrapper.Terminate();
			}
			else
				ClientControlWrapper.Terminate();
		}

		/// <summary>
		/// fXgN^
		/// </summary>
		~RemoteSession()
		{
			Dispose();
		}

		public void Dispose()
		{
			// NCAggp߂̏
			if (registerFunc)
			{
                // Unregisters with the same delegate instance that was registered, before
                // Terminate.
                ClientControlWrapper.UnregisterSessionNotifyFunc(callback);
				ClientControlWrapper.Terminate();
				registerFunc = false;
			}
			callback = null;
			if (invokeControl != null)
			{
				invokeControl.Dispose();
				invokeControl = null;
			}
			// Once disposed, the finalizer is skipped; a repeated call finds registerFunc false
			// and invokeControl null and changes nothing more.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// [ĝZbV̏Ԃ𒲂ׂ܂BlԒ`mR[h܂B
		/// NTvg오Ăяo鎞͕ʂ̉۔ƂĕKv܂B
		/// </summary>
		public static RemoteMode Session
		{
			get
			{
				RemoteMode session = RemoteMode.Local;

				// [gZbVɂȂĂ邩H
				if (Win32.GetSystemMetrics(0x1000 /* SM_REMOTESESSION */) != 0)
				{
					// Csɑݏʂ̖~ςݍύXꍇ̑΍Wuϐ\[XͥvȉɏĂA
					// @\QĐ؂ւĂ͎RɏZBڑӏɂrm[h̏ԂL하̂ŁA
					// ̏nbVnʂ悤`FbN@\Bł݃Rpl
					// (ϐƃꍇ̃`FbN@\ȂExԑΉȂَ́Ƃ̃R[hA)
					string sessionName = null;
					IntPtr pBuf = IntPtr.Zero;
					int length = 0;
					// UInt32.MaxValue selects the current session and IntPtr.Zero the local
					// server. The ANSI entry point is used, so the buffer is read with
					// PtrToStringAnsi and then freed with WTSFreeMemory.
					if (WTSQuerySessionInformation(IntPtr.Zero, UInt32.MaxValue /* WTS_CURRENT_SESSION */, WTS_INFO_CLASS.WTSWinStationName, ref pBuf, ref length))
					{
						sessionName = Marshal.PtrToStringAnsi(pBuf);
						WTSFreeMemory(pBuf);
					}
					// Names beginning with ica in any case map to RemoteMode.Citrix, and any other
					// name of 3 or more characters maps to TerminalService: ICA-tcp#1 gives Citrix
					// and RDP-Tcp#0 gives TerminalService. If the query fails, the result stays
					// Local even in a remote session.
					if (sessionName != null && sessionName.Length >= 3)
					{
						if (sessionName.Substring(0, 3).ToUpper() == SessionCitrix.ToUpper())
							session = RemoteMode.Citrix;
						else
							session = RemoteMode.TerminalService;
					}
				}

				return(session);
			}
		}

		/// <summary>
		/// CgGB̎擾
		/// </summary>
		public static bool EnableClientDriver
		{
			get
			{
				// True only if the wrapper could be initialized; it is terminated again
				// immediately.
				bool result = ClientControlWrapper.Initialize();
				ClientControlWrapper.Terminate();
				return(result);
			}
		}

		/// <summary>
		/// oGBۂǂ̔
		/// </summary>
		public static bool EnableServerVD
		{
			get
			{
				bool result = false;

				try
				{
					bool res = false;
					// res true means this call created the mutex, so no other holder existed and
					// the result is false. res false means it already existed, giving true. Any
					// exception gives false.
					Mutex mutex = new Mutex(true, "Minoza_DSSPlayerPro_VirtualDriver_Mutex", out res);
					if (mutex != null)
					{
						if (res)
							result = false;
						else
							result = true;
					}
					mutex.Close();
					mutex = null;
				}
				catch(Exception)
				{}

				return(result);
			}
		}
		/// <summary>
		/// VPNփANZXǂ̂Ԃ܂B
		/// </summary>
		public static bool IsVpnMode
		{
			get
			{
				// A remote session without the Remote registry value in either hive counts as VPN
				// mode; a local session never does.
				if(RemoteSession.Session == RemoteMode.Local)
					return false;
				else if(IsClassic == false)
					return true;//VPN
				else
					return false;
			}
		}
		/// <summary>
		/// VPNփANZXǂ̂Ԃ܂B
		/// </summary>
		public static bool IsVpnMode4DCP
		{
			get
			{
				// Same rule as IsVpnMode, but checked against the key read by IsClassic_DCP.
				if(RemoteSession.Session == RemoteMode.Local)
					return false;
				else if(IsClassic_DCP == false)
					return true;//VPN
				else
					return false;
			}
		}

		/// <summary>
		/// NVbNNCAXgύX@\ɑ΂XEȑLԂ܂B
		/// </summary>
		public static bool AudioDeviceChangeIsPossible
		{
			get
			{
				// tbN-XTPɂăWbWΏۊOɂȂΏۂƂɂBB
				if(Session == RemoteMode.Citrix)
				{
					// Only a RemoteMode.Citrix session can return false, and only when the client
					// OS major version is above 5; every other session returns true.
					ClientControlWrapper.ClientOsInfo osInfo = new ClientControlWrapper.ClientOsInfo();
					ClientControlWrapper.GetClientInfo(ref osInfo);
					if(osInfo.MajorVersion > 5)//Vista
					{
						return false;
					}
				}
				return true;
			}
		}

		private static bool IsClassic
		{
			get
			{
				return IsClassicMode("\\SOFTWARE\\Minoza\\DSSPlayerPro\\Option");
			}
		}
		private static bool IsClassic_DCP
		{
			get
			{
				return IsClassicMode("\\SOFTWARE\\Minoza\\DeviceCustomizationProgram\\Option");
			}

		}
		/// <summary>
		/// VpξNZXǂ̂Ԃ܂B
		/// </summary>
		private static bool IsClassicMode(string key)
		{
			object valueHKCU = null;

			try
			{
				// The value being present in either HKEY_CURRENT_USER or HKEY_LOCAL_MACHINE makes
				// the result true, whatever it holds. Registry.GetValue returns null when the key
				// or the value is missing, and read errors are treated as missing.
				valueHKCU = Registry.GetValue("HKEY_CURRENT_USER" + key, "Remote", null);
			}
			catch(Exception){}

			object valueHKLM = null;

			try
			{
				valueHKLM = Registry.GetValue("HKEY_LOCAL_MACHINE" + key, "Remote", null);
			}
			catch(Exception){}

			bool isClassic = false;

			if(valueHKCU != null || valueHKLM != null)
			{
				isClassic = true;
			}

			return isClassic;
		}


		/// <summary>
		/// ׃AhC֐̌ĂяoNBNRȁARx@lB
        /// ͋N̂߃CxgɓŒAInvoke͎gpȂB
		/// </summary>
		private void RemoteSessionEventInvokeMediator(object sender, RemoteSessionEventArgs e)
		{
			// Runs through invokeControl.Invoke, so ConnectNotify handlers run on the control's
			// thread.
			if (ConnectNotify != null)
				ConnectNotify(this, e);
		}

		/// <summary>
		/// [gZbV̏ԕݒ肳ꂽꍇɌĂ܂B
		/// </summary>
		private void SessionNotify()
		{
			try
			{
				
				// ԂXqmi@\QChá@\j
				bool isVirtualChannel = false;
				// Each notification queries the channel state again and maps it to
				// ReceiveVdChAvailable or ReceiveVdChDisable. Exceptions, including from Invoke on
				// a control being disposed, are swallowed.
				ClientControlWrapper.CheckVirtualChannelSession(out isVirtualChannel);
				RemoteSessionEventArgs e = new RemoteSessionEventArgs(isVirtualChannel ? RemoteEvent.ReceiveVdChAvailable : RemoteEvent.ReceiveVdChDisable);
				
				// [gZbV̏ԕ̒ʒmݏȂ΁A
				// ÂCxg͕̓͂Kv͂!!
				// eXgRg[Invoke Ăяo
				if (invokeControl != null && !invokeControl.IsDisposed)
					invokeControl.Invoke(new RemoteSessionEventHandler(this.RemoteSessionEventInvokeMediator), new object[]{this, e});
			}
			catch(Exception)
			{}
		}

		#endregion Method

		// P XNbg̉
		#region PInvoke

		/// <summary>
		/// ^[~i之\r[X̎擾
		/// </summary>
		[DllImport("wtsapi32.dll", SetLastError = true)]
		private static extern bool WTSQuerySessionInformation(IntPtr hServer, uint SessionId, WTS_INFO_CLASS WTSInfoClass, ref IntPtr pBuffer, ref int pBytesReturned);

		/// <summary>
		/// NATvZX|ꂽobt@̊
		/// </summary>
		[DllImport("wtsapi32.dll", ExactSpelling=true)]
		private static extern void WTSFreeMemory(IntPtr memory);

		#endregion PInvoke
	}
}
