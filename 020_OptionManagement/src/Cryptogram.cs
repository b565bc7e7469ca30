/*
 * Encrypts ASCII text with RC2 into a lowercase hex string and reverses the process. ExecEncrypt
 * and ExecDecrypt handle the text and hex conversion. The private Encrypt and Decrypt derive the
 * 128-bit key from _strHashKey and the fixed IV through PasswordDeriveBytes on every call, so both
 * directions always use the same key and IV, and one instance can be reused for any number of
 * calls.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Collections;
namespace OptionManagement
{
	/// <summary>
	/// 暗号化クラス
	/// </summary>
	public class Cryptogram
	{
		// 固定値
		private const string _cstrMINOZA_KEY = "HASH_KEY_PLACEHOLDER";
		private string _strHashKey;			// 暗号化用キー

		//初期化のためのベクトル
		private byte[] _byIV;
		//暗号化に使用する鍵
		private byte[] _byKey;

		/// <summary>
		/// Key size in bits passed to CryptDeriveKey; 128 bits gives a 16-byte RC2 key.
		/// </summary>
		private int _iKeySize = 128;

		/// <summary>
		/// CRYPTOGRAM クラスの新しいインスタンスを初期化し、暗号化キーを設定します。
		/// </summary>
		public Cryptogram()
		{
			//	コンストラクタ
			_strHashKey = _cstrMINOZA_KEY;
			// Set only here and used both as the CryptDeriveKey IV argument and as the cipher IV,
			// so text encrypted by one instance decrypts with any other.
			_byIV		= new byte[]{0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07};
		}

		/// <summary>
		/// 文字列を暗号化し 16進表示文字列に変換
		/// </summary>
		/// <param name="strOrg">変換元文字列</param>
		/// <param name="strEncrypted">暗号化された16進文字列</param>
		/// <returns></returns>
		public bool ExecEncrypt(string strOrg, out string strEncrypted)
		{
			//暗号化実行
			byte[] byEncrypted;
			strEncrypted = string.Empty;
			// Encoding.ASCII turns every character outside 0-127 into '?', so only pure ASCII text
			// survives a round trip.
			if(Encrypt(Encoding.ASCII.GetBytes(strOrg), out byEncrypted) == false)
			{
				return false;
			}

			
			//暗号化された内容を16進文字列に変換
			System.Text.StringBuilder strbEbcrypted = new StringBuilder();
			foreach(byte byData in byEncrypted)
			{
				// Each byte becomes exactly two lowercase hex digits, for example 10 becomes "0a",
				// so the output is always twice as long as the ciphertext.
				strbEbcrypted.Append(byData.ToString("x2"));
			}

			strEncrypted = strbEbcrypted.ToString();
			return true;
		}

		/// <summary>
		/// 16進表示された暗号文字列を復号化し ASCII文字列に変換
		/// </summary>
		/// <param name="strOrg">変換元文字列</param>
		/// <param name="strDecrypt">復号化された文字列</param>
		/// <returns></returns>
		public bool ExecDecrypt(string strOrg, out string strDecrypt)
		{
			strDecrypt = string.Empty;

			//文字列を一旦16進数に変換
			if(strOrg.Length%2 != 0)
			{
				return false;
			}

			byte[] byEncrypted;
			byte[] byDecrypted;
			ArrayList alEncrypted = new ArrayList();

			//2文字おきにゲット。その後16進に変換
			for(int i = 0;i<strOrg.Length ; i = i+2)
			{
				// Convert.ToByte with base 16 throws FormatException on a non-hex pair, so such
				// input ends in an exception, not a false result.
				string strTemp = strOrg.Substring(i,2);
				alEncrypted.Add(System.Convert.ToByte(strTemp, 16));
			}
			byEncrypted = (byte[])alEncrypted.ToArray(typeof(byte));

			if(Decrypt(byEncrypted, out byDecrypted) == false)
			{
				return false;
			}

			System.Text.StringBuilder strbDecrypted = new StringBuilder();
			foreach(byte byData in byDecrypted)
			{
				// Each byte is cast straight to a char, the inverse of the ASCII encoding done in
				// ExecEncrypt.
				strbDecrypted.Append((char)byData);
			}

			strDecrypt = strbDecrypted.ToString();
			return true;
		}


		/// <summary>
		/// 暗号処理
		/// </summary>
		/// <param name="byOrg">原文</param>
		/// <param name="byEncrypted">暗号</param>
		/// <returns></returns>
		private bool Encrypt(byte[] byOrg, out byte[] byEncrypted)
		{
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(_strHashKey, null);
			_byKey = pdb.CryptDeriveKey("RC2",  "MD5", _iKeySize, _byIV);

			//原データの暗号化を行う準備
			RC2CryptoServiceProvider csp = new RC2CryptoServiceProvider();
			csp.Key = _byKey;
			csp.IV = _byIV;

			//暗号化のための変更情報を作成
			ICryptoTransform tfm = csp.CreateEncryptor();

			//暗号化したデータを格納する場所
			MemoryStream ms = new MemoryStream();

			CryptoStream cs = new CryptoStream(ms, tfm, CryptoStreamMode.Write);

			//暗号化したいデータを暗号ストリームに書き込む
			cs.Write(byOrg, 0 , byOrg.Length);
			// FlushFinalBlock writes the padded last block; without it the final bytes would be
			// missing from ms.
			cs.FlushFinalBlock();

			//暗号化化したデータを抽出
			byEncrypted = ms.ToArray();

			// This method has no false path, so any failure leaves it as an exception.
			return true;
		}

		/// <summary>
		/// 復号化処理
		/// </summary>
		/// <param name="byOrg">暗号</param>
		/// <param name="byDecrypted">原文</param>
		/// <returns></returns>
		private bool Decrypt(byte[] byOrg, out byte[] byDecrypted)
		{
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(_strHashKey, null);
			_byKey = pdb.CryptDeriveKey("RC2", "MD5", _iKeySize, _byIV);

			//原データの暗号化を行う準備
			RC2CryptoServiceProvider csp = new RC2CryptoServiceProvider();
			csp.Key = _byKey;
			csp.IV = _byIV;


			//復号するデータを指定して暗号ストリーム作成
			ICryptoTransform tfm = csp.CreateDecryptor();
			MemoryStream ms = new MemoryStream(byOrg);
			CryptoStream cs = new CryptoStream(ms, tfm, CryptoStreamMode.Read);


			//復号して格納するのに、読み込むようにオープン
			ArrayList alArray = new ArrayList();
			int iBuff;
			
			do
			{
				// Reads one decrypted byte at a time until the stream returns -1 at the end;
				// invalid padding makes the read throw a CryptographicException instead.
				iBuff = cs.ReadByte();
				if(iBuff!= -1)
				{
					alArray.Add((byte)iBuff);
				}
			}
			while(iBuff!=-1);
			byDecrypted = (byte[])alArray.ToArray(typeof(byte));
			return true;
		}
	}
}
