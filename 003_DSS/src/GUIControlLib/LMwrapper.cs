using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using OptionManagement;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// ライセンスサーバ(License Manager)との接続。起動時にアカウントを登録し、終了時に登録を外す。
	/// 登録を断られたときはライセンスなしのまま。
	/// </summary>
	public class LMwrapper
	{
		private const string cLICENSE_MANAGER_KEY = @"SOFTWARE\Minoza\DSSPlayerPro\Install\LicenseManager";
		private const int cTIMEOUT = 3000;

		private bool licensed;
		private int lastResult = -1;

		/// <summary>ライセンスサーバが登録を受け付けたか。</summary>
		public bool Licensed
		{
			get { return this.licensed; }
		}

		/// <summary>ライセンスサーバが返した結果コード(返事がなければ -1)。</summary>
		public int LastResult
		{
			get { return this.lastResult; }
		}

		public void LMStart()
		{
			this.lastResult = SendAccount("start");
			this.licensed = this.lastResult == 0;
			Log.Output(Log.LogType.INFO, "LMwrapper", "LMStart", "result={0}", this.lastResult);
		}

		public void LMEnd()
		{
			if (this.licensed)
			{
				SendAccount("end");
			}
			this.licensed = false;
		}

		/// <summary>ライセンスサーバの接続先をローカルマシンへ記録する。</summary>
		public void SetRegistry(string address, int port)
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(cLICENSE_MANAGER_KEY))
				{
					key.SetValue("Address", address ?? string.Empty);
					key.SetValue("Port", port.ToString());
					key.SetValue("UpdateTime", DateTimeString.GetString(DateTime.Now));
				}
			}
			catch (Exception ex)
			{
				Log.Output(Log.LogType.ERROR, "LMwrapper", "SetRegistry", ex.Message);
			}
		}

		private int SendAccount(string status)
		{
			string address = CommonMethods.GetRegistryString(RegistryHive.LocalMachine, cLICENSE_MANAGER_KEY, "Address");
			uint port = CommonMethods.GetRegistryUint(RegistryHive.LocalMachine, cLICENSE_MANAGER_KEY, "Port");
			if (string.IsNullOrEmpty(address) || port == 0)
			{
				return -1;
			}
			string module = UtilDataManager.GetInstance() == null ? string.Empty : UtilDataManager.GetInstance().Module.ToString();
			string request = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><dss_service revision=\"0001\"><request name=\"send_reg_account\"/><data><acc>"
				+ "<name>" + SecurityElement(Environment.UserName) + "</name><module>" + module + "</module><status>" + status + "</status>"
				+ "<ip_address>" + SecurityElement(Dns.GetHostName()) + "</ip_address><port>" + port + "</port></acc></data></dss_service>";
			try
			{
				HttpWebRequest http = (HttpWebRequest)WebRequest.Create("http://" + address + ":" + port + "/");
				http.Method = "POST";
				http.Timeout = cTIMEOUT;
				http.ContentType = "text/xml";
				byte[] body = Encoding.UTF8.GetBytes(request);
				using (Stream stream = http.GetRequestStream())
				{
					stream.Write(body, 0, body.Length);
				}
				using (WebResponse response = http.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				{
					XmlDocument doc = new XmlDocument();
					doc.LoadXml(reader.ReadToEnd());
					XmlNode result = doc.SelectSingleNode("/dss_service/result");
					int code;
					return result != null && int.TryParse(result.InnerText, out code) ? code : -1;
				}
			}
			catch (Exception ex)
			{
				Log.Output(Log.LogType.ERROR, "LMwrapper", "SendAccount", ex.Message);
				return -1;
			}
		}

		private static string SecurityElement(string text)
		{
			return System.Security.SecurityElement.Escape(text ?? string.Empty);
		}
	}
}
