/*
 * Reads sections of the option settings from the XML held in odProfileData, or for a few methods
 * odDefaultData, and turns each section into a typed configuration object. Each object goes back
 * through an out parameter together with a Return code. Nearly every getter takes the same path:
 * it fails with retError when the source data is null, builds an XPath by formatting a stored
 * pattern with strDm or strTm according to uiModelType, fetches the node, copies its OuterXml into
 * a fresh XmlDocument and passes that to the object's constructor. Folder, mail-profile and
 * FTP-profile readers also decrypt stored passwords with Cryptogram before returning. The folder
 * reader can additionally load folder attributes and pass the result to SetCfgFdFolder. List
 * readers collect such objects in an ArrayList, count readers return the number of matching nodes
 * without parsing them, and the name-to-id readers search a profile list in document order.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// オプション画面の管理をコントロールするクラス
	/// </summary>
	public partial class IOptionManager
	{
		/// <summary>
		/// 設定情報．ルートフォルダのオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgFdRootFolder(out CfgFdRootFolder clsObj)
		{
			// With no profile data loaded there is nothing to query, so the out value is set to
			// null and retError returned; the getters below that read odProfileData start with
			// this same guard.
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			String strXPath = String.Format(strFdRootFolderXPath,
											(uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);

			// strXPath was formatted with strDm when uiModelType equals ModuleTypeDicatation and
			// with strTm for any other value, so the same pattern addresses the section for the
			// current module type.
			XmlNode node = odProfileData.getXmlNode(strXPath);
			// A missing node is reported as retError with a null out value rather than as an empty
			// or default object.
			if (null == node)
			{
				clsObj = null;
				return Return.retError;
			}
			// The node is reparsed from its OuterXml into a separate XmlDocument, so the
			// configuration object works on its own copy and changes made through it do not alter
			// the tree inside odProfileData.
			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgFdRootFolder(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．ディクテーションorトランスクリプションフォルダのオブジェクトを取得
		/// </summary>
		/// <param name="uiFolderType">フォルダ種別</param>
		/// <param name="clsObj">受け取り用の値</param>
		/// /// <returns>処理結果</returns>
		public Return GetCfgFdFolder(uint uiFolderType, out CfgFdFolder clsObj)
		{
			// This convenience overload always asks for attribute loading (blnLoadAttribute true)
			// and reads from the manager's own odProfileData.
			return GetCfgFdFolder(uiFolderType, true, out clsObj);
		}

		/// <summary>
		/// 設定情報．ディクテーションorトランスクリプションフォルダのオブジェクトを取得
		/// </summary>
		/// <param name="uiFolderType">フォルダ種別</param>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		protected Return GetCfgFdFolderSimple(OdProfileData odProfile, uint uiFolderType, out CfgFdFolder clsObj)
		{

			// Reads from the profile passed in rather than from the odProfileData field, and
			// returns a null out value with retError when that profile is null.
			if ( odProfile == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			// The folder pattern receives the module string as argument 0 and uiFolderType as
			// argument 1; for example, folder type 2 under dictation is formatted with strDm and
			// 2.
			strXPath.AppendFormat(strFdFolderXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm,
								  uiFolderType);

			XmlNode node = odProfile.getXmlNode(strXPath.ToString());

			if (null == node) {
				clsObj = null;
				return Return.retError;
			}
			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			// No decryption or attribute loading happens here, so strPassword stays in its stored
			// form; GetCfgFdFolder is the reader that decrypts it.
			clsObj = new CfgFdFolder(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．ディクテーションorトランスクリプションフォルダのオブジェクトを取得
		/// </summary>
		/// <param name="uiFolderType">フォルダ種別</param>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgFdFolder(uint uiFolderType, bool blnLoadAttribute, out CfgFdFolder clsObj)
		{
			// Passes the odProfileData field by ref into the protected overload; the module type
			// used for the XPath still comes from the uiModelType field.
			return GetCfgFdFolder(ref odProfileData, uiFolderType, blnLoadAttribute, out clsObj);
		}

		/// <summary>
		/// 設定情報．ディクテーションorトランスクリプションフォルダのオブジェクトを取得
		/// </summary>
		/// <param name="uiFolderType">フォルダ種別</param>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		protected Return GetCfgFdFolder(ref OdProfileData odProfile, uint uiFolderType, bool blnLoadAttribute, out CfgFdFolder clsObj)
		{

			// Same null guard as the other readers, applied to the profile passed in rather than
			// to the field.
			if ( odProfile == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			// Formats the same two-argument folder pattern as GetCfgFdFolderSimple: module string
			// first, folder type second.
			strXPath.AppendFormat(strFdFolderXPath,
							(uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm,
							uiFolderType);

			XmlNode node = odProfile.getXmlNode(strXPath.ToString());

			if (null == node)
			{
				clsObj = null;
				return Return.retError;
			}
			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);
			// clsObj is assigned before decryption and attribute loading, so when a later step
			// fails the method returns retError with a non-null clsObj; callers must test the
			// Return value, not the out value.
			clsObj = new CfgFdFolder(cfgXmlDoc);

			// パスワードを解除
			if (!String.IsNullOrEmpty(clsObj.strPassword))
			{
				// Only a non-empty password is decrypted, and null or empty is kept as is; the
				// decrypted text replaces the value in the object only, not in the profile XML.
				Cryptogram clsCrypt = new Cryptogram();
				string strPassword;
				if (false == clsCrypt.ExecDecrypt(clsObj.strPassword, out strPassword))
					return Return.retError;
				clsObj.strPassword = strPassword;
			}

			// シェアドフォルダの場合は、アトリビュートの読み込みが必要かどうか確認し、必要な場合は読み込む
			if (blnLoadAttribute && CheckAccessFolderAttribute(clsObj))
			{
				// Decryption has already run, so attribute handling sees the plain password.
				// GetFolderAttribute can replace clsObj through ref, and the result is then passed
				// to SetCfgFdFolder, so this read path also makes a set call whenever
				// CheckAccessFolderAttribute returns true.
				if (false == GetFolderAttribute(ref clsObj))
					return Return.retError;
				Return eRet = SetCfgFdFolder(clsObj);
				// Only retError from SetCfgFdFolder aborts the read; any other Return value it
				// gives is treated as success.
				if (eRet == Return.retError)
					return Return.retError;
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．フォルダリストのオブジェクトを取得
		/// </summary>
		/// <param name="clsArray">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgFdFolderList(out ArrayList clsArray)
		{
			// Without profile data the list is set to null rather than to an empty ArrayList.
			if (odProfileData == null)
			{
				clsArray = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strFdFolderListXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			// A null result from getXmlNodes is an error, but an empty node list is not: it gives
			// an empty ArrayList and retSuccess.
			XmlNodeList nodeList = odProfileData.getXmlNodes(strXPath.ToString());
			if (nodeList == null)
			{
				clsArray = null;
				return Return.retError;
			}

			clsArray = new ArrayList();

			// Each folder node is parsed on its own and its password decrypted as in
			// GetCfgFdFolder, but folder attributes are never loaded in this list path.
			foreach (XmlNode node in nodeList)
			{
				XmlDocument cfgXmlDoc = new XmlDocument();
				cfgXmlDoc.LoadXml(node.OuterXml);

				CfgFdFolder	clsFolder = new CfgFdFolder(cfgXmlDoc);

				// パスワードを解除
				if (!String.IsNullOrEmpty(clsFolder.strPassword))
				{
					Cryptogram clsCrypt = new Cryptogram();
					string strPassword;

					if (false == clsCrypt.ExecDecrypt(clsFolder.strPassword, out strPassword))
					{
						// A decryption failure stops the whole list; clsArray keeps the folders
						// added before the failing one and retError is returned.
						return Return.retError;
					}
				
					clsFolder.strPassword = strPassword;
				}

				clsArray.Add(clsFolder);
			}
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．カスタムフォルダリストのオブジェクトを取得
		/// </summary>
		/// <param name="clsArray">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgFdCustomFolderList(out ArrayList clsArray)
		{
			// Custom folders come from strFdCustomFolderListXPath but are built as the same
			// CfgFdFolder type used for ordinary folders.
			if (odProfileData == null)
			{
				clsArray = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strFdCustomFolderListXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNodeList nodeList = odProfileData.getXmlNodes(strXPath.ToString());
			if (nodeList == null)
			{
				clsArray = null;
				return Return.retError;
			}

			// Capacity is preset to the node count because at most one folder is added per node.
			clsArray = new ArrayList(nodeList.Count);

			foreach (XmlNode node in nodeList)
			{
				XmlDocument cfgXmlDoc = new XmlDocument();
				cfgXmlDoc.LoadXml(node.OuterXml);

				CfgFdFolder clsFolder = new CfgFdFolder(cfgXmlDoc);

				// パスワードを解除
				if (!String.IsNullOrEmpty(clsFolder.strPassword))
				{
					Cryptogram clsCrypt = new Cryptogram();
					string strPassword;

					if (false == clsCrypt.ExecDecrypt(clsFolder.strPassword, out strPassword))
					{
						// As in GetCfgFdFolderList, a failed decryption returns retError with
						// clsArray holding the folders added so far.
						return Return.retError;
					}

					clsFolder.strPassword = strPassword;
				}

				clsArray.Add(clsFolder);
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．カスタムフォルダの件数を取得
		/// </summary>
		/// <returns>件数</returns>
		public int GetCfgFdCustomFolderCount()
		{
			// Returns 0 both when no profile is loaded and when the query fails, so a zero count
			// cannot be told apart from an empty list.
			if (odProfileData == null)
			{
				return 0;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strFdCustomFolderListXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNodeList nodeList = odProfileData.getXmlNodes(strXPath.ToString());
			if (nodeList == null)
			{
				return 0;
			}

			// Nodes are only counted, not parsed or decrypted, so a failing password in one entry
			// does not affect this number.
			return nodeList.Count;
		}

		/// <summary>
		/// Uses strFdFolderListXPath, the same query as GetCfgFdFolderList, so the count matches
		/// that list's length whenever the list read succeeds; 0 also covers missing data or a
		/// failed query.
		/// </summary>
		public int GetCfgFdFolderCount()
		{
			if (odProfileData == null)
			{
				return 0;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strFdFolderListXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);

			XmlNodeList nodeList = odProfileData.getXmlNodes(strXPath.ToString());
			if (nodeList == null)
			{
				return 0;
			}

			return nodeList.Count;
		}

		/// <summary>
		/// 設定情報．全体設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfGeneral(out CfgWfGeneral clsObj)
		{
			// Fetches the module-specific general workflow section; the same guard, format and
			// copy steps as the root folder reader apply.
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strWfGeneralXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			// The whole copied element becomes the object's document; nothing is removed from it
			// or decrypted.
			clsObj = new CfgWfGeneral(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．ダウンロード設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfDownload(out CfgWfDownload clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strWfDownloadXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);

			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfDownload(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．インポート設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfImport(out CfgWfImport clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strWfImportXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfImport(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．ルーティング設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfRouting(out CfgWfRouting clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strWfRoutingXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfRouting(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．ダイレクト録音設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfDirectRecording(out CfgWfDirectRecording clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// This XPath is used as stored, without module-type formatting, so the same node is
			// read whether uiModelType is dictation or not.
			XmlNode node = odProfileData.getXmlNode(strWfDirectRecordingXPath);
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfDirectRecording(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．レコード&再生設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfHandsFreeRecording(out CfgWfHandsFreeRecording clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// Unformatted XPath as well, so the module type plays no part in which node is read.
			XmlNode node = odProfileData.getXmlNode(strWfHandsFreeRecordingXPath);
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfHandsFreeRecording(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．音声認識設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfVoiceRecognition(out CfgWfVoiceRecognition clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			// The voice recognition section depends on the module type, like most Wf readers here.
			strXPath.AppendFormat(strWfVoiceRecognitionXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);

			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfVoiceRecognition(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．受信設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfReceive(out CfgWfReceive clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strWfReceiveXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			// Unlike the other Wf readers, this constructor also receives uiModelType cast to
			// ModuleType along with the copied document.
			clsObj = new CfgWfReceive(cfgXmlDoc, (ModuleType)uiModelType);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．通知設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfNotification(out CfgWfNotification clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// Another fixed XPath shared by both module types.
			XmlNode node = odProfileData.getXmlNode(strWfNotificationXPath);
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfNotification(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．オーサー中編集ルール設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfAuthorRule(out CfgWfAuthorRule clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// Fixed XPath with no module string, so this section is shared by both module types.
			XmlNode node = odProfileData.getXmlNode(strWfAuthorRuleXPath);
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfAuthorRule(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．オーサー中タイプ文字起こし設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfTransctiption(out CfgWfTransctiption clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// Fixed XPath with no module string, read the same way for both module types.
			XmlNode node = odProfileData.getXmlNode(strWfTransctiptionXPath);
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfTransctiption(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．自動収集設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfAutoCollection(out CfgWfAutoCollection clsObj)
		{
			// Uses the manager's current uiModelType; the two-argument overload lets a caller read
			// the other module's section without changing that field.
			return GetCfgWfAutoCollection(out clsObj, uiModelType);
		}

		/// <summary>
		/// 設定情報．自動収集設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfAutoCollection(out CfgWfAutoCollection clsObj, uint _uiModeType)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			// The parameter _uiModeType, not the uiModelType field, chooses the string here:
			// ModuleTypeDicatation gives strDm and any other value gives strTm.
			strXPath.AppendFormat(strWfAutoCollectionXPath,
								  (_uiModeType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);

			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfAutoCollection(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．ワークタイプ設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfWorktype(out CfgWfWorktype clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strWfWorktypeXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);

			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfWorktype(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．オーサー設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfAuthor(out CfgWfAuthor clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// Fixed XPath, so one author section is returned regardless of module type.
			XmlNode node = odProfileData.getXmlNode(strWfAuthorXPath);
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfAuthor(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．ログ設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgWfLogging(out CfgWfLogging clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strWfLoggingXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);

			// Logging settings are module-specific, selected by the strDm or strTm argument built
			// just above.
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgWfLogging(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．一般設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgUsGeneral(out CfgUsGeneral clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strUsGeneralXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgUsGeneral(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// Runs the same query as GetCfgUsGeneral but against odDefaultData, with its own null
		/// guard; odProfileData is not consulted at all.
		/// </summary>
		public Return GetDefaultCfgUsGeneral(out CfgUsGeneral clsObj)
		{
			if (odDefaultData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strUsGeneralXPath,
								(uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			// Each of the Default readers queries odDefaultData and never odProfileData, so their
			// results do not depend on whether a profile is loaded.
			XmlNode node = odDefaultData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgUsGeneral(cfgXmlDoc);
			return Return.retSuccess;
		}
		/// <summary>
		/// 設定情報．キーボード設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgUsKeyboard(out CfgUsKeyboard clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strUsKeyboardXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgUsKeyboard(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// Mirrors GetCfgUsKeyboard against odDefaultData, with the same module-type formatting of
		/// the XPath.
		/// </summary>
		public Return GetDefaultCfgUsKeyboard(out CfgUsKeyboard clsObj)
		{
			if (odDefaultData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strUsKeyboardXPath,
								(uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNode node = odDefaultData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgUsKeyboard(cfgXmlDoc);
			return Return.retSuccess;
		}
		
		/// <summary>
		/// 設定情報．再生操作設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgUsPlaybackControl(out CfgUsPlaybackControl clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strUsPlaybackControlXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgUsPlaybackControl(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．TranscribeBar設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgUsTranscribeBar(out CfgUsTranscribeBar clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// Fixed XPath, so the transcribe bar section is shared by both module types.
			XmlNode node = odProfileData.getXmlNode(strUsTranscribeBarXPath);
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgUsTranscribeBar(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// Mirrors GetCfgUsTranscribeBar against odDefaultData with the same fixed XPath.
		/// </summary>
		public Return GetDefaultCfgUsTranscribeBar(out CfgUsTranscribeBar clsObj)
		{
			if (odDefaultData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlNode node = odDefaultData.getXmlNode(strUsTranscribeBarXPath);
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			clsObj = new CfgUsTranscribeBar(cfgXmlDoc);
			return Return.retSuccess;
		}
		/// <summary>
		/// 設定情報．Eメール設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgMfEmail(out CfgMfEmail clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strMfEmailXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			// メールプロファイルリスト要素を削除する
			XmlNode profListnode = cfgXmlDoc.SelectSingleNode(strMfEmailProfileListTagXPath);
			// The mail profile list is cut out of the copied document before CfgMfEmail is built,
			// so the object holds only the general mail settings; profiles are read through
			// GetCfgMfEmailProfile and GetCfgMfEmailProfileList. Only the copy is changed, not
			// odProfileData.
			if (profListnode != null)
			{
				XmlNode removedNode = profListnode.ParentNode.RemoveChild(profListnode);
				// RemoveChild returns the node it removed; a null result is treated as a failure
				// of the whole read.
				if (removedNode == null)
				{
					clsObj = null;
					return Return.retError;
				}
			}

			clsObj = new CfgMfEmail(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．Eメール設定の指定Profile設定のオブジェクトを取得
		/// </summary>
		/// <param name="uiId">プロフィールID(1-100)</param>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>RetErrParam   ：引数エラー</returns>
		public Return GetCfgMfEmailProfile(uint uiId, out CfgMfEmailProfile clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// 引数のチェック
			if (uiId < 1 || uiId > 100)
			{
				// IDs outside 1 to 100, such as 0 or 101, are rejected with retErrParam before any
				// lookup is made.
				clsObj = null;
				return Return.retErrParam;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			// The pattern receives the module string as argument 0 and uiId as argument 1, so uiId
			// 5 is written into the XPath as 5.
			strXPath.AppendFormat(strMfEmailProfileXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm,
								  uiId);
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			// Two secrets are decrypted independently, the profile password and the
			// outgoing-server password in clsDetail; if either fails, retError is returned with
			// clsObj already assigned.
			clsObj = new CfgMfEmailProfile(cfgXmlDoc);

			// パスワードを解除
			if (!String.IsNullOrEmpty(clsObj.strPassword))
			{
				Cryptogram clsCrypt = new Cryptogram();
				string strPassword;
				if (false == clsCrypt.ExecDecrypt(clsObj.strPassword, out strPassword))
					return Return.retError;
				clsObj.strPassword = strPassword;
			}

			// 送信サーバパスワードを解除
			if (!String.IsNullOrEmpty(clsObj.clsDetail.strOutgoingServerPass))
			{
				Cryptogram clsCrypt = new Cryptogram();
				string strPassword;
				if (false == clsCrypt.ExecDecrypt(clsObj.clsDetail.strOutgoingServerPass, out strPassword))
					return Return.retError;
				// The detail is copied to a local, changed and assigned back; if
				// CfgMfEmailProfileDetail is a value type, setting the field on clsObj.clsDetail
				// directly would not update clsObj.
				CfgMfEmailProfileDetail detail = clsObj.clsDetail;
				detail.strOutgoingServerPass = strPassword;
				clsObj.clsDetail = detail;
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．Eメール設定のProfileリストのオブジェクトを取得
		/// </summary>
		/// <param name="clsArray">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgMfEmailProfileList(out ArrayList clsArray)
		{
			clsArray = new ArrayList();
			if (odProfileData == null)
			{
				clsArray = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strMfEmailProfileListXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNodeList nodeList = odProfileData.getXmlNodes(strXPath.ToString());
			// As with the folder list, a null node list is an error, while an empty one gives an
			// empty ArrayList and retSuccess.
			if (nodeList == null)
			{
				clsArray = null;
				return Return.retError;
			}

			clsArray = new ArrayList();
			// Each profile goes through the same two decryptions as GetCfgMfEmailProfile; a
			// failure returns retError with the profiles decrypted so far left in clsArray.
			foreach (XmlNode node in nodeList)
			{
				XmlDocument cfgXmlDoc = new XmlDocument();
				cfgXmlDoc.LoadXml(node.OuterXml);

				CfgMfEmailProfile clsObj = new CfgMfEmailProfile(cfgXmlDoc);

				// パスワードを解除
				if (!String.IsNullOrEmpty(clsObj.strPassword))
				{
					Cryptogram clsCrypt = new Cryptogram();
					string strPassword;
					if (false == clsCrypt.ExecDecrypt(clsObj.strPassword, out strPassword))
						return Return.retError;
					clsObj.strPassword = strPassword;
				}

				// 送信サーバパスワードを解除
				if (!String.IsNullOrEmpty(clsObj.clsDetail.strOutgoingServerPass))
				{
					Cryptogram clsCrypt = new Cryptogram();
					string strPassword;
					if (false == clsCrypt.ExecDecrypt(clsObj.clsDetail.strOutgoingServerPass, out strPassword))
						return Return.retError;
					CfgMfEmailProfileDetail detail = clsObj.clsDetail;
					detail.strOutgoingServerPass = strPassword;
					clsObj.clsDetail = detail;
				}

				clsArray.Add(clsObj);
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// Counts nodes from the same query as GetCfgMfEmailProfileList; returns 0 for missing
		/// data, a failed query or an empty list alike.
		/// </summary>
		public int GetCfgMfEmailProfileCount()
		{
			if (odProfileData == null)
			{
				return 0;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strMfEmailProfileListXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNodeList nodeList = odProfileData.getXmlNodes(strXPath.ToString());
			if (nodeList == null)
			{
				return 0;
			}

			return nodeList.Count;
		}

		public uint GetCfgMfEmailProfileNameToId(string strProfileName)
		{
			// Returns 0 for a null or empty name, missing profile data, a failed query or no
			// match; valid IDs start at 1, as the range check in GetCfgMfEmailProfile shows, so 0
			// reads as not found.
			if (String.IsNullOrEmpty(strProfileName))
			{
				return 0;
			}

			if (odProfileData == null)
			{
				return 0;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strMfEmailProfileListXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNodeList nodeList = odProfileData.getXmlNodes(strXPath.ToString());
			if (nodeList == null)
			{
				return 0;
			}

			// Linear search in document order where the first equal name wins, so duplicate names
			// resolve to the earliest profile; passwords are not decrypted because only the name
			// and ID are read.
			foreach (XmlNode node in nodeList)
			{
				XmlDocument cfgXmlDoc = new XmlDocument();
				cfgXmlDoc.LoadXml(node.OuterXml);

				CfgMfEmailProfile clsObj = new CfgMfEmailProfile(cfgXmlDoc);
				// String.CompareTo is culture-sensitive and case-sensitive, so names that differ
				// only in letter case do not match.
				if (clsObj.strProfileName.CompareTo(strProfileName)==0)
				{
					return clsObj.uiProfileId;
				}
			}

			return 0;
		}
	
		/// <summary>
		/// 設定情報．FTP設定のオブジェクトを取得
		/// </summary>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgMfFTP(out CfgMfFTP clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strMfFTPXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			// FTPプロファイルリスト要素を削除する
			XmlNode profListnode = cfgXmlDoc.SelectSingleNode(strMfFTPProfileListTagXPath);
			// The FTP profile list is removed from the copy before CfgMfFTP is built, so the
			// object carries only the general FTP settings; profiles come from GetCfgMfFTPProfile
			// and GetCfgMfFTPProfileList.
			if (profListnode != null)
			{
				XmlNode removedNode = profListnode.ParentNode.RemoveChild(profListnode);
				if (removedNode == null)
				{
					clsObj = null;
					return Return.retError;
				}
			}

			clsObj = new CfgMfFTP(cfgXmlDoc);
			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．FTP設定の指定Profile設定のオブジェクトを取得
		/// </summary>
		/// <param name="uiId">プロフィールID(1-100)</param>
		/// <param name="clsObj">受け取り用の値</param>
		/// <returns>RetErrParam   ：引数エラー</returns>
		public Return GetCfgMfFTPProfile(uint uiId, out CfgMfFTPProfile clsObj)
		{
			if (odProfileData == null)
			{
				clsObj = null;
				return Return.retError;
			}

			// 引数のチェック
			if (uiId < 1 || uiId > 100)
			{
				// Same 1 to 100 range rule as the mail profiles, reported as retErrParam.
				clsObj = null;
				return Return.retErrParam;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strMfFTPProfileXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm,
								  uiId);
			XmlNode node = odProfileData.getXmlNode(strXPath.ToString());
			if (node == null)
			{
				clsObj = null;
				return Return.retError;
			}

			XmlDocument cfgXmlDoc = new XmlDocument();
			cfgXmlDoc.LoadXml(node.OuterXml);

			// FTP profiles have one stored secret, strPassword; as with mail, clsObj is already
			// assigned if its decryption fails.
			clsObj = new CfgMfFTPProfile(cfgXmlDoc);

			// パスワードを解除
			if (!String.IsNullOrEmpty(clsObj.strPassword))
			{
				Cryptogram clsCrypt = new Cryptogram();
				string strPassword;
				if (false == clsCrypt.ExecDecrypt(clsObj.strPassword, out strPassword))
					return Return.retError;
				clsObj.strPassword = strPassword;
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// 設定情報．FTP設定のProfileリストのオブジェクトを取得
		/// </summary>
		/// <param name="clsArray">受け取り用の値</param>
		/// <returns>処理結果</returns>
		public Return GetCfgMfFTPProfileList(out ArrayList clsArray)
		{
			if (odProfileData == null)
			{
				clsArray = null;
				return Return.retError;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strMfFTPProfileListXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNodeList nodeList = odProfileData.getXmlNodes(strXPath.ToString());
			if (nodeList == null)
			{
				clsArray = null;
				return Return.retError;
			}

			clsArray = new ArrayList();
			// Each FTP profile has its password decrypted; the first failure returns retError with
			// a partly filled clsArray.
			foreach (XmlNode node in nodeList)
			{
				XmlDocument cfgXmlDoc = new XmlDocument();
				cfgXmlDoc.LoadXml(node.OuterXml);

				CfgMfFTPProfile clsObj = new CfgMfFTPProfile(cfgXmlDoc);

				// パスワードを解除
				if (!String.IsNullOrEmpty(clsObj.strPassword))
				{
					Cryptogram clsCrypt = new Cryptogram();
					string strPassword;
					if (false == clsCrypt.ExecDecrypt(clsObj.strPassword, out strPassword))
						return Return.retError;
					clsObj.strPassword = strPassword;
				}

				clsArray.Add(clsObj);
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// Counts nodes from the same query as GetCfgMfFTPProfileList; 0 also covers missing data
		/// and a failed query.
		/// </summary>
		public int GetCfgMfFTPProfileCount()
		{
			if (odProfileData == null)
			{
				return 0;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strMfFTPProfileListXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNodeList nodeList = odProfileData.getXmlNodes(strXPath.ToString());
			if (nodeList == null)
			{
				return 0;
			}

			return nodeList.Count;
		}

		/// <summary>
		/// Same search as GetCfgMfEmailProfileNameToId over the FTP profile list: 0 means not
		/// found, and the first match in document order wins.
		/// </summary>
		public uint GetCfgMfFTPProfileNameToId(string strProfileName)
		{
			if (String.IsNullOrEmpty(strProfileName))
			{
				return 0;
			}

			if (odProfileData == null)
			{
				return 0;
			}

			// XPath取得用文字列の作成
			StringBuilder strXPath = new StringBuilder();
			strXPath.AppendFormat(strMfFTPProfileListXPath,
								  (uiModelType == (uint)ModuleType.ModuleTypeDicatation) ? strDm : strTm);
			XmlNodeList nodeList = odProfileData.getXmlNodes(strXPath.ToString());
			if (nodeList == null)
			{
				return 0;
			}

			foreach (XmlNode node in nodeList)
			{
				XmlDocument cfgXmlDoc = new XmlDocument();
				cfgXmlDoc.LoadXml(node.OuterXml);

				CfgMfFTPProfile clsObj = new CfgMfFTPProfile(cfgXmlDoc);
				if (clsObj.strProfileName.CompareTo(strProfileName)==0)
				{
					return clsObj.uiProfileId;
				}
			}

			return 0;
		}
	}
}
