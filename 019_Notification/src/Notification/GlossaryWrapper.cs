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
		private static GlossaryLibrary.IGlossaryApi instance;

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
			// Any result other than the three listed cases yields false. DefaultLangNotFound and
			// AddLangNotFound (ENU text loaded in place of the asked language) count as success.
			GlossaryLibrary.VelvodorDataKeep.GlossaryResult result = GlossaryLibrary.VelvodorDataKeep.GlossaryResult.Success;
			bool returnValue = false;

			instance = new GlossaryLibrary.VelvodorDataKeep();
			if (instance != null)
			{
				result = instance.VelvodorCreateGlossInstance(loc, lang);
			}

			switch (result)
			{
				case GlossaryLibrary.VelvodorDataKeep.GlossaryResult.Success:
				case GlossaryLibrary.VelvodorDataKeep.GlossaryResult.DefaultLangNotFound:
				case GlossaryLibrary.VelvodorDataKeep.GlossaryResult.AddLangNotFound:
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
