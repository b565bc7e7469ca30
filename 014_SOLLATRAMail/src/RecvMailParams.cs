using System;
using System.Collections;
using System.Text;

namespace DSS.Mail
{
	/// <summary>
	/// メール受信情報を保持します。
	/// </summary>
	public class RecvMailParams
	{
		/// <summary>
		/// メールの内部ID
		/// </summary>
		public int	nMessageID;		// メールの内部ID
		/// <summary>
		///  メールサイズ
		/// </summary>
		public int MessageSize;	// メールサイズ
		/// <summary>
		/// 差出人メール
		/// </summary>
		public MailAddress	From;		// 差出人メール
		/// <summary>
		/// 送信先メール
		/// </summary>
		public MailAddresses to;	// 送信先メール
		/// <summary>
		/// Cc先メール
		/// </summary>
		public MailAddresses cc;	// Cc先メール
		/// <summary>
		/// 送信日時
		/// </summary>
		public DateTime date;		// 送信日時
		/// <summary>
		///  メール subject
		/// </summary>
		public string subject;	// メール subject
		/// <summary>
		/// メール body テキスト
		/// </summary>
		public string text;		// メール body テキスト
		/// <summary>
		/// 添付ファイル群
		/// </summary>
		public AttachFileNames Files;	// 添付ファイル群
		/// <summary>
		/// The several ID fields are filled per back-end; which one a given client sets is not
		/// decided here.
		/// </summary>
		public string	UID;
		/// <summary>
		/// 0 means not set.
		/// </summary>
		public uint	imapUID = 0;   
		public byte[] eid = null;
		public string folder;

		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		public RecvMailParams()
		{
			// From starts as an empty MailAddress, not null, so ToString and callers can read it
			// without a null check.
			From = new MailAddress();
			to = new MailAddresses();
			cc = new MailAddresses();
			Files = new AttachFileNames();
		}
		public override string ToString()
		{
			// The body is printed as the literal TEXT, the same way as in SendMailParams.
			string strret = String.Format(
				"{{RecvMailParams:{0},{1},{2},{3},{4},\"{5}\",{6},{7},{8},\"{9}\",{10},\"{11}\"}}",
				this.nMessageID, this.MessageSize, this.From, this.to, this.cc,
				this.subject, "TEXT", this.date, Files, this.UID, this.imapUID, this.folder);
			return strret;
		}
	}
	/// <summary>
	/// DSS.Mail.RecvMailParams　コレクション
	/// </summary>
	public class RecvMailParamses : CollectionBase
	{
		/// <summary>
		/// DSS.Mail.RecvMailParams　追加
		/// </summary>
		/// <param name="mailaddrs">格納新インスタンス</param>
		/// <returns></returns>
		public int Add( RecvMailParams mailaddrs )
		{
			return this.List.Add(mailaddrs);
		}
		/// <summary>
		/// index
		/// </summary>
		public RecvMailParams this[ int index ]
		{
			get { return (RecvMailParams) this.List[index]; }
			set { this.List[index] = value; }
		}
		public override string ToString()
		{
			// In a plain string "{{" stays two braces; it is not a format escape, so the output
			// begins with "{{AttachFileNames:" even though this collection holds RecvMailParams.
			string strret = "{{AttachFileNames:";
			foreach( RecvMailParams param in this )
			{
				// Every entry, the last included, is followed by a comma.
				strret += param + ",";
			}
			strret += "}}";
			return strret;
		}
	}
	/// <summary>
	/// DSS.Mail.RecvMailFile戻るのクラスです
	/// </summary>
	public class RecvMailFile
	{
		/// <summary>
		/// 戻るのファイルの名前
		/// </summary>
		public string FileName;
		/// <summary>
		/// 戻るのファイルのパス
		/// </summary>
		public string FilePath;
		public override string ToString()
		{
			string strret = string.Format("{{\"{0}\",\"{1}\"}}", this.FileName, this.FilePath);
			return strret;
		}
	}
	/// <summary>
	/// アドレスの情報を保持するクラスです。
	/// </summary>
	public class MailAddress
	{
		string m_mailAddress;
		string m_mailDispName;
		byte[] _entryID;

		/// <summary>
		/// Public and not set by any constructor, so it is 0 until a caller assigns it.
		/// </summary>
		public int m_MsgID;

		/// <summary>
		/// Notes専用
		/// </summary>
		public string m_strNotesAddrbookPath;

		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		public MailAddress()
		{
		}
		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="mailaddress">メールアドレス</param>
		public MailAddress( string mailaddress )
		{
			m_mailAddress = mailaddress;
		}
		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="mailaddress">メールアドレス</param>
		/// <param name="mailDispName">名前</param>
		public MailAddress( string mailaddress, string mailDispName )
		{
			m_mailAddress = mailaddress;
			m_mailDispName = mailDispName;
		}
		/// <summary>
		/// e-mailアドレス
		/// </summary>
		public string Address
		{
			get
			{
				return m_mailAddress;
			}
			set
			{
				m_mailAddress = value;
			}
		}
		/// <summary>
		/// ディスプレイ名
		/// </summary>
		public string Name
		{
			get
			{
				return m_mailDispName;
			}
			set
			{
				m_mailDispName = value;
			}
		}
		/// <summary>
		/// MAPI専用
		/// </summary>
		public byte[] EntryID
		{
			get
			{
				return _entryID;
			}
			set
			{
				_entryID = value;
			}
		}
		public override string ToString()
		{
			string strret = string.Format(
				"{{MailAddress:{0}<{1}>,ID:{2},addressbook:\"{3}\"}}",
				this.m_mailDispName, this.m_mailAddress, this.m_MsgID, this.m_strNotesAddrbookPath);
			return strret;
		}
	}

