/*
 * Rewrites lock attributes in profile XML, where a node is locked through its group and fixed
 * attributes. The methods walk either the AuthorInformation or the TranscriptionInformation
 * subtree, picked by UserType, plus /Profile/IdInformation/Management. CopyLockStatus stamps every
 * locked node with the source document's group name and the destination's login ID, skipping the
 * subtrees that IsNoCopyLockNode lists. ReplaceGourpLock only renames the group on locked nodes.
 * The public overloads select the start nodes and then recurse through the private overloads,
 * which descend into all child nodes.
 */
using System.Xml;
using System.Xml.XPath;

namespace OptionManagement
{
	public class OptionLock
	{
		#region Static Private Variables

		/// <summary>
		/// {0} is filled with cstrAuthorInfo or cstrTranscInfo to pick the subtree for the user
		/// type.
		/// </summary>
		private const string	cstrProfileUserTopXPath="/Profile/{0}";


		private const string		cstrAuthorInfo="AuthorInformation";
		private const string		cstrTranscInfo="TranscriptionInformation";
		private const string	cstrIdInformationManagementXPath="/Profile/IdInformation/Management";

		#endregion


		#region コンストラクタ

		public OptionLock()
		{

		}
		#endregion

		/// <summary>
		/// コピーしないロックノードであるかどうか
		/// </summary>
		/// <param name="xmlNode"></param>
		/// <returns></returns>
		static private bool IsNoCopyLockNode(XmlNode xmlNode)
		{
			// Each Matches call tests whether this node itself fits the absolute pattern. A match
			// makes the caller skip the node and its whole subtree, so nothing below a listed node
			// changes either.
			XPathNavigator nav = xmlNode.CreateNavigator();
			
			if(nav.Matches("/Profile/AuthorInformation/FolderDesign/FolderList/Folder/Actions/AutoSendViaEmail"))
			{
				return true;
			}
			if(nav.Matches("/Profile/AuthorInformation/FolderDesign/FolderList/Folder/Actions/AlternativeAutoMail"))
			{
				return true;
			}
			if(nav.Matches("/Profile/AuthorInformation/FolderDesign/FolderList/Folder/Actions/AutoSendViaFTP"))
			{
				return true;
			}
			if(nav.Matches("/Profile/AuthorInformation/FolderDesign/FolderList/Folder/Actions/AlternativeAutoFTP"))
			{
				return true;
			}
			// The wildcards make these patterns cover every child of any UserSetting element and
			// of the Email and FTP entries, in any top-level Profile section.
			if(nav.Matches("/Profile/*/UserSetting/*"))
			{
				return true;
			}
			if(nav.Matches("/Profile/*/MailFtp/Email/Email/*"))
			{
				return true;
			}
			if(nav.Matches("/Profile/*/MailFtp/FTP/FTP/*"))
			{
				return true;
			}
            if( nav.Matches( "/Profile/AuthorInformation/Device/DeviceList/Device[@name='DS-5000/5000iD']/ElementList/Element[@type='113'][@id='13']/*/ButtonList" ) )
            {
                return true;
            }

            if (nav.Matches("/Profile/TranscriptionInformation/Workflow/Routing/AuthorRule/Add"))
            {
                return true;
            }
            if (nav.Matches("/Profile/TranscriptionInformation/Workflow/Routing/AuthorRule/Modify"))
            {
                return true;
            }
            if (nav.Matches("/Profile/TranscriptionInformation/Workflow/Routing/AuthorRule/Remove"))
            {
                return true;
            }

            return false;
		}
		
