namespace Notification
{
	/// <summary>
	/// GlossaryLibラッパクラス
	/// </summary>
	class GlossaryWrapper
	{
		/// <summary>
		/// GlossaryLibクラスのインスタンス
		/// </summary>
		private static GlossaryLibrary.api instance;

		/// <summary>
		/// コンストラクタ(インスタンス生成を許可しない)
		/// </summary>
		private GlossaryWrapper()
		{
		}

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="loc">辞書ファイル格納場所</param>
        /// <param name="lang">辞書ファイルの言語</param>
        /// <returns>初期化可否</returns>
		internal static bool Initialize(string loc, string lang)
		{
			// Any result other than the three listed cases yields false. GLOSS_OBJECT_CREATE_FAIL
			// is also counted as success, so the caller gets true for it.
			GlossaryLibrary.OlyDataKeep.GlossaryResult result = GlossaryLibrary.OlyDataKeep.GlossaryResult.GLOSS_NONE_ERROR;
			bool returnValue = false;

			instance = new GlossaryLibrary.OlyDataKeep();
			if (instance != null)
			{
				result = instance.OlyCreateGlossInstance(loc, lang);
			}

			switch (result)
			{
				case GlossaryLibrary.OlyDataKeep.GlossaryResult.GLOSS_NONE_ERROR:
				case GlossaryLibrary.OlyDataKeep.GlossaryResult.GLOSS_OBJECT_ALREADY_CREATE:
				case GlossaryLibrary.OlyDataKeep.GlossaryResult.GLOSS_OBJECT_CREATE_FAIL:
					returnValue = true;
					break;
			}

			return returnValue;
		}

        /// <summary>
        /// 辞書から文字列を取得
        /// </summary>
        /// <param name="id">辞書ファイルに定義されているキー</param>
        /// <returns>辞書に登録されたデータの文字列</returns>
		internal static string GetString(int id)
		{
			// Returns an empty string before Initialize has created an instance.
			if (instance == null)
			{
				return "";
			}

			return instance.GetDataString(id);
		}
	}
}