	/// <summary>
	/// メールアドレスまとめクラスです。
	/// </summary>
	public class MailAddresses : CollectionBase
	{
		/// <summary>
		/// メールアドレスの追加
		/// </summary>
		/// <param name="mailaddrs"></param>
		/// <returns></returns>
		public int Add( MailAddress mailaddrs )
		{
			return this.List.Add(mailaddrs);
		}
		/// <summary>
		/// メールアドレスのリンクリストをメールアドレスの追加
		/// </summary>
		/// <param name="mailaddrselist"></param>
		/// <returns></returns>
		public int Add( MailAddresses mailaddrselist )
		{
			// Returns the index of the last added entry, or 0 when the source is empty, so 0
			// cannot tell "nothing added" from "added at index 0".
			int	n=0;
			foreach( MailAddress ad in mailaddrselist) 
			{
				// Adds the same MailAddress objects, not copies, so a later change to one shows up
				// in both collections.
				n = this.List.Add(ad);
			}
			return n;
		}

		/// <summary>
		/// メールアドレスを追加
		/// </summary>
		/// <param name="mailaddrsstr"></param>
		/// <returns></returns>
		public int Add( string mailaddrsstr )
		{
			// Puts the whole string into Address with no split; "a@x,b@y" becomes one entry.
			MailAddress mailaddrs = new MailAddress( mailaddrsstr);
			return this.List.Add( mailaddrs );
		}

		/// <summary>
		/// メールアドレス配列
		/// </summary>
		public MailAddress this[ int index ]
		{
			get { return (MailAddress) this.List[index]; }
			set { this.List[index] = value; }
		}

		// 配列からメールアドレスを文字列で取得
		/// <summary>
		/// メールアドレスリンクリストから配列からメールアドレスを文字列で取得
		/// </summary>
		/// <returns>A,B,C,..</returns>
		public string AddrsCSV()
		{
			StringBuilder sb = new StringBuilder();
			foreach( MailAddress a in List )
			{
				// A separator only before the second and later entries, giving for example
				// "a@x,b@y" with no trailing comma.
				if (0 < sb.Length)
					sb.Append(',');
				// A null Address adds nothing but still takes a comma, so the output can be
				// ",b@y".
				string addr = a.Address;
				sb.Append(addr);
			}
			return sb.ToString();
		}
		// 表示名取得
		/// <summary>
		/// 表示名取得
		/// </summary>
		public string Names()
		{
			StringBuilder sb = new StringBuilder();
			foreach( MailAddress a in List )
			{
				// Uses ';' here, not ',', since display names may contain commas.
				if (0 < sb.Length)
					sb.Append(';');
				string name = a.Name;
				// An empty or null name falls back to the address, for example "Taro;b@y".
				if (name==null || name.Length==0)
					name = a.Address;
				sb.Append(name);
			}
			return sb.ToString();
		}

		public override string ToString()
		{
			string strret = string.Format("{{MailAddresses({0}):\"{1}\"}}", this.Count, this.AddrsCSV());
			return strret;
		}
	}
	/// <summary>
	/// DSS.Mail.AttachFileNames コレクション
	/// </summary>
	public class AttachFileNames : CollectionBase
	{
		/// <summary>
		/// ファイルのパスを追加
		/// </summary>
		/// <param name="filepath">ファイルのパス</param>
		/// <returns>this.List.Add</returns>
		public int Add( string filepath )
		{
			return this.List.Add(filepath);
		}
		/// <summary>
		/// ファイルのパスの配列
		/// </summary>
		public string this[ int index ]
		{
			// The cast throws if List holds a non-string, for example one added through IList.
			get { return (string) this.List[index]; }
			set { this.List[index] = value; }
		}
		public override string ToString()
		{
			string strret = string.Format("{{AttachFileNames({0}):", this.Count);
			// Same plain-string "{{" and trailing comma as in RecvMailParamses.ToString.
			foreach( string file in this )
			{
				strret += file + ",";
			}
			strret += "}}";
			return strret;
		}
		/// <summary>
		/// Joins one "(See attached file: name)" per file with no separator; an empty collection
		/// gives "".
		/// </summary>
		public string FileNamesString()
		{
			StringBuilder sb = new StringBuilder();
			string str = "(See attached file: {0})";
			foreach( string file in this )
			{
				// Only the file name part of each path is shown; GetFileName returns "" for a path
				// ending in a separator.
				sb.AppendFormat(str, System.IO.Path.GetFileName(file));
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// アドレスリストの情報を保持するクラスです。
	/// </summary>
	public class AddressBook 
	{
		string m_AddrBookTitle;
		string m_AddrBookPostion;

		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		public AddressBook() 
		{
		}
		/// <summary>
		/// アドレス帳のタイトル
		/// </summary>
		public string AddrBookTitle
		{
			get
			{
				return m_AddrBookTitle;
			}
			set
			{
				m_AddrBookTitle = value;
			}
		}
		/// <summary>
		/// 実装情報(Personal/Share)
		/// </summary>
		public string AddrBookPostion
		{
			get
			{
				return m_AddrBookPostion;
			}
			set
			{
				m_AddrBookPostion = value;
			}
		}
		public override string ToString()
		{
			string strret = string.Format("{0}<{1}>", this.m_AddrBookTitle, this.m_AddrBookPostion);
			return strret;
		}
	}
}
