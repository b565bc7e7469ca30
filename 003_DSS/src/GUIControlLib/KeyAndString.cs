/*
 * Pairs one command name with its assigned keys; the key list starts empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// ホットキー設定の一項目: コマンド名と割り当てキー。
	/// </summary>
	public class KeyAndString
	{
		public string KeyName;
		public List<Keys> KeysList = new List<Keys>();
	}
}
