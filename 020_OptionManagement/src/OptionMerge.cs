/*
 * Merges two option profile XML documents so that a user's section is taken from an applied
 * profile, or from the defaults, while chosen settings of the profile now in use survive. Replace
 * clones the current profile, swaps in the source user section, and then calls CopyOtherSuccession
 * to restore listed subtrees from the pre-merge document. It then copies ID management data, may
 * switch the root folder, and copies lock status last. The static helpers copy element content
 * (ReplaceNode) and group/fixed attributes (ReplaceLockAttribute) between documents by XPath. The
 * instance merge helpers turn every element carrying a group or fixed attribute into an XPath with
 * listupXPath/createXPath, narrow the list with filterXPath and, for unlocking, order it
 * deepest-first with changOrderXPath. Lookup misses are logged and skipped in ReplaceNode, and
 * make the merge helpers return false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using DSS.DSSLogger;

namespace OptionManagement
{
	/// <summary>
	/// マージ処理を行うクラスです。<br/>
	/// </summary>
	public class OptionMerge
	{
		#region ************************* member cstr *************************
		/// <summary>
		/// Top of a user section; {0} is cstrAuthorInfo or cstrTranscInfo, e.g.
		/// "/Profile/AuthorInformation".
		/// </summary>
		private const string cstrUserTopXPath = "/Profile/{0}";
		
		/// <summary>
		/// Element names used to fill cstrUserTopXPath; which one is chosen follows the user type.
		/// </summary>
		private const string cstrAuthorInfo = "AuthorInformation";
		private const string cstrTranscInfo = "TranscriptionInformation";
		/// <summary>
		/// Names of the per-user elements under IdInformation/Property, used in cstrIdTopXPath and
		/// cstrIdUserXPath.
		/// </summary>
		private const string cstrAuthor = "Author";
		private const string cstrTransc = "Transcriptionist";
		/// <summary>
		/// The whole ID property element for Author or Transcriptionist; CopyOtherSuccession uses
		/// it when the category is not User.
		/// </summary>
		private const string cstrIdTopXPath = "/Profile/IdInformation/Property/{0}";
		/// <summary>
		/// Narrower variant that targets only the UserIdentifier child, used for the User category.
		/// </summary>
		private const string cstrIdUserXPath = "/Profile/IdInformation/Property/{0}/UserIdentifier";

		/// <summary>
		/// The leading "//" searches the whole owning document even when SelectNodes is called on a
		/// child node, so every element with a group attribute is found.
		/// </summary>
		private const string cstrSearchGroupAtrbXPath = "//*[@group]";
		/// <summary>
		/// Same as the group search, but for elements carrying a fixed attribute.
		/// </summary>
		private const string cstrSearchFixedAtrbXPath = "//*[@fixed]";
		private const string cstrAttributeGroup = "group";
		private const string cstrAttributeFixed = "fixed";
		private const string cstrAttributeType = "type";
		private const string cstrAttributeParent = "parent";

		private const string cstrTagFolder = "Folder";
		private const string cstrTagProfileName = "ProfileName";
		private const string cstrTagProfile = "Profile";

		/// <summary>
		/// XmlDocument.Name value that createXPath uses to stop climbing the parent chain.
		/// </summary>
		private const string cstrRootNodeName = "#document";
		private const string cstrAttributeXPathFormat = "[@{0}='{1}']";
		private const string cstrSlash = "/";
		private const string cstrAttributeStartChar = "[";
		/// <summary>
		/// In XPath 1.0 the &gt;= comparison converts both sides to numbers, so folders with type
		/// 1000 or 1200 match and type 999 does not; {0} is the user section name.
		/// </summary>
		private const string cstrCustomFolderXPath = "/Profile/{0}/FolderDesign/FolderList/Folder[@type>='1000']";
		private const string cstrEmailProfileXPath = "/Profile/{0}/MailFtp/Email/Email/ProfileList/Profile";
		private const string cstrFTPProfileXPath = "/Profile/{0}/MailFtp/FTP/FTP/ProfileList/Profile";
		/// <summary>
		/// Parent list elements into which mergeFolder, mergeEmail and mergeFtp append missing
		/// entries.
		/// </summary>
		private const string cstrTagFolderListXPath = "/Profile/{0}/FolderDesign/FolderList";
		private const string cstrTagEmailProfileListXPath = "/Profile/{0}/MailFtp/Email/Email/ProfileList";
		private const string cstrTagFtpProfileListXPath = "/Profile/{0}/MailFtp/FTP/FTP/ProfileList";
		private const string cstrIdInformationXPath = "/Profile/IdInformation";
		
		/// <summary>
		/// One file logger shared by all static and instance methods of the class.
		/// </summary>
		private static IDssLog iDssLog_ = LogManager.GetFileLogger(ComponentType.OptionManager);

		private const string cstrClassNameOptionMerge = @"OptionMerge";
		private const string cstrMethodNameCopyOtherSuccession = @"CopyOtherSuccession";
		private const string cstrErrorFailedSelectNodes = @"SelectNodes is failed";
		private const string cstrMethodNameReplaceNode = @"ReplaceNode";
		private const string cstrMethodNameReplaceAutoSend = @"ReplaceAutoSend";
		private const string cstrInfoMethodEnd = @"Method_End";
		/// <summary>
		/// Management data under IdInformation, copied as a whole by
		/// ReplaceIdInformationManagement.
		/// </summary>
		private const string cstrIdInformationManagementXPath = @"/Profile/IdInformation/Management";
		#endregion

		#region ************************* コンストラクタ *************************
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public OptionMerge()
		{
		}
		#endregion

		#region ************************* static メソッド *************************
		/// <summary>
		/// NodeXPathで指定したノードを置換する。<br/>
		/// </summary>
		/// <param name="targetXPath">置換対象のXPath</param>
		/// <param name="xdocSource">申請データ</param>
		/// <param name="xdocDestination">現在使用データ</param>
		private static void ReplaceNode(string targetXPath, XmlDocument xdocSource,
															XmlDocument xdocDestination)
		{
			// Uses the same path in both documents.
			ReplaceNode(targetXPath, targetXPath, xdocSource, xdocDestination);
		}

		/// <summary>
		/// NodeXPathで指定したノードを置換する。（元になるノードと置換するノードが別なXpath）<br/>
		/// </summary>
		/// <param name="srcXPath">置換先になるノードのXpath</param>
		/// <param name="destXPath">置換対象のXPath</param>
		/// <param name="xdocSource">申請データ</param>
		/// <param name="xdocDestination">現在使用データ</param>
		private static void ReplaceNode(string srcXPath, string destXPath, XmlDocument xdocSource,
															XmlDocument xdocDestination)
		{
			// The destination is located first, but both lookups must succeed before anything
			// changes.
			XmlNode xmlDstNode = xdocDestination.SelectSingleNode(destXPath);
			XmlNode xmlSrcNode = xdocSource.SelectSingleNode(srcXPath);
			// If either node is missing, an error naming both paths is logged and the destination
			// is left untouched.
			if ((xmlDstNode == null) || (xmlSrcNode == null))
			{
				//SelectNodesが失敗した場合は処理をスキップする
				string sError = string.Format("({0}, {1}) {2}",
					srcXPath, destXPath, cstrErrorFailedSelectNodes);
				iDssLog_.Error(cstrClassNameOptionMerge, cstrMethodNameReplaceNode, sError);
				return;
			}

			// Only the inner markup is replaced; the destination element keeps its own attributes
			// (such as group and fixed), which is why callers follow with ReplaceLockAttribute
			// when locks must move too.
			xmlDstNode.InnerXml = xmlSrcNode.InnerXml;
		}

		/// <summary>
		/// AutoMailとAutoFtpのアクションの設定用の特殊なinnerXmlの置換をする<br/>
		/// </summary>
		/// <param name="targetXPath">置換対象のXPath</param>
		/// <param name="xdocDefault">デフォルトデータ</param>
		/// <param name="xdocSource">申請データ</param>
		/// <param name="xdocDestination">現在使用データ</param>
		private static void ReplaceAutoSend(string targetXPath, XmlDocument xdocDefault, XmlDocument xdocSource,
														XmlDocument xdocDestination)
		{
			// All matching elements in each document, typically every Folder in the user's
			// FolderList.
			XmlNodeList xnlRep = xdocDestination.SelectNodes(targetXPath);
			XmlNodeList xnlAppPro = xdocSource.SelectNodes(targetXPath);
			// A null list aborts the whole call after logging; nothing is replaced.
			if ((xnlAppPro == null) || (xnlRep == null))
			{
				string sError = string.Format("({0}) {1}",
						targetXPath, cstrErrorFailedSelectNodes);
				iDssLog_.Error(cstrClassNameOptionMerge, cstrMethodNameReplaceAutoSend, sError);
				return;
			}

			// Produces paths such as
			// ".../Folder[@parent='2'][@type='3']/Actions/AutoSendViaEmail"; {3} selects one of
			// the four action elements.
			string strFormatXPath = @"{0}[@parent='{1}'][@type='{2}']{3}";
			StringBuilder sbAutoMail = new StringBuilder();
			StringBuilder sbAltAutoMail = new StringBuilder();
			StringBuilder sbAutoFtp = new StringBuilder();
			StringBuilder sbAltAutoFtp = new StringBuilder();
			// These four template paths use the fixed parent 2 and type 3; they are read from the
			// default document when a folder has no counterpart in the source.
			sbAutoMail.AppendFormat(strFormatXPath, targetXPath, 2, 3, 
				@"/Actions/AutoSendViaEmail");
			sbAltAutoMail.AppendFormat(strFormatXPath, targetXPath, 2, 3, 
				@"/Actions/AlternativeAutoMail");
			sbAutoFtp.AppendFormat(strFormatXPath, targetXPath, 2, 3,
				@"/Actions/AutoSendViaFTP");
			sbAltAutoFtp.AppendFormat(strFormatXPath, targetXPath, 2, 3,
				@"/Actions/AlternativeAutoFTP");

			// Per-folder paths, rebuilt on each pass of the loop from that destination folder's
			// own parent and type.
			StringBuilder sbDstAutoMail = new StringBuilder();
			StringBuilder sbDstAltAutoMail = new StringBuilder();
			StringBuilder sbDstAutoFtp = new StringBuilder();
			StringBuilder sbDstAltAutoFtp = new StringBuilder();

			// Handles each destination folder in document order.
			foreach (XmlNode xnRep in xnlRep)
			{
				XmlAttributeCollection xacRep = xnRep.Attributes;
				uint uiType = 0;
				uint uiParent = 0;
				// A non-numeric type or parent ends the whole method, so folders after this one
				// are not processed.
				if (!uint.TryParse(xacRep[cstrAttributeType].Value, out uiType))
				{
					return;
				}
				if (!uint.TryParse(xacRep[cstrAttributeParent].Value, out uiParent))
				{
					return;
				}

				// Clears the reused builders so the previous folder's paths do not remain.
				sbDstAutoMail.Remove(0, sbDstAutoMail.Length);
				sbDstAltAutoMail.Remove(0, sbDstAltAutoMail.Length);
				sbDstAutoFtp.Remove(0, sbDstAutoFtp.Length);
				sbDstAltAutoFtp.Remove(0, sbDstAltAutoFtp.Length);
				// Example: a folder with parent 4 and type 7 yields
				// ".../Folder[@parent='4'][@type='7']/Actions/AutoSendViaEmail".
				sbDstAutoMail.AppendFormat(strFormatXPath, targetXPath,
					uiParent, uiType, @"/Actions/AutoSendViaEmail");
				sbDstAltAutoMail.AppendFormat(strFormatXPath, targetXPath,
					uiParent, uiType, @"/Actions/AlternativeAutoMail");
				sbDstAutoFtp.AppendFormat(strFormatXPath, targetXPath,
					uiParent, uiType, @"/Actions/AutoSendViaFTP");
				sbDstAltAutoFtp.AppendFormat(strFormatXPath, targetXPath,
					uiParent, uiType, @"/Actions/AlternativeAutoFTP");

				bool bFound = false;
				// Looks for a source folder with the same type; the parent is not compared here.
				foreach (XmlNode xnAppPro in xnlAppPro)
				{
					XmlAttributeCollection xacAppPro = xnAppPro.Attributes;
					uint uiAppType = 0;
					// A non-numeric type on a source folder also ends the whole method.
					if (!uint.TryParse(xacAppPro[cstrAttributeType].Value, out uiAppType))
					{
						return;
					}

					// On a match, paths built from the destination's parent and type are used in
					// both documents. If the source folder sits under a different parent,
					// ReplaceNode finds nothing and only logs.
					if (uiAppType == uiType)
					{
						//アクションを作る
						ReplaceNode(sbDstAutoMail.ToString(), xdocSource, xdocDestination);
						ReplaceLockAttribute(sbDstAutoMail.ToString(), xdocSource, xdocDestination);
						ReplaceNode(sbDstAltAutoMail.ToString(), xdocSource, xdocDestination);
						ReplaceLockAttribute(sbDstAltAutoMail.ToString(), xdocSource, xdocDestination);
						ReplaceNode(sbDstAutoFtp.ToString(), xdocSource, xdocDestination);
						ReplaceLockAttribute(sbDstAutoFtp.ToString(), xdocSource, xdocDestination);
						ReplaceNode(sbDstAltAutoFtp.ToString(), xdocSource, xdocDestination);
						ReplaceLockAttribute(sbDstAltAutoFtp.ToString(), xdocSource, xdocDestination);
						// Stops at the first source folder with this type.
						bFound = true;
						break;
					}
				}
				// No source folder with this type: the action content comes from the default
				// template (parent 2, type 3) and is written to this folder's own paths.
				if (!bFound)
				{
					//デフォルトをコピーする
					ReplaceNode(sbAutoMail.ToString(), sbDstAutoMail.ToString(),
						xdocDefault, xdocDestination);
					// In this branch the lock attributes are read from the source document at the
					// template path, not from the default document.
					ReplaceLockAttribute(sbAutoMail.ToString(), sbDstAutoMail.ToString(),
						xdocSource, xdocDestination);
					ReplaceNode(sbAltAutoMail.ToString(), sbDstAltAutoMail.ToString(),
						xdocDefault, xdocDestination);
					ReplaceLockAttribute(sbAltAutoMail.ToString(), sbDstAltAutoMail.ToString(),
						xdocSource, xdocDestination);
					ReplaceNode(sbAutoFtp.ToString(), sbDstAutoFtp.ToString(),
						xdocDefault, xdocDestination);
					ReplaceLockAttribute(sbAutoFtp.ToString(), sbDstAutoFtp.ToString(),
						xdocSource, xdocDestination);
					ReplaceNode(sbAltAutoFtp.ToString(), sbDstAltAutoFtp.ToString(),
						xdocDefault, xdocDestination);
					ReplaceLockAttribute(sbAltAutoFtp.ToString(), sbDstAltAutoFtp.ToString(),
						xdocSource, xdocDestination);
				}
			}
		}

		/// <summary>
		/// NodeXPathから、申請データ⇒現在使用データにロック状態をコピーする<br/>
		/// </summary>
		/// <param name="targetXPath">XPath</param>
		/// <param name="xdocSource">申請データ</param>
		/// <param name="xdocDestination">現在使用データ</param>
		private static void ReplaceLockAttribute(string targetXPath, 
										XmlDocument xdocSource, XmlDocument xdocDestination)
		{
			// Uses the same path in both documents.
			ReplaceLockAttribute(targetXPath, targetXPath, xdocSource, xdocDestination);
		}

		/// <summary>
		/// NodeXPathから、申請データ⇒現在使用データにロック状態をコピーする<br/>
		/// </summary>
		/// <param name="srcXPath">コピー元XPath</param>
		/// <param name="destXPath">コピー先XPath</param>
		/// <param name="xdocSource">申請データ</param>
		/// <param name="xdocDestination">現在使用データ</param>
		private static void ReplaceLockAttribute(string srcXPath, string destXPath, 
										XmlDocument xdocSource, XmlDocument xdocDestination)
		{
			// An empty or null path is ignored without logging.
			if (string.IsNullOrEmpty(srcXPath)
				|| string.IsNullOrEmpty(destXPath))
			{
				return;
			}
			// A null document is also ignored without logging.
			if (xdocSource == null
				|| xdocDestination == null)
			{
				return;
			}
			
			XmlNode xnSrc = xdocSource.SelectSingleNode(srcXPath);
			XmlNode xnDst = xdocDestination.SelectSingleNode(destXPath);
			// Nothing is changed unless both nodes exist.
			if ((xnSrc != null) && (xnDst != null))
			{
				// Only attributes present on both sides are updated; a missing attribute is never
				// created.
				XmlAttribute xAtrGroupSrc = xnSrc.Attributes[cstrAttributeGroup];
				XmlAttribute xAtrGroupDst = xnDst.Attributes[cstrAttributeGroup];
				if ((xAtrGroupSrc != null) && (xAtrGroupDst != null))
				{
					xAtrGroupDst.Value = xAtrGroupSrc.Value;
				}

				// The fixed attribute is handled independently of group, so one may be copied
				// while the other is skipped.
				XmlAttribute xAtrFixedSrc = xnSrc.Attributes[cstrAttributeFixed];
				XmlAttribute xAtrFixedDst = xnDst.Attributes[cstrAttributeFixed];
				if ((xAtrFixedSrc != null) && (xAtrFixedDst != null))
				{
					xAtrFixedDst.Value = xAtrFixedSrc.Value;
				}
			}
		}

		/// <summary>
		/// 申請データ⇒現在使用データに経営責任者情報の管理情報をコピーする<br/>
		/// </summary>
		/// <param name="xdocDest">コピー先のOptionManager</param>
		/// <param name="xdocSrc">コピー元のOptionManager</param>
		private static void ReplaceIdInformationManagement(XmlDocument xdocDest, XmlDocument xdocSrc)
		{
			// Note the argument order: this method takes destination first, while ReplaceNode
			// takes source first.
			ReplaceNode(cstrIdInformationManagementXPath, xdocSrc, xdocDest);
		}

		/// <summary>
		/// RootFolderをパーソナルフォルダに変更する。<br/>
		/// </summary>
		/// <param name="optDest">現在使用データ</param>
		private static void ReplaceDictationRootFolder(OptionManager optDest)
		{
			// Stays false unless a version of at least 5.0.12 is parsed, so the replacement in
			// finally runs by default.
			bool bIsReplaceVersionMin = false;

			try
			{
				//コピー先のオプションファイルへのインスタンスの取得
				CfgApplicationStatus cas;

				// Reads the application status of the profile now held by optDest, which Replace
				// has already swapped to the merged document.
				optDest.GetCfgApplicationStatus(out cas);

				//00.00.00.00形式のバージョンが格納されているかを確認する。
				if (!string.IsNullOrEmpty(cas.strModuleVersion))
				{
					//申請オプションのバージョンを取得する。
					string[] strVers = cas.strModuleVersion.Split('.');
					int iMajor = int.Parse(strVers[0]);
					int iMinor = int.Parse(strVers[1]);
					int iBiled = int.Parse(strVers[2]);
                    // Example: "5.1.0" (minor above 0) and "5.0.12" pass; "5.0.11" and "4.9.99"
                    // fail and lead to the replacement.
                    if ((iMajor > 5) || ((iMajor == 5) && (iMinor > 0)) ||
                        ((iMajor == 5) && (iMinor == 0) && (iBiled >= 12)))
                    {
                        bIsReplaceVersionMin = true;
                    }
				}
			}
			catch (NullReferenceException)
			{
			}
			catch (Exception)
			{
			}
			finally
			{
				// Runs for versions below 5.0.12 and whenever the version could not be read.
				if (!bIsReplaceVersionMin)
				{
					//5.0.12以上のバージョンでない場合に置換する
					optDest.ReplaceRootFolder2PersonalFolder_All();
				}
			}
		}
		#endregion

		#region ************************* アクセサ *************************
		#endregion

		#region ************************* static publicメソッド *************************
		/// <summary>
		/// 申請データ⇒現在使用データへのデータコピー (それ以外)<br/>
		/// </summary>
		/// <param name="emUserCategory">ユーザー種別</param>
		/// <param name="userType">ユーザータイプ</param>
		/// <param name="xdocDefault">デフォルトデータ</param>
		/// <param name="xdocDest">現在使用データ</param>
		/// <param name="xdocSrc">申請データ</param>
		/// <param name="profileCopy">プロファイル情報をコピーするか</param>
		public static Return CopyOtherSuccession(UserManagementCategory emUserCategory, UserType userType,
													XmlDocument xdocDefault, XmlDocument xdocDest, XmlDocument xdocSrc,
													bool profileCopy)
		{
			//ユーザーXPathの生成
			StringBuilder sbXPathUser = new StringBuilder();
			// Author selects AuthorInformation; any other user type, Transcriptionist included,
			// selects TranscriptionInformation.
			sbXPathUser.AppendFormat(cstrUserTopXPath, 
				userType == UserType.Author ? cstrAuthorInfo : cstrTranscInfo);
			StringBuilder sbXPathType = new StringBuilder();
			// Other user types skip this block and also match neither of the later blocks, so for
			// them the method only logs and returns success.
			if ((userType == UserType.Author) || (userType == UserType.Transcriptionist))
			{
				//プロファイル情報(作成者：文書 or 事務員：音声の振り分け)
				//プロファイル情報
				if (profileCopy)
				{
					//プロファイル情報をコピーする場合
					//プロファイル情報
					//アップロードした配布ファイルが、登録していないユーザーIDだった場合
					//もしくは登録解除などでUserCIdが存在しなくなった場合でも事務員のプロファイルが
					//コピーするのでNoneタイプにならない作成者、事務員種別ごとのユーザディレクトリにする
					if (emUserCategory == UserManagementCategory.User)
					{
						// User category: only ".../Property/Author/UserIdentifier" (or
						// Transcriptionist) is copied; other categories copy the whole Property
						// child.
						sbXPathType.AppendFormat(cstrIdUserXPath,
							userType == UserType.Author ? cstrAuthor : cstrTransc);
					}
					else
					{
						sbXPathType.AppendFormat(cstrIdTopXPath,
							userType == UserType.Author ? cstrAuthor : cstrTransc);
					}
					// Each copy here goes from xdocSrc into xdocDest; in Replace, xdocSrc is the
					// pre-merge profile.
					ReplaceNode(sbXPathType.ToString(), xdocSrc, xdocDest);
				}

				//メールFTP通知情報/受信情報/(受信文書 or 受信音声)/Email
				//メールFTP通知情報/受信情報/(受信文書 or 受信音声)/FTP
				//メールFTP通知情報/Email
				//メールFTP通知情報/FTP
				StringBuilder sbReceiveFormat = new StringBuilder();
				// Example for an author:
				// "/Profile/AuthorInformation/Workflow/Receive/ReceivedDocument", then "/Email"
				// and "/FTP" are appended.
				sbReceiveFormat.Append(sbXPathUser.ToString());
				sbReceiveFormat.Append(@"/Workflow/Receive");
				string strReceiveFileName = string.Empty;
				if (userType == UserType.Author)
				{
					strReceiveFileName = @"/ReceivedDocument";
				}
				else if (userType == UserType.Transcriptionist)
				{
					strReceiveFileName = @"/ReceivedDictation";
				}
				sbReceiveFormat.Append(strReceiveFileName);
				// The same builder is cleared and refilled before each path.
				sbXPathType.Remove(0, sbXPathType.Length);
				sbXPathType.Append(sbReceiveFormat.ToString());
				sbXPathType.Append(@"/Email");
				ReplaceNode(sbXPathType.ToString(), xdocSrc, xdocDest);
				sbXPathType.Remove(0, sbXPathType.Length);
				sbXPathType.Append(sbReceiveFormat.ToString());
				sbXPathType.Append(@"/FTP");
				ReplaceNode(sbXPathType.ToString(), xdocSrc, xdocDest);

				sbXPathType.Remove(0, sbXPathType.Length);
				sbXPathType.Append(sbXPathUser.ToString());
				sbXPathType.Append(@"/UserSetting");
				// User settings, the mail and FTP profile lists, and the application status are
				// copied as whole contents.
				ReplaceNode(sbXPathType.ToString(), xdocSrc, xdocDest);
				sbXPathType.Remove(0, sbXPathType.Length);
				sbXPathType.Append(sbXPathUser.ToString());
				sbXPathType.Append(@"/MailFtp/Email/Email");
				ReplaceNode(sbXPathType.ToString(), xdocSrc, xdocDest);
				sbXPathType.Remove(0, sbXPathType.Length);
				sbXPathType.Append(sbXPathUser.ToString());
				sbXPathType.Append(@"/MailFtp/FTP/FTP");
				ReplaceNode(sbXPathType.ToString(), xdocSrc, xdocDest);

				sbXPathType.Remove(0, sbXPathType.Length);
				sbXPathType.Append(sbXPathUser.ToString());
				sbXPathType.Append(@"/ApplicationStatus");
				ReplaceNode(sbXPathType.ToString(), xdocSrc, xdocDest);

				//ルートフォルダはそれぞれ別々の為、ループで回す。
				string[] aryUserInfo = { cstrAuthorInfo, cstrTranscInfo };
				// Both users' root folders are copied whatever userType is, because each section
				// has its own root folder.
				foreach (string strInfoXPath in aryUserInfo)
				{
					//XPathの作成
					//フォーマットだと下記になる
					//"/Profile/{0}/FolderDesign/RootFolder"
					string strTopXPath = string.Format(cstrUserTopXPath, strInfoXPath);
					// E.g. "/Profile/TranscriptionInformation/FolderDesign/RootFolder".
					string strRootFolderXPath = strTopXPath + @"/FolderDesign/RootFolder";
					ReplaceNode(strRootFolderXPath, xdocSrc, xdocDest);
				}
			}

			// Only authors get folder action handling; the defaults are needed here for folders
			// absent from the source.
			if (userType == UserType.Author)
			{
				//作成者はフォルダのアクションも置換必要
				//フォルダ設定/フォルダアクション
				sbXPathType.Remove(0, sbXPathType.Length);
				sbXPathType.Append(sbXPathUser.ToString());
				sbXPathType.Append(@"/FolderDesign/FolderList/Folder");
				// Passes every Folder element of the user's folder list; ReplaceAutoSend builds
				// per-folder action paths from it.
				ReplaceAutoSend(sbXPathType.ToString(), xdocDefault, xdocSrc, xdocDest);

				//移動先指定
				//デバイス/デバイス/DS-5000/5000iD をコピーする
				string strFormat = @"/Device/DeviceList/Device[@name='DS-5000/5000iD']" +
					@"/ElementList/Element[@type='113'][@id='13']";
				sbXPathType.Remove(0, sbXPathType.Length);
				sbXPathType.Append(sbXPathUser.ToString());
				sbXPathType.Append(strFormat);
				ReplaceNode(sbXPathType.ToString(), xdocSrc, xdocDest);
			}

			if (userType == UserType.Transcriptionist)
			{
				//作成者選択設定
				sbXPathType.Remove(0, sbXPathType.Length);
				sbXPathType.Append(sbXPathUser.ToString());
				// Transcriptionists keep the author selection rule from the source.
				sbXPathType.Append(@"/Workflow/Routing/AuthorRule");
				ReplaceNode(sbXPathType.ToString(), xdocSrc, xdocDest);
			}

			iDssLog_.Info(cstrClassNameOptionMerge, cstrMethodNameCopyOtherSuccession,
				cstrInfoMethodEnd);
			// Success is returned even when individual copies were skipped; those misses are only
			// logged.
			return Return.retSuccess;
		}
		#endregion

		#region ************************* publicメソッド *************************
		/// <summary>
		/// 申請して気気ノードを現在使用しているデータにコピーする。
		/// 現在は、AuthorInformation/TranscInformationのノードのみを想定
		/// </summary>
		/// <param name="clsDstOptMgr">マージするクラス（現在使用データ）</param>
		/// <param name="clsSrcOptMgr">マージされるクラス。(申請オプション。nullの場合はデフォルトのオプション)</param>
		/// <returns>true (成功)</returns>
		/// <returns>false (失敗)</returns>
		public bool Replace(OptionManager clsDstOptMgr, OptionManager clsSrcOptMgr)
		{
			//nullチェック
			if (clsDstOptMgr == null)
			{
				//null
				return false;
			}

			//オプションファイルが開かれてるかチェック
			if (clsDstOptMgr.OdProfileData == null)
			{
				//オプションファイルががかれていないか、読み込み失敗
				return false;
			}

			//オプションファイルが開かれてるかチェック (AddNew以外の場合はnullチェック)
			//AddNewでない場合は、null以外であることをチェックする。
			//AddNewの場合は、デフォルトのOptionManagerを使用するのでなにもしない。
			if ((clsSrcOptMgr == null) &&
				(clsDstOptMgr.OdDefaultData == null))
			{
				//オプションファイルががかれていないか、読み込み失敗
				return false;
			}

			//オプションファイルが開かれてるかチェック (AddNew以外の場合はnullチェック)
			//AddNewでない場合は、null以外であることをチェックする。
			//AddNewの場合は、デフォルトのOptionManagerを使用するのでなにもしない。
			if ((clsSrcOptMgr != null) &&
				(clsSrcOptMgr.OdProfileData == null))
			{
				//オプションファイルががかれていないか、読み込み失敗
				return false;
			}

			//ユーザーノードがnullかはチェックしなくても良い→Nullだったらそれの可能性があるので削除対象

			//ユーザーXPathの生成
			StringBuilder sbXPathUser = new StringBuilder();
			// uiModelType 1 selects AuthorInformation; any other value selects
			// TranscriptionInformation.
			sbXPathUser.AppendFormat(cstrUserTopXPath, 
				clsDstOptMgr.uiModelType == 1 ? cstrAuthorInfo : cstrTranscInfo);

			//ユーザーノードの抽出
			XmlNode xnDstUser = clsDstOptMgr.OdProfileData.getXmlNode(sbXPathUser.ToString());
			XmlNode xnSrcUser = null;
			if (clsSrcOptMgr != null)
			{
				// With an applied profile the user section comes from it; otherwise it comes from
				// the default data.
				xnSrcUser = clsSrcOptMgr.OdProfileData.getXmlNode(sbXPathUser.ToString());
			}
			else
			{
				xnSrcUser = clsDstOptMgr.OdDefaultData.getXmlNode(sbXPathUser.ToString());
			}
			// Any missing section returns false and leaves the current data unchanged.
			if ((xnDstUser == null) || (xnSrcUser == null))
			{
				return false;
			}

			//ドキュメントのコピー
			XmlNode xnDestSuccession = clsDstOptMgr.OdProfileData.XML.Clone();
			XmlDocument clDocDest = xnDestSuccession as XmlDocument;

			//マージ
			//00OPTION00.xmlを興信所ノードで丸ごと置換する
			//00OPTION00.xmlは、AutoCreatedがSuccessionの時にしか使わない
			XmlNode xnDstNode = xnDestSuccession.SelectSingleNode(sbXPathUser.ToString());
			// The user section is located again in the clone, and ReplaceChild swaps it there.
			XmlNode xnParent = xnDstNode.ParentNode;
			// ImportNode with deep set to true copies the whole source subtree into the clone's
			// document, which ReplaceChild requires.
			xnParent.ReplaceChild(((XmlDocument)xnDestSuccession).ImportNode(
				xnSrcUser, true), xnDstNode);

			//その他の情報のコピー (AddNew等も行っているので、01OPTION01.xmlをベースに行う)
			CopyOtherSuccession(UserManagementCategory.User, (UserType)(int)clsDstOptMgr.uiModelType,
				clsDstOptMgr.OdDefaultData.XML, clDocDest,
				clsDstOptMgr.OdProfileData.XML,
				true);

			//データのコピー
			clsDstOptMgr.OdProfileData.XML = (XmlDocument)xnDestSuccession;

			//マージ後の経営責任者情報管理のコピー
			ReplaceIdInformationManagement(clsDstOptMgr.OdProfileData.XML,
				clsSrcOptMgr != null ? clsSrcOptMgr.OdProfileData.XML : clsDstOptMgr.OdDefaultData.XML);
			
			//マージ後にオプションファイルのルートフォルダをパーソナルフォルダに変更する
			ReplaceDictationRootFolder(clsDstOptMgr);

			// Same source choice as for the user section.
			XmlDocument xmlDocTemp;
			if (clsSrcOptMgr != null)
			{
				xmlDocTemp = clsSrcOptMgr.OdProfileData.XML;
			}
			else
			{
				xmlDocTemp = clsDstOptMgr.OdDefaultData.XML;
			}

			//ロック情報をコピーして、期待値情報をマージ先に復元
			OptionLock.CopyLockStatus(clsDstOptMgr.OdProfileData.XML, xmlDocTemp,
										(UserType)(int)clsDstOptMgr.uiModelType, true);

			//成功
			return true;
		}

		/// <summary>
		/// Addnew処理を実施した時、配布情報をコピーする。
		/// </summary>
		/// <param name="clsDstOptMgr">情報の置き換えを行うクラス</param>
		/// <returns>true (成功)</returns>
		/// <returns>false (失敗)</returns>
		public bool Init(OptionManager clsDstOptMgr)
		{
			//nullチェック
			if (clsDstOptMgr == null)
			{
				//null
				return false;
			}

			//オプションファイルが開かれてるかチェック
			if (clsDstOptMgr.OdProfileData == null)
			{
				//オプションファイルががかれていないか、読み込み失敗
				return false;
			}

			//ユーザーXPathの生成
			StringBuilder sbXPathUser = new StringBuilder();
			// Same section choice as Replace: model type 1 gives AuthorInformation.
			sbXPathUser.AppendFormat(cstrUserTopXPath, 
				clsDstOptMgr.uiModelType == 1 ? cstrAuthorInfo : cstrTranscInfo);

			//ユーザーノードの抽出
			XmlNode xnDstUser = clsDstOptMgr.OdProfileData.getXmlNode(sbXPathUser.ToString());
			// Returns true only when the user section exists; nothing is modified.
			if ((xnDstUser == null))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Appends custom folders (type 1000 or higher) from the source that the destination lacks,
		/// matching by type only. E.g. source custom types {1000, 1001} and destination {1000}
		/// append a copy of the 1001 folder.
		/// </summary>
		private bool mergeFolder(XmlNode xnDst, XmlNode xnSrc)
		{
			if (xnDst == null)
			{
				return false;
			}

			if (xnSrc == null)
			{
				return false;
			}

			// Folderを取ってきてマージする
			StringBuilder sbXPath = new StringBuilder();
			// xnDst.Name fills the section name, e.g. "AuthorInformation"; because the path is
			// absolute, the search covers the whole owning document of each node.
			sbXPath.AppendFormat(cstrCustomFolderXPath, xnDst.Name);

			XmlNodeList xnlFolderDst = xnDst.SelectNodes(sbXPath.ToString());
			XmlNodeList xnlFolderSrc = xnSrc.SelectNodes(sbXPath.ToString());
			if ((xnlFolderDst == null) || (xnlFolderSrc == null))
			{
				return false;
			}
			foreach (XmlNode xnFolderSrc in xnlFolderSrc)
			{
				XmlAttributeCollection xacSrcFolder = xnFolderSrc.Attributes;
				uint uiType = 0;
				uint uiParent = 0;
				// A non-numeric type or parent returns false, possibly after earlier folders were
				// already appended.
				if (!uint.TryParse(xacSrcFolder[cstrAttributeType].Value, out uiType))
				{
					return false;
				}
				if (!uint.TryParse(xacSrcFolder[cstrAttributeParent].Value, out uiParent))
				{
					return false;
				}

				bool bFound = false;
				// Checks every destination custom folder for the same type; parents are not
				// compared.
				foreach (XmlNode xnFolderDst in xnlFolderDst)
				{
					XmlAttributeCollection xacFolderDst = xnFolderDst.Attributes;
					uint uiDstType = 0;
					if (!uint.TryParse(xacFolderDst[cstrAttributeType].Value, out uiDstType))
					{
						return false;
					}

					if (uiType == uiDstType)
					{
						bFound = true;
						break;
					}
				}
				if (!bFound)
				{
					//フォルダ追加が必要
					// タグ作成
					StringBuilder sbTagXPath = new StringBuilder();
					sbTagXPath.AppendFormat(cstrTagFolderListXPath, xnDst.Name);
					// The folder list is looked up only when a folder must be added; a missing
					// list returns false.
					XmlNode xTagFolderList = xnDst.SelectSingleNode(sbTagXPath.ToString());
					if (xTagFolderList == null)
					{
						return false;
					}
					XmlDocument ownerFolderDst = xTagFolderList.OwnerDocument;
					// The source folder is deep-imported into the destination's document and added
					// as the last child.
					xTagFolderList.AppendChild(ownerFolderDst.ImportNode(xnFolderSrc, true));
				}
			}
			return true;
		}

		/// <summary>
		/// Appends source email profiles whose id attribute matches no destination profile. E.g.
		/// source ids {"a", "b"} and destination {"a"} append "b".
		/// </summary>
		private bool mergeEmail(XmlNode xnDst, XmlNode xnSrc)
		{
			if (xnDst == null)
			{
				return false;
			}

			if (xnSrc == null)
			{
				return false;
			}

			// Emailプロファイルを取ってきてマージする
			StringBuilder sbXPath = new StringBuilder();
			sbXPath.AppendFormat(cstrEmailProfileXPath, xnDst.Name);

			XmlNodeList xnlEmailDst = xnDst.SelectNodes(sbXPath.ToString());
			XmlNodeList xnlEmailSrc = xnSrc.SelectNodes(sbXPath.ToString());
			if ((xnlEmailDst == null) || (xnlEmailSrc == null))
			{
				return false;
			}
			foreach (XmlNode xnEmailSrc in xnlEmailSrc)
			{
				// A source profile without an id returns false, possibly after others were
				// appended.
				XmlAttribute xacSrcEmail = xnEmailSrc.Attributes["id"];
				if (xacSrcEmail == null)
				{
					return false;
				}
				string strSrcId = xacSrcEmail.Value;

				bool bFound = false;
				foreach (XmlNode xnEmailDst in xnlEmailDst)
				{
					// Every destination profile must have an id as well; one missing id also
					// returns false.
					XmlAttribute xacDstEmail = xnEmailDst.Attributes["id"];
					if (xacDstEmail == null)
					{
						return false;
					}
					string strDstId = xacDstEmail.Value;

					// Ids are compared with string.CompareTo, and equal values count as a match.
					if (strSrcId.CompareTo(strDstId) == 0)
					{
						bFound = true;
						break;
					}
				}
				if (!bFound)
				{
					//プロファイル
					//カスタムプロファイル追加が必要
					// タグ作成
					StringBuilder sbTagXPath = new StringBuilder();
					sbTagXPath.AppendFormat(cstrTagEmailProfileListXPath, xnDst.Name);
					XmlNode xTagEmailProfileList = xnDst.SelectSingleNode(sbTagXPath.ToString());
					if (xTagEmailProfileList == null)
					{
						return false;
					}
					XmlDocument ownerEmailDst = xTagEmailProfileList.OwnerDocument;
					// The missing profile is deep-imported into the destination document at the
					// end of its ProfileList.
					xTagEmailProfileList.AppendChild(ownerEmailDst.ImportNode(xnEmailSrc, true));
				}
			}
			return true;

		}

		/// <summary>
		/// Same id-based append as mergeEmail, applied to the FTP profile list.
		/// </summary>
		private bool mergeFtp(XmlNode xnDst, XmlNode xnSrc)
		{
			if (xnDst == null)
			{
				return false;
			}

			if (xnSrc == null)
			{
				return false;
			}

			// FTPプロファイルを取ってきてマージする
			StringBuilder sbXPath = new StringBuilder();
			sbXPath.AppendFormat(cstrFTPProfileXPath, xnDst.Name);

			XmlNodeList xnlFtpDst = xnDst.SelectNodes(sbXPath.ToString());
			XmlNodeList xnlFtpSrc = xnSrc.SelectNodes(sbXPath.ToString());
			if ((xnlFtpDst == null) || (xnlFtpSrc == null))
			{
				return false;
			}
			foreach (XmlNode xnFtpSrc in xnlFtpSrc)
			{
				XmlAttribute xacSrcFtp = xnFtpSrc.Attributes["id"];
				if (xacSrcFtp == null)
				{
					return false;
				}
				string strSrcId = xacSrcFtp.Value;

				bool bFound = false;
				foreach (XmlNode xnFtpDst in xnlFtpDst)
				{
					// A destination profile without an id ends the merge with false.
					XmlAttribute xacDstFtp = xnFtpDst.Attributes["id"];
					if (xacDstFtp == null)
					{
						return false;
					}
					string strDstId = xacDstFtp.Value;

					if (strSrcId.CompareTo(strDstId) == 0)
					{
						bFound = true;
						break;
					}
				}
				if (!bFound)
				{
					//プロファイル
					//カスタムプロファイル追加が必要
					// タグ作成
					StringBuilder sbTagXPath = new StringBuilder();
					sbTagXPath.AppendFormat(cstrTagFtpProfileListXPath, xnDst.Name);
					XmlNode xTagFtpProfileList = xnDst.SelectSingleNode(sbTagXPath.ToString());
					if (xTagFtpProfileList == null)
					{
						return false;
					}
					XmlDocument ownerFtpDst = xTagFtpProfileList.OwnerDocument;
					// Appends a deep copy of the missing FTP profile to the destination's
					// ProfileList.
					xTagFtpProfileList.AppendChild(ownerFtpDst.ImportNode(xnFtpSrc, true));
				}
			}
			return true;
		}

		/// <summary>
		/// Copies fixed attribute values from source to destination for every fixed-bearing element
		/// whose path contains the destination node's name.
		/// </summary>
		private bool mergeUserAttribute(XmlNode xnDst, XmlNode xnSrc)
		{
			if (xnDst == null)
			{
				return false;
			}

			if (xnSrc == null)
			{
				return false;
			}

			//置き換えが必要なXpathをリストアップする
			XmlNodeList xnl = xnSrc.SelectNodes(cstrSearchFixedAtrbXPath);
			if (xnl == null)
			{
				return false;
			}

			ArrayList arr = new ArrayList();
			if (listupXPath(xnl, ref arr) == false)
			{
				return false;
			}

			//fixedの属性がないXpathをフィルタリング
			ArrayList arrFixed = new ArrayList();
			// filterXPath keeps paths containing xnDst.Name and strips the last step's predicates.
			// E.g. "/Profile/AuthorInformation/UserSetting[@fixed='1']" becomes
			// "/Profile/AuthorInformation/UserSetting". Predicates on ancestor steps are kept.
			if (filterXPath(arr, arrFixed, xnDst.Name, true) == false)
			{
				return false;
			}

			//リストアップしたfixedに置き換える
			foreach (string xp in arrFixed)
			{
				// With the last step's predicates removed, SelectSingleNode returns the first
				// sibling of that name in each document.
				XmlNode xnRpSrc = xnSrc.SelectSingleNode(xp);
				XmlNode xnRpDst = xnDst.SelectSingleNode(xp);
				// A path missing on either side stops the merge with false; values already copied
				// stay copied.
				if ((xnRpSrc == null)
					|| (xnRpDst == null))
				{
					return false;
				}
				string strSrcFixed = xnRpSrc.Attributes[cstrAttributeFixed].Value;
				xnRpDst.Attributes[cstrAttributeFixed].Value = strSrcFixed;
			}

			return true;
		}

		/// <summary>
		/// For fixed-bearing elements, replaces the whole destination element with a deep copy of
		/// the source one, but only when the source's fixed value is non-empty.
		/// </summary>
		private bool mergeUserNode(XmlNode xnDst, XmlNode xnSrc)
		{
			if (xnDst == null)
			{
				return false;
			}

			if (xnSrc == null)
			{
				return false;
			}

			//置き換えが必要なXpathをリストアップする
			XmlNodeList xnl = xnSrc.SelectNodes(cstrSearchFixedAtrbXPath);
			if (xnl == null)
			{
				return false;
			}

			ArrayList arr = new ArrayList();
			if (listupXPath(xnl, ref arr) == false)
			{
				return false;
			}

			//fixedの属性がないXpathをフィルタリング
			ArrayList arrFixed = new ArrayList();
			// Same path list and filtering as mergeUserAttribute.
			if (filterXPath(arr, arrFixed, xnDst.Name, true) == false)
			{
				return false;
			}

			//リストアップしたfixedに置き換える
			foreach (string xp in arrFixed)
			{
				XmlNode xnRpSrc = xnSrc.SelectSingleNode(xp);
				XmlNode xnRpDst = xnDst.SelectSingleNode(xp);
				if ((xnRpSrc == null)
					|| (xnRpDst == null))
				{
					return false;
				}
				string strSrcFixed = xnRpSrc.Attributes[cstrAttributeFixed].Value;
				// An empty fixed value leaves the destination element untouched.
				if (strSrcFixed.CompareTo(string.Empty) != 0)
				{
					//固定属性が付いているときはノードを置き換える
					XmlDocument xDocument = xnRpDst.OwnerDocument;
					XmlNode xFolderList2 = xnRpDst.ParentNode;
					// The source element is deep-imported and takes the destination's place under
					// the same parent.
					xFolderList2.ReplaceChild(xDocument.ImportNode(xnRpSrc, true), xnRpDst);
				}
			}

			return true;
		}

		/// <summary>
		/// Group counterpart of mergeUserAttribute: copies group attribute values for matching
		/// paths without touching content.
		/// </summary>
		private bool mergeGroupAttribute(XmlNode xnDst, XmlNode xnSrc)
		{
			if (xnDst == null)
			{
				return false;
			}

			if (xnSrc == null)
			{
				return false;
			}

			//置き換えが必要なXpathをリストアップする
			XmlNodeList xnl = xnSrc.SelectNodes(cstrSearchGroupAtrbXPath);
			if (xnl == null)
			{
				return false;
			}

			ArrayList arr = new ArrayList();
			if (listupXPath(xnl, ref arr) == false)
			{
				return false;
			}

			//groupの属性がないXpathをフィルタリング（フォルダリストは除外）
			ArrayList arrGroup = new ArrayList();
			// Folder list paths are not removed by this filter; it keeps any path containing the
			// destination name.
			if (filterXPath(arr, arrGroup, xnDst.Name, true) == false)
			{
				return false;
			}

			//リストアップしたgroupに置き換える
			foreach (string xp in arrGroup)
			{
				XmlNode xnRpSrc = xnSrc.SelectSingleNode(xp);
				XmlNode xnRpDst = xnDst.SelectSingleNode(xp);
				if ((xnRpSrc == null)
					|| (xnRpDst == null))
				{
					return false;
				}
				string strSrcGroup = xnRpSrc.Attributes[cstrAttributeGroup].Value;
				xnRpDst.Attributes[cstrAttributeGroup].Value = strSrcGroup;
			}

			return true;
		}

		/// <summary>
		/// Replaces whole destination elements with source copies for every group-bearing path,
		/// whatever the group value, except the paths IsMergeGroupNode excludes.
		/// </summary>
		private bool mergeGroupNode(XmlNode xnDst, XmlNode xnSrc)
		{
			if (xnDst == null)
			{
				return false;
			}

			if (xnSrc == null)
			{
				return false;
			}

			//置き換えが必要なXpathをリストアップする
			XmlNodeList xnl = xnSrc.SelectNodes(cstrSearchGroupAtrbXPath);
			if (xnl == null)
			{
				return false;
			}

			ArrayList arr = new ArrayList();
			if (listupXPath(xnl, ref arr) == false)
			{
				return false;
			}

			//groupの属性がないXpathをフィルタリング（フォルダリストは除外）
			ArrayList arrGroup = new ArrayList();
			if (filterXPath(arr, arrGroup, xnDst.Name, true) == false)
			{
				return false;
			}

			//リストアップしたgroupに置き換える
			foreach (string xp in arrGroup)
			{
				// Excluded paths are skipped so that their subtrees are left to the dedicated
				// handlers named in IsMergeGroupNode.
				if (IsMergeGroupNode(xp) == false)
				{
					continue;
				}

				XmlNode xnRpSrc = xnSrc.SelectSingleNode(xp);
				XmlNode xnRpDst = xnDst.SelectSingleNode(xp);
				if ((xnRpSrc == null)
					|| (xnRpDst == null))
				{
					return false;
				}
				
				string strDstFixed = xnRpDst.Attributes[cstrAttributeFixed].Value;
				string strSrcGroup = xnRpSrc.Attributes[cstrAttributeGroup].Value;
				//ノードを置き換える
				XmlDocument xDocument = xnRpDst.OwnerDocument;
				XmlNode xFolderList2 = xnRpDst.ParentNode;
				// Deep-imports the source element and replaces the destination element in its
				// parent.
				xFolderList2.ReplaceChild(xDocument.ImportNode(xnRpSrc, true), xnRpDst);
			}

			return true;
		}

		/// <summary>
		/// Returns false for null or empty paths, for any path containing "/FolderList/Folder", and
		/// for paths ending in one of the listed suffixes; every other path is merged. E.g.
		/// ".../UserSetting" is excluded, while ".../Workflow/Routing/AuthorRule" is merged because
		/// only ".../AuthorRule/RuleList" is listed.
		/// </summary>
		private bool IsMergeGroupNode(string nodeXPath)
		{
			if (string.IsNullOrEmpty(nodeXPath))
			{
				return false;
			}

			//merge対象
			//* クラウド連携フォルダ(ユーザフォルダのみ)  フォルダリスト/フォルダ     account_{type}.xml
			//* メールFTP通知情報/Eメールリスト    メール/メール/プロファイリスト/プロファイル  account_{type}.xml
			//* メールFTP通知情報/FTPリスト    FTP/FTP/プロファイリスト/プロファイル  account_{type}.xml
			//* 作成者/管理情報/管理情報/経営責任者のIDとパスワード  認証/本人IDリストナンバー account_{type}.xml
			//* {ユーザフォルダ}/(作成者 or 事務員)/作成者/経営責任者のIDとパスワード   作成者リスト/作成者/認証/本人IDリスト/本人ID account_{type}.xml

			//合致したパターンはマージ対象としない
			// フォルダリストはmergeFolder()が担当する
			if (nodeXPath.IndexOf(@"/FolderList/Folder") != -1)
			{
				// IndexOf matches anywhere, so descendants of folder entries are excluded too.
				return false;
			}
			// フォルダリストの「文書送信設定」~「写真送信設定」はmergeUserNode()が担当する
			if (nodeXPath.EndsWith(@"/Actions/AutoSendViaEmail"))
			{
				return false;
			}
			if (nodeXPath.EndsWith(@"/Actions/AlternativeAutoMail"))
			{
				return false;
			}
			if (nodeXPath.EndsWith(@"/Actions/AutoSendViaFTP"))
			{
				return false;
			}
			if (nodeXPath.EndsWith(@"/Actions/AlternativeAutoFTP"))
			{
				return false;
			}
			// 受信文書/Email,受信文書/FTAはmergeUserNode()が担当する
			if (nodeXPath.EndsWith(@"/Workflow/Receive/ReceivedDocument/Email"))
			{
				return false;
			}
			if (nodeXPath.EndsWith(@"/Workflow/Receive/ReceivedDocument/FTP"))
			{
				return false;
			}
			// 受信音声/Email,受信音声/FTAはmergeUserNode()が担当する
			if (nodeXPath.EndsWith(@"/Workflow/Receive/ReceivedDictation/Email"))
			{
				return false;
			}
			if (nodeXPath.EndsWith(@"/Workflow/Receive/ReceivedDictation/FTP"))
			{
				return false;
			}
			// 作成者選択設定/ルールリストはmergeUserNode()が担当する
			if (nodeXPath.EndsWith(@"/Workflow/Routing/AuthorRule/RuleList"))
			{
				return false;
			}
			// ユーザー設定はmergeUserNode()が担当する
			if (nodeXPath.EndsWith(@"/UserSetting"))
			{
				return false;
			}
			// Eメールリスト/メール/プロファイルリストはmergeEmail()が担当する
			if (nodeXPath.EndsWith(@"/MailFtp/Email/Email/ProfileList"))
			{
				return false;
			}
			// FTPリスト/FTP/プロファイルはmergeFtp()が担当する
			if (nodeXPath.EndsWith(@"/MailFtp/FTP/FTP/ProfileList"))
			{
				return false;
			}
			//移動先指定/OEM/フォルダ はmergeUserNode()が担当する
			//もし、登録先リストにフォルダ情報が追加される場合は、経営責任者ロックも解除される
			//ノードの削除する処理にすると、フォルダ情報が追加されたときに削除されてしまうため問題となる。
			if (nodeXPath.EndsWith(@"/Device/DeviceList/Device[@name='DS-5000/5000iD']" +
					@"/ElementList/Element[@type='113'][@id='13']"))
			{
				return false;
			}
			if (nodeXPath.EndsWith(@"/ApplicationStatus"))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Clears the group attribute of every group-bearing element whose path contains the node's
		/// name, deepest elements first.
		/// </summary>
		private bool unlockGroup(XmlNode xnDst)
		{
			if (xnDst == null)
			{
				return false;
			}

			//置き換えが必要なXpathをリストアップする
			XmlNodeList xnl = xnDst.SelectNodes(cstrSearchGroupAtrbXPath);
			if (xnl == null)
			{
				return false;
			}

			ArrayList arr = new ArrayList();
			if (listupXPath(xnl, ref arr) == false)
			{
				return false;
			}

			//groupの属性がないXpathをフィルタリング
			ArrayList arrGroup = new ArrayList();
			if (filterXPath(arr, arrGroup, xnDst.Name, true) == false)
			{
				return false;
			}

			// Orders the paths so that children come before their ancestors.
			if (changOrderXPath(ref arrGroup) == false)
			{
				return false;
			}

			//リストアップしたgroupに置き換える
			foreach (string xp in arrGroup)
			{
				// Each path is looked up again in the destination; a miss returns false, leaving
				// earlier clears in place.
				XmlNode xnRp = xnDst.SelectSingleNode(xp);
				if (xnRp == null)
				{
					return false;
				}
				// The attribute is set to an empty string, not removed.
				xnRp.Attributes[cstrAttributeGroup].Value = string.Empty;
			}
			return true;

		}

		/// <summary>
		/// For group-bearing elements: a non-empty source group replaces the destination element
		/// with a source copy and keeps the destination's fixed value; an empty source group only
		/// writes the empty group onto the destination.
		/// </summary>
		private bool mergeIdInformation(XmlNode xnDst, XmlNode xnSrc)
		{
			if (xnDst == null)
			{
				return false;
			}

			if (xnSrc == null)
			{
				return false;
			}

			//置き換えが必要なXpathをリストアップする
			XmlNodeList xnl = xnSrc.SelectNodes(cstrSearchGroupAtrbXPath);
			if (xnl == null)
			{
				return false;
			}

			ArrayList arr = new ArrayList();
			if (listupXPath(xnl, ref arr) == false)
			{
				return false;
			}

			//groupの属性がないXpathをフィルタリング
			ArrayList arrGroup = new ArrayList();
			if (filterXPath(arr, arrGroup, xnDst.Name, true) == false)
			{
				return false;
			}

			//リストアップしたgroupに置き換える
			foreach (string xp in arrGroup)
			{
				XmlNode xnRpSrc = xnSrc.SelectSingleNode(xp);
				XmlNode xnRpDst = xnDst.SelectSingleNode(xp);
				if ((xnRpSrc == null)
					|| (xnRpDst == null))
				{
					return false;
				}
				// The destination's fixed value is read before the replacement detaches this node.
				string strDstFixed = xnRpDst.Attributes[cstrAttributeFixed].Value;
				string strSrcGroup = xnRpSrc.Attributes[cstrAttributeGroup].Value;
				if (strSrcGroup.CompareTo(string.Empty) != 0)
				{
					//グループ化されているときはノードを置き換える
					XmlDocument xDocument = xnRpDst.OwnerDocument;
					XmlNode xFolderList2 = xnRpDst.ParentNode;
					xFolderList2.ReplaceChild(xDocument.ImportNode(xnRpSrc, true), xnRpDst);
					if (strDstFixed.CompareTo(string.Empty) != 0)
					{
						//固定の時は値を更新する
						XmlNode xnRpDstChild = xnDst.SelectSingleNode(xp);
						xnRpDstChild.Attributes[cstrAttributeFixed].Value = strDstFixed;
					}
				}
				else
				{
					//グループ化されていない時は値を置き換え
					xnRpDst.Attributes[cstrAttributeGroup].Value = strSrcGroup;
				}
			}

			return true;
		}

		//XMLからXPathのリストアップを行う
		private bool listupXPath(XmlNodeList xnl, ref ArrayList arr)
		{
			// Adds one path per node in list order; arr is only appended to, never replaced.
			foreach (XmlNode xn in xnl)
			{
				StringBuilder sbXPath = new StringBuilder();
				// Returns false if createXPath fails, discarding nothing already added.
				if (createXPath(xn, sbXPath) == false)
				{
					return false;
				}
				arr.Add(sbXPath.ToString());
			}
			return true;
		}

		//リストアップしたXPathを生成する
		private bool createXPath(XmlNode xmlNode, StringBuilder strbXPath)
		{
			// Recursion ends at a null parent or at the document node, both counting as success.
			if (xmlNode == null)
			{
				return true;
			}
			if (string.Compare(xmlNode.Name, cstrRootNodeName) == 0)
			{
				return true;
			}
			XmlAttributeCollection atrc = xmlNode.Attributes;
			// Each attribute is inserted at the front, so predicates come out in reverse attribute
			// order: a Folder with type="3" then parent="2" gives
			// "/Folder[@parent='2'][@type='3']".
			foreach (XmlAttribute xa in atrc)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat(cstrAttributeXPathFormat, xa.Name.ToString(), xa.Value.ToString());
				strbXPath.Insert(0, sb.ToString());
			}
			strbXPath.Insert(0, xmlNode.Name);
			strbXPath.Insert(0, cstrSlash);
			// Climbs to the parent, which prepends its own step; the result of the recursive call
			// is not checked.
			createXPath(xmlNode.ParentNode, strbXPath);
			return true;
		}

		//XPathのリストアップの中から、キーの条件にあったものだけフィルタリングする
		private bool filterXPath(ArrayList arrSrc, ArrayList arrFilter, string strKey, bool bDelAtrb)
		{
			ArrayList arrTmp = new ArrayList();
			foreach (string s in arrSrc)
			{
				// Contains is a plain substring test, so any occurrence of the key anywhere in the
				// path keeps the entry.
				if (s.Contains(strKey))
				{
					arrTmp.Add(s);
				}
			}

			if (bDelAtrb)
			{
				foreach (string s in arrTmp)
				{
					// Cuts at the first "[" after the last "/". Every path here comes from a node
					// matched by @group or @fixed, so its last step always has at least one
					// predicate and iPosAtrbStart is not -1.
					int iPos = s.LastIndexOf(cstrSlash);
					int iPosAtrbStart = s.IndexOf(cstrAttributeStartChar, iPos);
					arrFilter.Add(s.Substring(0, iPosAtrbStart));
				}
			}
			else
			{
				arrFilter.AddRange(arrTmp);
			}
			return true;
		}

		//ソートを行う（置き換えは子供が先でないといけないので、階層深いものから取得）
		private bool changOrderXPath(ref ArrayList arr)
		{
			// Buckets paths by the number of parts when split on "/", which grows with depth.
			SortedDictionary<int, ArrayList> sdic = new SortedDictionary<int,ArrayList>();
			ArrayList arrTemp = new ArrayList(arr);
			arr.Clear();
			foreach (string s in arrTemp)
			{
				// E.g. "/Profile/A/B" splits into 4 parts and "/Profile/A" into 3.
				int iCnt = s.Split(cstrSlash.ToCharArray()).Length;
				if (!sdic.ContainsKey(iCnt))
				{
					sdic.Add(iCnt, new ArrayList());
				}
				sdic[iCnt].Add(s);
			}
			
			int iKeyNum = sdic.Keys.Count;
			int[] aryKey = new int[iKeyNum];
			sdic.Keys.CopyTo(aryKey, 0);
			int iKeyCnt;

			// Keys are sorted ascending, so walking from the last key emits the deepest paths
			// first; within one depth the original order is kept.
			for (iKeyCnt = iKeyNum - 1; iKeyCnt > -1; iKeyCnt--)
			{
				int iKey = aryKey[iKeyCnt];
				arr.AddRange(sdic[iKey]);
			}
			return true;
		}
		#endregion
	}
}