		/// <summary>
		/// 対象ノード以下のロック状態を指定のグループ・ユーザで再帰的に設定
		/// </summary>
		/// <param name="xmlNode">対象ノード</param>
		/// <param name="groupName">グループ名</param>
		/// <param name="userName">ユーザ名</param>
		/// <param name="erase">グループ未設定時にユーザを消去するかどうか</param>
		static private void CopyLockStatus(XmlNode xmlNode,string groupName,string userName , bool erase)
		{
			XmlNode xnodeGroupSrc=null;
			XmlNode xnodeUserSrc=null;
			
			// A null node, or a node without an attribute collection such as a text node, ends the
			// recursion for that branch.
			if(xmlNode==null)
			{
				return;
			}
			if(xmlNode.Attributes==null)
			{
				return;
			}

			if(IsNoCopyLockNode(xmlNode))
			{
				return;
			}

			xnodeGroupSrc=xmlNode.Attributes.GetNamedItem("group");
			xnodeUserSrc=xmlNode.Attributes.GetNamedItem("fixed");
			// Only nodes carrying both attributes are changed; a node with just one of them is
			// left as it is, but its children are still visited.
			if(xnodeGroupSrc!=null && xnodeUserSrc!=null)
			{
				//コピー元にグループとユーザの情報があるのでコピーする

				bool foundTargetNode=true;

				// A non-empty group marks the node as locked, and the node then takes groupName
				// and userName: with arguments G2 and u, group G1 with an empty fixed becomes
				// group G2 with fixed u. An empty group leaves the node unlocked, and its fixed
				// value is cleared only when erase is true.
				if(string.IsNullOrEmpty(xnodeGroupSrc.Value) )
				{
					foundTargetNode=false;
				}

				if(foundTargetNode || erase)
				{
					if(foundTargetNode)
					{
						if(xnodeGroupSrc.Value!=groupName)
						{
							xnodeGroupSrc.Value=groupName;
						}
						xnodeUserSrc.Value=userName;
					}
					else
					{
						xnodeUserSrc.Value=string.Empty;
					}
				}
			}

			//子ノードに対して再帰呼び出し
			XmlNodeList xnodeListChild= xmlNode.ChildNodes;
			foreach(XmlNode xnodeChild in xnodeListChild)
			{
				if(!(xnodeChild is XmlAttribute) )
				{
					CopyLockStatus(xnodeChild,groupName,userName,erase);
				}
			}
		}
		
		/// <summary>
		/// コピー先のコピー対象XMLにコピー元のロック状態を再帰的にコピー
		/// </summary>
		/// <param name="xdocDest">コピー先のコピー対象XML</param>
		/// <param name="xdocSrc">コピー元のXML（ロック情報が含まれるもの）</param>
		/// <param name="userType">カスタムツールバーの設定タイプ（ユーザ・管理者）</param>
		/// <return>なし</return>
		static public void CopyLockStatus(XmlDocument xdocDest,XmlDocument xdocSrc, UserType userType,bool erase)
		{
			string strXPath=string.Empty;

			strXPath=string.Format(cstrProfileUserTopXPath,
									userType==UserType.Author?cstrAuthorInfo:cstrTranscInfo);

			XmlNodeList xnodelDestTop=xdocDest.SelectNodes(strXPath);

			string strGroup;
			string strUser;

			// The group name comes from the source document but the login ID from the destination,
			// so the destination keeps its own user while taking the source's group. Both nodes
			// must exist, or reading InnerText on the null result throws NullReferenceException.
			if(userType==UserType.Author)
			{
				XmlNode node=xdocSrc.SelectSingleNode("/Profile/IdInformation/Property/Author/GroupIdentifier/Name");
				strGroup=node.InnerText;

				node=xdocDest.SelectSingleNode("/Profile/IdInformation/Property/Author/UserIdentifier/LoginID");
				strUser=node.InnerText;
			}
			else
			{
				XmlNode node=xdocSrc.SelectSingleNode("/Profile/IdInformation/Property/Transcriptionist/GroupIdentifier/Name");
				strGroup=node.InnerText;

				node=xdocDest.SelectSingleNode("/Profile/IdInformation/Property/Transcriptionist/UserIdentifier/LoginID");
				strUser=node.InnerText;
			}

			// With no login ID in the destination, nothing is changed at all, even when erase is
			// true.
			if(string.IsNullOrEmpty(strUser))
			{
				return;
			}

			//作成者／利用者ID情報ロック状態を対象ファイルに反映
			foreach(XmlNode xnodeTop in xnodelDestTop)
			{
				CopyLockStatus(xnodeTop,strGroup,strUser,erase);
			}


			//作成者IDリスト情報ロック状態を対象ファイルに反映
			{
				// The ID management section lies outside the per-user subtree, so it is walked
				// separately with the same group, user and erase values.
				XmlNodeList xnodelDestIdIdefinition=xdocDest.SelectNodes(cstrIdInformationManagementXPath);
				foreach(XmlNode xnodeTop in xnodelDestIdIdefinition)
				{
					CopyLockStatus(xnodeTop,strGroup,strUser,erase);
				}
			}
		}
		
