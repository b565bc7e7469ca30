/*
 * Turns each download-tray folder's auto-send settings into one editable row and writes the edits
 * back. GetList builds the rows from the folder configuration. The private constructor reduces the
 * folder's FTP and mail blocks to one choice (0, 1 or 2), a profile name and a ";"-joined address
 * string. Set reverses that mapping on the same CfgFdFolder object the row was built from and
 * passes it to SetCfgFdFolder, so edits reach the option store only through Set.
 */
using System.Collections;
using OptionManagement;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// オプション画面の一項目: ダウンロードトレイの下のフォルダの自動送信(しない・FTP・メール、そのプロファイル名、メールの宛先)。
	/// フォルダ設定(CfgFdFolder)の clsAutoFTP・clsAutoMail から読み、Set で SetCfgFdFolder により書き戻す。
	/// </summary>
	public class FolderAutoSubmit
	{
		private readonly OptionManager option;
		private readonly CfgFdFolder folder;

		/// <summary>ダウンロードトレイの下のフォルダそれぞれの項目。</summary>
		internal static ArrayList GetList(OptionManager option)
		{
			ArrayList list = new ArrayList();
			ArrayList folders;
			option.GetCfgFdFolderList(out folders);
			foreach (CfgFdFolder folder in folders ?? new ArrayList())
			{
				// Only folders directly under a DM or TM download tray qualify. Both auto blocks
				// must exist, because the constructor and Set use clsAutoFTP and clsAutoMail
				// without checking them.
				if ((folder.uiParent == (uint)OptionManagement.FolderType.DM_DownloadTray || folder.uiParent == (uint)OptionManagement.FolderType.TM_DownloadTray) && folder.clsAutoFTP != null && folder.clsAutoMail != null)
				{
					list.Add(new FolderAutoSubmit(option, folder));
				}
			}
			return list;
		}

		private FolderAutoSubmit(OptionManager option, CfgFdFolder folder)
		{
			this.option = option;
			this.folder = folder;
			// FTP is tested first, so a folder with both flags at 1 shows as 1 (FTP). With neither
			// flag set, uiAutoSubmit stays 0 and strProfileName stays null.
			if (folder.clsAutoFTP.uiEnable == 1)
			{
				this.uiAutoSubmit = 1;
				CfgMfFTPProfile ftp;
				// A failed profile lookup leaves the name null instead of dropping the row.
				if (option.GetCfgMfFTPProfile(folder.clsAutoFTP.uiFTPProfile, out ftp) == Return.OK) this.strProfileName = ftp.strProfileName;
			}
			else if (folder.clsAutoMail.uiEnable == 1)
			{
				this.uiAutoSubmit = 2;
				CfgMfEmailProfile mail;
				if (option.GetCfgMfEmailProfile(folder.clsAutoMail.uiMailProfile, out mail) == Return.OK) this.strProfileName = mail.strProfileName;
			}
			// strMailTo starts null, so the first address gets no separator: addresses "a@x" and
			// "b@y" give "a@x;b@y". An empty list leaves it null.
			foreach (CfgWfMailAddressInfo address in folder.clsAutoMail.arrToList)
			{
				this.strMailTo += (this.strMailTo == null ? "" : ";") + address.strEmailAddress;
			}
		}

		/// <summary>フォルダの名前。</summary>
		public string strFolderName { get { return this.folder.strName; } }

		/// <summary>コピー・移動されたものの自動送信 0:しない 1:FTP 2:メール</summary>
		public uint uiAutoSubmit { get; set; }

		/// <summary>送信に使う FTP またはメールのプロファイルの名前。</summary>
		public string strProfileName { get; set; }

		/// <summary>メールの宛先(";" 区切り)。</summary>
		public string strMailTo { get; set; }

		/// <summary>フォルダ設定に書き、SetCfgFdFolder で書き戻す。</summary>
		internal void Set()
		{
			// Both flags come from one value, so at most one is 1. A value of 0, or any value
			// other than 1 or 2, turns both off.
			this.folder.clsAutoFTP.uiEnable = this.uiAutoSubmit == 1 ? 1u : 0u;
			this.folder.clsAutoMail.uiEnable = this.uiAutoSubmit == 2 ? 1u : 0u;
			ArrayList ftps, mails;
			this.option.GetCfgMfFTPProfileList(out ftps);
			// The name is searched in both the FTP and the mail profile lists, whatever the chosen
			// mode. Each matching FTP profile replaces the list with a one-entry list, so the last
			// match stays.
			foreach (CfgMfFTPProfile ftp in ftps ?? new ArrayList())
			{
				if (ftp.strProfileName == this.strProfileName)
				{
					// フォルダの FTP プロファイルはプロファイル一覧の最初のもの
					CfgWfFTPInfo info = new CfgWfFTPInfo();
					info.uiProfile = ftp.uiProfileId;
					info.strName = ftp.strProfileName;
					info.strAddress = ftp.strServerInformationAddress;
					this.folder.clsAutoFTP.arrFTPProfileList = new ArrayList(new object[] { info });
				}
			}
			this.option.GetCfgMfEmailProfileList(out mails);
			foreach (CfgMfEmailProfile mail in mails ?? new ArrayList())
			{
				if (mail.strProfileName == this.strProfileName) this.folder.clsAutoMail.uiMailProfile = mail.uiProfileId;
			}
			ArrayList to = new ArrayList();
			// Each address is trimmed and used as both name and address, and blank entries are
			// dropped: "a@x; ;b@y " becomes two entries.
			foreach (string address in (this.strMailTo ?? "").Split(';'))
			{
				if (address.Trim().Length == 0) continue;
				CfgWfMailAddressInfo info = new CfgWfMailAddressInfo();
				info.strName = info.strEmailAddress = address.Trim();
				to.Add(info);
			}
			this.folder.clsAutoMail.arrToList = to;
			// The same folder object that was read, now modified, is handed back.
			this.option.SetCfgFdFolder(this.folder);
		}
	}
}
