namespace DSS.UpdateManagerLibrary
{
	/// <summary>アップデートマネージャー本体のインタフェースです.</summary>
	public interface IUpdateManager
	{
		/// <summary>Updataの確認を行います.</summary>
		/// <param name='packageName'>生成アプリケーション名.</param>
		/// <param name='moduleName'>モジュール名.</param>
		/// <param name='managementType'>管理種別.</param>
		/// <param name='currentVersion'>現在バージョン文字列.</param>
		/// <param name='updateInfoUri'>UpdateInfo.xmlのURL.</param>
		/// <param name='showConfirm'>アップデート確認ダイアログ表示有無.</param>
		/// <param name='autoCheck'>autoCheckがtrueの場合想定外の動作処理を行わない</param>
		/// <returns>アップデートが必要なときはtrue.<br/>
		/// 必要ないときはfalse.</returns>
		bool CheckUpdate(string packageName, string moduleName, string managementType, string currentVersion, string updateInfoUri, bool showConfirm, bool autoCheck);

		/// <summary>Updataの実行を行います.</summary>
		/// <param name='updataPath'>更新されるファイルを格納しているフォルダパス.</param>
		/// <param name='requestAppPath'>要求アプリケーション実行ファイルパス.</param>
		/// <param name='dssRestartSwitch'>起動オプション</param>
		/// <returns>成功したときはtrue.</returns>
		bool Execute(string updataPath, string requestAppPath, string dssRestartSwitch);
	}
}
