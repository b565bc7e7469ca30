using System;
using System.Text;

namespace DSS.Mail
{
	/// <summary>
	/// DSS.Mail 名前空間の機能
	/// </summary>
	[Serializable()]
	public class SOLLATRAMailException : System.Exception, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Set to 0 by the result-code constructors and to -1 by the one that also takes a message;
		/// the parameterless and message-only constructors leave it at 0, so it cannot tell those
		/// cases apart.
		/// </summary>
		protected int m_localerror;
		private EnumDSSMailResult m_ErrType;
		protected string m_errMessage;
		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		public SOLLATRAMailException()
		{
		}

		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message"></param>
		public SOLLATRAMailException(string message) : base(message)
		{
			m_errMessage = message;
		}
		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public SOLLATRAMailException(string message, Exception innerException) : base(message, innerException)
		{
			m_errMessage = message;
		}
		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="eErr"></param>
		public SOLLATRAMailException(EnumDSSMailResult eErr)
		{
			m_localerror = 0;
			m_ErrType = eErr;
		}
		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="eErr"></param>
		/// <param name="innerException"></param>
		public SOLLATRAMailException(EnumDSSMailResult eErr, Exception innerException) : base(eErr.ToString(), innerException)
		{
			m_localerror = 0;
			m_ErrType = eErr;
		}
		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="eErr"></param>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public SOLLATRAMailException(EnumDSSMailResult eErr, string message, Exception innerException) : base(message, innerException)
		{
			// -1 marks that a result code came with caller text in m_errMessage, which Message then
			// prints in quotes before the error line.
			m_localerror = -1;
			m_ErrType = eErr;
			m_errMessage = message;
		}

		/// <summary>
		/// Reads back the three keys written in GetObjectData; renaming a key on one side only
		/// makes deserialization throw.
		/// </summary>
		protected SOLLATRAMailException (System.Runtime.Serialization.SerializationInfo info,    System.Runtime.Serialization.StreamingContext context) : base(info, context) 
		{
			m_localerror = info.GetInt32("localerror");
			// The result code travels as int; values above 0x7FFFFFFF such as 0xEF000001 go out
			// negative and come back to the same bits through this cast.
			m_ErrType = (EnumDSSMailResult)info.GetInt32("ErrorType");
			m_errMessage = info.GetString("errMessage");
		}
	
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info,context);
			info.AddValue("localerror",m_localerror);
			// Cast to int because the enum's uint values are stored as their two's-complement bit
			// pattern, for example 0xE6000010 as a negative int.
			info.AddValue("ErrorType",(int)m_ErrType);
			// May add null, since only the constructors taking a message set m_errMessage.
			info.AddValue("errMessage",m_errMessage);
		}

	///
	/// Message : 表示文字列
	///
		public override string Message
		{
			// Replaces the base message entirely; only m_errMessage, the result code and
			// LocalError appear.
			get
			{
				StringBuilder sb = new StringBuilder();
				if (m_errMessage != null)
				{
					// The quoted line ends with \r\n while the next starts with \n, giving a
					// blank-looking gap between the two parts.
					sb.AppendFormat("\"{0}\"\r\n", m_errMessage);
				}
				// With no message, the parameterless constructor yields
				// "\nerror:EnumEMailNormal(0)", since the default enum value is 0.
				sb.AppendFormat("\nerror:{0}({1})",this.ErrType,this.LocalError);
				return sb.ToString();
			}
		}

		public int LocalError 
		{
			get 
			{
				return m_localerror;
			}
		}

		public EnumDSSMailResult ErrType 
		{
			get 
			{
				return m_ErrType;
			}
		}
		public string GetLatestLibErrorText
		{
			get 
			{
				return m_errMessage;
			}
		}

		/// <summary>
		/// ライブラリのエラーコードの説明（システムのエラー文言）
		/// </summary>
		protected static string GetLastErrorString(uint errCode)
		{
			return new System.ComponentModel.Win32Exception((int)errCode).Message;
		}
	}
}
