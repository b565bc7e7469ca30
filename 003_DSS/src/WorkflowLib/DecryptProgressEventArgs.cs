using System;

namespace DSS.WorkflowLib
{
	/// <summary>
	/// DecryptProgressイベントの実装にあるｲﾍﾞﾝﾄ引数
	/// </summary>
	public class DecryptProgressEventArgs : EventArgs
	{
		/// <summary>
		/// 参照元ﾌｧｲﾙ
		/// </summary>
		private  string					source			= "";
		/// <summary>
		/// 出力先ﾌｧｲﾙ
		/// </summary>
		private  string					dest			= "";
		/// <summary>
		/// 処理の進み具
		/// </summary>
		private int                             progress;


		/// <summary>
		/// DecryptProgressEventArgsの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="source">参照元ﾌｧｲﾙ名</param>
		/// <param name="dest">出力先ﾌｧｲﾙ名</param>
		/// <param name="progress">処理の進捗率</param>
		public DecryptProgressEventArgs(string source, string dest, int progress)
		{
			// Values are stored as passed; no range check is made on progress.
			this.source			= source;
			this.dest			= dest;
			this.progress		= progress;
		}

		/// <summary>
		/// Sourceﾌｧｲﾙ名
		/// </summary>
		public string SourceFile
		{
			get { return source; }
		}

		/// <summary>
		/// Destﾌｧｲﾙ名
		/// </summary>
		public string DestFile
		{
			get { return dest; }
		}

		/// <summary>
		/// 処理の進み具
		/// </summary>
		public int Progress
		{
			// The value given to the constructor; its range is set by whoever raises the event.
			get { return progress; }
		}
	}
}