		/// <summary>
		/// 対象ノード以下のロックのグループ名を再帰的に置き換える
		/// </summary>
		/// <param name="xmlNode"></param>
		/// <param name="groupName"></param>
		private static void ReplaceGourpLock(XmlNode xmlNode, string groupName)
		{
			XmlNode xnodeGroupSrc=null;
			
			if(xmlNode.Attributes==null)
			{
				return;
			}

			// Unlike CopyLockStatus, only the group attribute of nodes with a non-empty group is
			// rewritten. Fixed values stay as they are, and IsNoCopyLockNode is not consulted, so
			// every locked node in the subtree is renamed. xmlNode must not be null.
			xnodeGroupSrc=xmlNode.Attributes.GetNamedItem("group");
			if(xnodeGroupSrc!=null && !string.IsNullOrEmpty(xnodeGroupSrc.Value))
			{
				if(xnodeGroupSrc.Value!=groupName)
				{
					xnodeGroupSrc.Value=groupName;
				}
			}

			//子ノードに対して再帰呼び出し
			XmlNodeList xnodeListChild= xmlNode.ChildNodes;
			foreach(XmlNode xnodeChild in xnodeListChild)
			{
				if(!(xnodeChild is XmlAttribute) )
				{
					ReplaceGourpLock(xnodeChild,groupName);
				}
			}
		}

		/// <summary>
		/// ロックを指定のグループ名に置き換える
		/// </summary>
		/// <param name="userType">カスタムツールバーの設定タイプ（ユーザ・管理者）</param>
		/// <param name="xdocTarget">基底のXML</param>
		/// <param name="groupName">置き換え先グループ名</param>
		public static void ReplaceGourpLock(UserType userType, XmlDocument xdocTarget, string groupName)
		{
			string strXPath=string.Empty;

			strXPath=string.Format(cstrProfileUserTopXPath,
				userType==UserType.Author?cstrAuthorInfo:cstrTranscInfo);

			XmlNodeList xnodelDestTop=xdocTarget.SelectNodes(strXPath);
			// An empty or null groupName leaves the document untouched, so locks are never renamed
			// to an empty group, which this code treats as unlocked.
			if(string.IsNullOrEmpty(groupName))
			{
				return ;
			}
			//作成者／利用者ID情報ロック状態を対象ファイルに反映
			foreach(XmlNode xnodeTop in xnodelDestTop)
			{
				ReplaceGourpLock(xnodeTop,groupName);
			}
			//作成者IDリスト情報ロック状態を対象ファイルに反映
			{
				XmlNodeList xnodelDestIdInfNode=xdocTarget.SelectNodes(cstrIdInformationManagementXPath);
				foreach(XmlNode xnodeTop in xnodelDestIdInfNode)
				{
					ReplaceGourpLock(xnodeTop,groupName);
				}
			}
		}

		/// <summary>
		/// ロックをコピー元のグループ名に置き換える
		/// </summary>
		/// <param name="userType">カスタムツールバーの設定タイプ（ユーザ・管理者）</param>
		/// <param name="xdocDest">置き換え先のXML</param>
		/// <param name="xdocSrc">置き換え元のXML</param>
		public static void ReplaceGourpLock(UserType userType, XmlDocument xdocDest,XmlDocument xdocSrc)
		{
			string strGroup;

			// The group name node must exist in the source document; a null result makes InnerText
			// throw.
			if(userType==UserType.Author)
			{
				XmlNode node=xdocSrc.SelectSingleNode("/Profile/IdInformation/Property/Author/GroupIdentifier/Name");
				strGroup=node.InnerText;
			}
			else
			{
				XmlNode node=xdocSrc.SelectSingleNode("/Profile/IdInformation/Property/Transcriptionist/GroupIdentifier/Name");
				strGroup=node.InnerText;
			}

			ReplaceGourpLock(userType, xdocDest, strGroup);
		}

		/// <summary>
		/// ロックをコピー元のグループ名に置き換える
		/// </summary>
		/// <param name="userType">カスタムツールバーの設定タイプ（ユーザ・管理者）</param>
		/// <param name="dest">置き換え先のConfigファイルマネージャ</param>
		/// <param name="src">置き換え元のConfigファイルマネージャ</param>
		public static void ReplaceGourpLock(UserType userType, OptionManager dest,OptionManager src)
		{
			// Uses the XML of each manager's OdProfileData: the source profile supplies the group
			// name, and the destination profile is rewritten in place.
			ReplaceGourpLock(userType,dest.OdProfileData.XML,src.OdProfileData.XML);
		}
	}
}
