using System.Collections;

namespace OptionManagement
{/// <summary>
    /// テンプレートアプリケーション
    /// </summary>
    public class CfgDvTemplateApplication
    {
		/// <summary>
		/// アプリケーションパス
		/// </summary>
		private string _strApplicationPath;
		
		public string strApplicationPath
		{
			get { return _strApplicationPath; }
			set { _strApplicationPath = value; }
		}
		
		/// <summary>
		/// TemplateButtonList クラスを格するArrayList変数
		/// </summary>		
		private ArrayList _arrButtonList = new ArrayList();
		
		/// <summary>
		/// _arrButtonList へのアクセス変数
		/// </summary>
		public ArrayList arrButtonList
		{
			get { return _arrButtonList; }
			set { _arrButtonList = value; }
		}
    }
}
