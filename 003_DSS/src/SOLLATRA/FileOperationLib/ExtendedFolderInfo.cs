
/*
 * Holds a folder's notification flag and password apart from the configuration entry, so that
 * edits can be compared with that entry and written back to it. An instance is filled from a
 * CfgFdFolder or copied from another instance. IsDiffernt reports whether the held values differ
 * from a given entry, and Apply copies them onto it. Both values go through normalizing setters,
 * so the notification is always 0 or 1 and the password is never null.
 */
namespace DSS.FileOperationLib
{
	/// <summary>拡張フォルダ情報を格納するクラスを提供します。</summary>
	internal class ExtendedFolderInfo
	{
        /// <summary>
        /// Kept at 0 or 1 by the Notification setter. It starts at 0, so a default-constructed
        /// instance reports no notification.
        /// </summary>
        private uint notification = 0x00000000;	//!< 通知デフォルト(1:あり/ 0:なし)
        private string password = string.Empty;		//!< パスワード


		//-----------------------------------------------------------------------------
		//	Constructor
		//-----------------------------------------------------------------------------
		/// <summary>初期化します。</summary>
		public ExtendedFolderInfo()
		{
		}

        /// <summary>OPMからの取得情報を元に初期化します。</summary>
        /// <param name="cfgFolder">OPMからのフォルダ情報</param>
        public ExtendedFolderInfo(OptionManagement.CfgFdFolder cfgFolder)
        {
            // A null source keeps the defaults (notification 0, empty password) instead of
            // throwing. The copy constructor below does the same.
            if (cfgFolder != null)
            {
                // These are assigned through the properties, so a raw value such as 5 is stored as
                // 1 and a null password is stored as empty.
                this.Notification = cfgFolder.uiNotifiacation;
                this.Password = cfgFolder.strPassword;
            }
        }

        public ExtendedFolderInfo(ExtendedFolderInfo from)
        {
            if (from != null)
            {
                this.Notification = from.Notification;
                this.Password = from.Password;
            }
        }
		//-----------------------------------------------------------------------------
		//	Public Method
		//-----------------------------------------------------------------------------
		/// <summary>指定したフォルダ情報からの変更情報を反映しているか確認します。</summary>
		/// <param name="cfgFolder">反映しているか確認するフォルダ情報</param>
		/// <returns>一つ以上の情報が反映していない場合は true。</returns>
		public bool IsDiffernt( OptionManagement.CfgFdFolder cfgFolder )
        {
            // A null folder counts as no difference, while Apply returns INVALID_INFO for the same
            // input.
            if (cfgFolder == null)
            {
                return false;
            }
			bool retVal = false;
            // The comparison uses the normalized values held here. An entry holding 2 therefore
            // differs from an instance holding 1. An entry with a null password differs from the
            // empty string held here.
            if (cfgFolder.uiNotifiacation != this.Notification || cfgFolder.strPassword != this.Password)
            {
				retVal = true;
			}
			return retVal;
		}

		/// <summary>指定したフォルダ情報に変更情報を反映します。</summary>
		/// <param name="cfgFolder">変更情報を反映するフォルダ情報</param>
		/// <returns>正常に反映された場合は ResultCode.NORMAL。</returns>
		public ResultCode Apply( OptionManagement.CfgFdFolder cfgFolder )
        {
            if (cfgFolder == null)
            {
                return ResultCode.INVALID_INFO;
            }
            cfgFolder.uiNotifiacation = this.Notification;
            cfgFolder.strPassword = this.Password;

			return ResultCode.NORMAL;
		}


		#region	public uint	uiNotification
		//-----------------------------------------------------------------------------
		//	通知デフォルト用
		//-----------------------------------------------------------------------------
		/// <summary>通知デフォルト用を取得します。</summary>
		public uint Notification
		{
			get
			{
				return this.notification;
			}
			set
			{
				// Any non-zero input becomes 1; for example, 7 is stored as 1.
				this.notification = ((value == 0) ? 0u : 1u);
			}
		}
		#endregion

		#region	public string strPassword
		//-----------------------------------------------------------------------------
		//	パスワード
		//-----------------------------------------------------------------------------
		/// <summary>パスワードを取得します。</summary>
		public string Password
		{
			get
			{
				return this.password;
			}
			set
			{
				// Null is stored as the empty string, so Password never returns null.
				this.password = ((value == null) ? string.Empty : value);
			}
		}
		#endregion
	}
}
