namespace DSS.FileOperationLib
{
	/// <summary>
	/// オプション(CfgFdFolder)に保存されるフォルダ設定値。
	/// The numbers are the ones the option reader in FileOperationProcessor.FolderLookup compares against.
	/// </summary>
	internal static class optINI
	{
		/// <summary>動作フラグ (uiEnable 等)</summary>
		internal enum OPERATION_FOLDER_DEF : uint
		{
			OPERATION_STOP = 0,
			OPERATION_START = 1
		}

		/// <summary>確認ダイアログ表示</summary>
		internal enum PROMPT_FOLDER_DEF : uint
		{
			PROMPT_NO = 0,
			PROMPT_YES = 1
		}

		/// <summary>フォルダ名同期</summary>
		internal enum SYNCHRONOUS_FOLDER_NAME : uint
		{
			OPERATION_SYNCH_NO = 0,
			OPERATION_SYNCH_YES = 1
		}

		/// <summary>暗号化方式 (uiEncryptionFormat)</summary>
		internal enum ENCRYPTION_FORMAT : uint
		{
			ENCRIPTION_FORMAT_XMDSS = 0,
			ENCRIPTION_FORMAT_XMDSS2 = 1
		}

		/// <summary>メールプロファイル</summary>
		internal enum MAIL_PROFILE : uint
		{
			MAIL_PROF_OUTLOOK = 0
		}

		/// <summary>自動クリーニング方法 (1: ごみ箱へ移動)</summary>
		internal enum CLEANING_FOLDER_DEF : uint
		{
			CLEANING_NO_RECYCLEBIN = 0,
			CLEANING_RECYCLEBIN = 1
		}

		/// <summary>自動クリーニング期間の単位 (1: 日, 2: 週, その他: 月)</summary>
		internal enum CLEANINGPERIOD_UNIT : uint
		{
			STATUS_FOLDER_TIME = 0,
			STATUS_FOLDER_DAY = 1,
			STATUS_FOLDER_WEEK = 2,
			STATUS_FOLDER_MONTH = 3
		}
	}
}
