/*
 * Suppresses the shell's AutoPlay while the application's message loop runs, by answering the
 * registered QueryCancelAutoPlay message itself.
 */
using System;
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 録音機をつないだときのシェルの自動再生を止める。起動中はメッセージフィルタとして
	/// "QueryCancelAutoPlay" 登録メッセージに「取り消す」(1)と答える。
	/// </summary>
	public class AutoPlayCanceler : IMessageFilter
	{
		private readonly uint queryCancelAutoPlay;

		public AutoPlayCanceler()
		{
			try
			{
				this.queryCancelAutoPlay = OptionDialog.Win32Api.RegisterWindowMessage("QueryCancelAutoPlay");
				Application.AddMessageFilter(this);
			}
			catch (Exception ex)
			{
				Log.Output(Log.LogType.WARNING, "AutoPlayCanceler", "AutoPlayCanceler", ex.Message);
			}
		}

		public bool PreFilterMessage(ref Message m)
		{
			// If registration failed, the id stays 0 and nothing is filtered; returning true with
			// Result 1 stops normal dispatch and cancels AutoPlay.
			if (this.queryCancelAutoPlay != 0 && m.Msg == (int)this.queryCancelAutoPlay)
			{
				m.Result = new IntPtr(1);
				return true;
			}
			return false;
		}
	}
}
