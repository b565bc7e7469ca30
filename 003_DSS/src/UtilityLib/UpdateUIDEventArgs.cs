/*
 * Event arguments for a UID update, carrying the UID bytes and a result code, with a hex string
 * view of the UID. The parameterless constructor gives an empty UID and SYSTEM_ERROR.
 */
using System;

namespace DSS.UtilityLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// UID更新時に呼ばれるイベント引数
	/// </summary>
	public class UpdateUIdEventArgs : EventArgs 
	{
		private byte[]			uid;
		private ResultCode	    result;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public UpdateUIdEventArgs()
		{
			// Defaults to an empty array, so UIdString returns "".
			this.uid			= new byte[] {};
			this.result			= ResultCode.SYSTEM_ERROR;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="uid">取得UID</param>
		/// <param name="result">結果</param>
		public UpdateUIdEventArgs(byte[] uid, ResultCode result)
		{
			// Stores the caller's array itself, so later changes to that array show through UId
			// and UIdString.
			this.uid			= uid;
			this.result			= result;
		}

		/// <summary>
		/// UID
		/// </summary>
		public byte[] UId
		{
			get 
			{
				return this.uid;
			}
		}

		/// <summary>
		/// UID（16進文字列）
		/// </summary>
		public string UIdString
		{
			get 
			{
                string ret = "";
                // Each byte becomes two uppercase hex digits in array order; for example {0x0A,
                // 0xFF} gives "0AFF".
                for (int i = 0; i < this.uid.GetLength(0); i++)
                {
                    ret = ret.Insert(ret.Length, this.uid[i].ToString("X2"));
                }

                return ret;
			}
		}
		/// <summary>
		/// 取得結果ステータス
		/// </summary>
		public ResultCode Status
		{
			get 
			{
				return this.result;
			}
		}
	}
}
