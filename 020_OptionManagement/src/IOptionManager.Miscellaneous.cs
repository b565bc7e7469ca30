/*
 * Builds and fills the mail and FTP destination elements of a profile XML tree held in
 * OdProfileData, and reads folder attributes and folder parent chains.
 * GetOrCreateUnderRoutingRuleNode adds any missing email, FTP and receiver elements under a rule
 * node through CreateMailFtpInfo and CreateReceiver. CreateDmAddressList walks folder action nodes
 * and passes each one through CreateMailFtpList, CreateToListProfileList and CreateDmInfo, which
 * turn semicolon-separated address text into list entries. FillMailFtpList and
 * SetSenderAttrToMailFtpInfo copy sender attributes into those lists through GetAttribute and
 * SetAttribute. The two Convert methods do similar conversion on odAppliData, and
 * GetParentOfCustomFolder follows parent numbers until it reaches a fixed folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Text;
//
using System.Xml;
//
using OptionXML;
//
//


namespace OptionManagement
{
	/// <summary>
	/// DS-SLCommonLibrary の ｺﾝﾄﾛｰﾙの処理を記述します
	/// </summary>
	partial class IOptionManager
	{
		/// <summary>
		/// 宛先情報作成処理
		/// </summary>
		/// <param name="xParentNode">追加情報を作成先のﾉｰﾄﾞ</param>
		/// <param name="objMailFtpInfo">CfgWfMailAddressInfo またはCfgWfFTPInfoのいずれか</param>
		/// <param name="odProfile">設定定義部再構築汎用管理クラス</param>
		/// <returns>処理結果</returns>
		private Return CreateMailFtpInfo(XmlNode xParentNode,
				Object objMailFtpInfo, bool bRepetition, ref OdProfileData odProfile )
		{
			// Builds one email or FTP element from the info object and attaches it to xParentNode;
			// the element is created from odProfile.XML so it belongs to the same document as the
			// parent.
			Return retResult = Return.retSuccess;
			XmlElement workElement = null;
			XmlNode workNode = null;

			//
			//パラメータチェック
			if((null == xParentNode) || (null == objMailFtpInfo))
			{
				// A null parent or a null info object fails before any element is created.
				retResult = Return.retError;
				return retResult;
			}

			//
			//変数定義
			string strName = string.Empty;
			string strEmailAddress = string.Empty;
			string strEntryId = string.Empty;
			string strNotesId = string.Empty;
			string strNotesAddressBook = string.Empty;
			string strType = string.Empty;
			string strAddress = string.Empty;
			string strProfile = "0";



			// The object is tested against both types with as; an object of neither type passes
			// the null check, adds nothing and still returns retSuccess.
			CfgWfMailAddressInfo objMailInfo = objMailFtpInfo as CfgWfMailAddressInfo;
			CfgWfFTPInfo objFtpInfo = objMailFtpInfo as CfgWfFTPInfo;
			if(null != objMailInfo)
			{
				//
				//値取得
				strName				=  objMailInfo.strName				;
				strEmailAddress		=  objMailInfo.strEmailAddress		;
				strEntryId			=  objMailInfo.strEntryId			;
				strNotesId			=  objMailInfo.strNotesId			;
				strNotesAddressBook	=  objMailInfo.strNotesAddressBook	;
				strType				=  objMailInfo.strType				;
				// The numeric profile is written as its decimal text, so a profile of 3 becomes
				// the attribute value "3".
				uint uiProfileValue = objMailInfo.uiProfile;
				strProfile			=  uiProfileValue.ToString();

				//
				//ﾉｰﾄﾞ作成
				workElement = odProfile.XML.CreateElement(STR_LTD_NAME_EMAIL);
				//
				//エラーチェック
				if(null == workElement)
				{
					retResult = Return.retError;
					return retResult;
				}


				//
				//ﾉｰﾄﾞ操作
				workElement.SetAttribute("name", strName);
				// Every mail attribute is written even when its value is empty, so the element
				// always has the same set of attributes.
				workElement.SetAttribute(STR_LTD_NAME_INFO_EMAIL_ADDR, strEmailAddress);
				workElement.SetAttribute(STR_LTD_NAME_INFO_ENTRY_ID, strEntryId);
				workElement.SetAttribute(STR_LTD_NAME_INFO_NOTES_ID, strNotesId);
				workElement.SetAttribute(STR_LTD_NAME_INFO_NOTES_ADDR_BOOK, strNotesAddressBook);
				workElement.SetAttribute("type", strType);
				workElement.SetAttribute("profile", strProfile);


				//
				//ﾉｰﾄﾞ追加
				if(bRepetition)
				{
					// With bRepetition the element is appended at the end, so repeated calls build
					// a list in call order.
					xParentNode.AppendChild(workElement);
				}
				else
				{
					// Otherwise the element goes before the first STR_LTD_NAME_DEST_FOLDER child;
					// if there is none, Item(0) gives null and InsertBefore with a null reference
					// appends at the end.
					workNode = xParentNode.SelectNodes(STR_LTD_NAME_DEST_FOLDER).Item(0);
					xParentNode.InsertBefore(workElement, workNode);
				}
			}


			if(null != objFtpInfo)
			{
				//
				//値取得
				strName = objFtpInfo.strName ;
				// FTP entries carry only name, address and profile attributes.
				strAddress = objFtpInfo.strAddress ;
				strProfile = objFtpInfo.uiProfile.ToString() ;


				//
				//ﾉｰﾄﾞ作成
				workElement = odProfile.XML.CreateElement(STR_LTD_NAME_FTP);
				//
				//エラーチェック
				if(null == workElement)
				{
					retResult = Return.retError;
					return retResult;
				}


				//
				//ﾉｰﾄﾞ操作
				workElement.SetAttribute("name", strName);
				workElement.SetAttribute("address", strAddress);
				workElement.SetAttribute("profile", strProfile);


				//
				//ﾉｰﾄﾞ追加
				if(bRepetition)
				{
					xParentNode.AppendChild(workElement);
				}
				else
				{
					workNode = xParentNode.SelectNodes(STR_LTD_NAME_DEST_FOLDER).Item(0);
					xParentNode.InsertBefore(workElement, workNode);
				}
			}

			// 戻り値
			return retResult;
		}


		/// <summary>
		/// 送付に関する各情報ﾃﾞｰﾀを作成
		/// </summary>
		/// <param name="xParentNode">追加情報を作成先のﾉｰﾄﾞ</param>
		/// <param name="sTargetNodeName">XPATH_MAIL_RECEIVER / XPATH_FTP_RECEIVER を指定してください。</param>
		/// <param name="odProfile">設定定義部再構築汎用管理クラス</param>
		/// <returns>処理結果</returns>
		private Return CreateReceiver(XmlNode xParentNode, string sTargetNodeName, ref OdProfileData odProfile)
		{
			// Adds one receiver block, mail or FTP, under the rule node at a fixed position
			// relative to its siblings and fills it with empty child elements.
			Return retResult = Return.retSuccess;
			XmlElement workElement = null;
			XmlElement child1 = null, child2 = null, child3 = null, child4 = null, child5 = null, child6 = null, child7 = null;
			XmlNode insertParent = null;
			XmlNode insertBefore = null;


			if (null != xParentNode)
			{
				//
				//条件分け
				switch (sTargetNodeName)
				{
					// The mail receiver is placed right after the first STR_LTD_NAME_RECV_LIST
					// child, so that list must already exist; without it the method returns
					// retError at once.
					case XPATH_MAIL_RECEIVER:
						if (0 == xParentNode.SelectNodes(STR_LTD_NAME_RECV_LIST).Count)
						{
							retResult = Return.retError;
							return retResult;
						}

						//ﾉｰﾄﾞ作成
						workElement = odProfile.XML.CreateElement(STR_LTD_NAME_MAIL_RECV);
						//
						//エラーチェック
						if (null == workElement)
						{
							retResult = Return.retError;
							break;
						}

						//受信者リスト配下へ子ｎｏｄｅ作成
						insertBefore = xParentNode.SelectNodes(STR_LTD_NAME_RECV_LIST).Item(0);
						// InsertAfter returns the inserted node, which then serves as parent for
						// five empty children appended in the order To, Cc, Bcc, Subject, Body.
						insertParent = xParentNode.InsertAfter(workElement, insertBefore);

						//作成できている？
						if (null == insertParent)
						{
							retResult = Return.retError;
							break;
						}

						// ToList
						child1 = odProfile.XML.CreateElement(STR_LTD_NAME_TOLIST);
						child1.InnerText = string.Empty;
						// child7 keeps whatever the last append returned and is checked after the
						// switch to confirm that appending worked.
						child7 = (XmlElement)insertParent.AppendChild(child1);

						// CcList
						child2 = odProfile.XML.CreateElement(STR_LTD_NAME_CCLIST);
						child2.InnerText = string.Empty;
						child7 = (XmlElement)insertParent.AppendChild(child2);

						// BccList
						child3 = odProfile.XML.CreateElement(STR_LTD_NAME_BCCLIST);
						child3.InnerText = string.Empty;
						child7 = (XmlElement)insertParent.AppendChild(child3);

						// Subject
						child4 = odProfile.XML.CreateElement(STR_LTD_NAME_SUBJECT);
						child4.InnerText = string.Empty;
						child7 = (XmlElement)insertParent.AppendChild(child4);

						// Body
						child5 = odProfile.XML.CreateElement(STR_LTD_NAME_BODY);
						child5.InnerText = string.Empty;
						child7 = (XmlElement)insertParent.AppendChild(child5);
						break;

					// The FTP receiver goes after the mail receiver, so the mail receiver must
					// already exist; GetOrCreateUnderRoutingRuleNode creates them in that order.
					case XPATH_FTP_RECEIVER:
						if (0 == xParentNode.SelectNodes(STR_LTD_NAME_MAIL_RECV).Count)
						{
							retResult = Return.retError;
							return retResult;
						}

						//ﾉｰﾄﾞ作成
						workElement = odProfile.XML.CreateElement(STR_LTD_NAME_FTP_RECV);
						//
						//エラーチェック
						if (null != workElement)
						{
							//受信者リスト配下へ子ｎｏｄｅ作成
							insertBefore = xParentNode.SelectNodes(STR_LTD_NAME_MAIL_RECV).Item(0);
							insertParent = xParentNode.InsertAfter(workElement, insertBefore);

							//作成できている？
							if (null != insertParent)
							{
								// FtpList
								child6 = odProfile.XML.CreateElement(STR_LTD_NAME_FTPLIST);
								child6.InnerText = string.Empty;
								child7 = (XmlElement)insertParent.AppendChild(child6);
							}
						}
						break;

					// Any other target name leaves insertParent null, which the check below turns
					// into retError.
					default:
						break;
				}


				//エラーチェック
				if ((null == insertParent) ||
					(null == workElement) || (null == child7))
				{
					// A null from element creation, insertion or the last append all end as
					// retError, even after a break out of the switch.
					retResult = Return.retError;
				}
			}
			else
			{
				retResult = Return.retError;
			}


			// 戻り値
			return retResult;
		}


		/// <summary>
		/// ﾌｫﾙﾀﾞ配下のﾉｰﾄﾞ作成↓
		/// </summary>
		/// <param name="xFolderNode">作成するﾉｰﾄﾞ位置</param>
		/// <param name="odProfile"></param>
		/// <returns>処理結果</returns>
		private Return CreateDmAddressList(XmlNode xFolderNode, ref OdProfileData odProfile)
		{
			// Adds the address and profile lists under every matching folder action node of
			// xFolderNode.
			Return retResult = Return.retSuccess;
			// The four action paths cover automatic and alternate actions, each for mail and for
			// FTP; their order sets the processing order.
			string[] FtLiQuery = { XPATH_FD_FOLDER_ACTIONS_AUTO_MAIL, XPATH_FD_FOLDER_ACTIONS_AUTO_FTP, 
						XPATH_FD_FOLDER_ACTIONS_ALT_MAIL,  XPATH_FD_FOLDER_ACTIONS_ALT_FTP };
		
			List<string> FolderTypeQuery = new List<string>(FtLiQuery);
			StringBuilder sbSearchXpath = new StringBuilder();
			StringBuilder sbXpathQuery = new StringBuilder();





			// The folder prefix is formatted once, with strDm filled into strFdFolderAppendXPath,
			// and each action path is appended to it below.
			sbSearchXpath.AppendFormat(strFdFolderAppendXPath, strDm);
			
			

			foreach (string searchXpath in FolderTypeQuery)
			{
				sbXpathQuery.Append(sbSearchXpath.ToString());
				sbXpathQuery.Append(searchXpath);

				
				// Every node matching prefix plus action path is processed; the action path alone
				// is passed on so CreateMailFtpList can pick mail or FTP handling.
				foreach (XmlNode xWork in xFolderNode.SelectNodes(sbXpathQuery.ToString()))
				{
					//取得できているか？
					if (null != xWork)
					{
						//処理
						retResult = CreateMailFtpList(xWork,  searchXpath, ref odProfile);
						if (retResult.Equals(Return.retError))
						{
							break;
						}
					}
					else
					{
						retResult = Return.retError;
						break;
					}
				}



				// An error inside the node loop also ends the loop over action paths, so later
				// paths are left untouched.
				if (retResult.Equals(Return.retError))
				{
					retResult = Return.retError;
					break;
				}

				// Replacing the builder's whole current text with an empty string clears it, so
				// the next query again starts from the prefix.
				sbXpathQuery.Replace(sbXpathQuery.ToString(), string.Empty);
			}















			// 戻り値
			return retResult;
		}


		/// <summary>
		/// ﾌｫﾙﾀﾞ配下のﾉｰﾄﾞ作成↓
		/// </summary>
		/// <param name="xBaseNode">作成するﾉｰﾄﾞ位置</param>
		/// <param name="strBaseXPath">メールか、ＦＴＰか</param>
		/// <param name="odProfile"></param>
		/// <returns>処理結果</returns>
		private Return CreateMailFtpList(XmlNode xBaseNode, string strBaseXPath, ref OdProfileData odProfile)
		{
			// Picks which lists an action node needs from the action path and creates each through
			// CreateToListProfileList.
			Return retResult = Return.retSuccess;
			string[] MailLimit = { STR_LTD_NAME_TOLIST, STR_LTD_NAME_CCLIST, STR_LTD_NAME_BCCLIST };
			List<string> MailLimitName = new List<string>(MailLimit);






			if (null != xBaseNode)
			{
				//
				//条件分け
				switch (strBaseXPath)
				{
					// Mail actions get To, Cc and Bcc lists in that order, stopping at the first
					// list that fails; FTP actions get a single profile list.
					case XPATH_FD_FOLDER_ACTIONS_AUTO_MAIL:
					case XPATH_FD_FOLDER_ACTIONS_ALT_MAIL:
						foreach (string sWorkMailLimit in MailLimitName)
						{
							retResult = CreateToListProfileList(xBaseNode, sWorkMailLimit, ref odProfile);
							if (retResult.Equals(Return.retError))
							{
								break;
							}
						}

						break;

					case XPATH_FD_FOLDER_ACTIONS_AUTO_FTP:
					case XPATH_FD_FOLDER_ACTIONS_ALT_FTP:
						retResult = CreateToListProfileList(xBaseNode, STR_LTD_NAME_PROF_LIST, ref odProfile);
						break;

					// An action path outside the four known ones is an error.
					default:
						retResult = Return.retError;
						break;
				}
			}
			else
			{
				retResult = Return.retError;
			}





			// 戻り値
			return retResult;
		}


		/// <summary>
		/// ﾌｫﾙﾀﾞ配下のﾉｰﾄﾞ作成↓
		/// </summary>
		/// <param name="xBaseNode">作成するﾉｰﾄﾞ位置</param>
		/// <param name="strMailFtpLimitedName">作成するﾉｰﾄﾞ位置</param>
		/// <param name="odProfile"></param>
		/// <returns>処理結果</returns>
		private Return CreateToListProfileList(XmlNode xBaseNode, string strMailFtpLimitedName,
									ref OdProfileData odProfile)
		{
			// Creates one list element next to its source element and fills it from that source's
			// text, unless the list already exists.
			Return retResult = Return.retSuccess;
			XmlElement workElement;
			XmlNode insertBefore = null,
					insertBeforeProfile = null,
					insertParent = null;


			if (null == xBaseNode)
			{
				retResult = Return.retError;
				return retResult;
			}

			// For To, Cc and Bcc the matching single element and the profile element are looked
			// up; for the profile list only the profile element; an unknown name leaves both null.
			switch (strMailFtpLimitedName)
			{
				case STR_LTD_NAME_TOLIST:
					insertBefore = xBaseNode.SelectSingleNode(STR_LTD_NAME_TO);
					insertBeforeProfile = xBaseNode.SelectSingleNode(STR_LTD_NAME_PROF);
					break;
				case STR_LTD_NAME_CCLIST:
					insertBefore = xBaseNode.SelectSingleNode(STR_LTD_NAME_CC);
					insertBeforeProfile = xBaseNode.SelectSingleNode(STR_LTD_NAME_PROF);
					break;
				case STR_LTD_NAME_BCCLIST:
					insertBefore = xBaseNode.SelectSingleNode(STR_LTD_NAME_BCC);
					insertBeforeProfile = xBaseNode.SelectSingleNode(STR_LTD_NAME_PROF);
					break;
				case STR_LTD_NAME_PROF_LIST:
					insertBeforeProfile = xBaseNode.SelectSingleNode(STR_LTD_NAME_PROF);
					break;
				default:
					break;
			}


			//
			//文字列取り出し
			string strCreatingMailTolist = string.Empty;
			string strCreatingProfile = string.Empty;
			// The source texts feed the new list, for example To text "A(a@x);b@y" with profile
			// text "2" produces two entries that both carry profile 2.
			if (null != insertBefore)
			{
				strCreatingMailTolist = insertBefore.InnerText;
			}
			if (null != insertBeforeProfile)
			{
				strCreatingProfile = insertBeforeProfile.InnerText;
			}



			// An existing list element means nothing is done and success is returned, so the
			// method can run again on the same node without adding duplicates.
			if (null == xBaseNode.SelectSingleNode(strMailFtpLimitedName))
			{
				//
				//トゥーリストを作成
				workElement = odProfile.XML.CreateElement(strMailFtpLimitedName);

				if (null != workElement)
				{
					workElement.InnerText = string.Empty;

					switch (strMailFtpLimitedName)
					{
						case STR_LTD_NAME_TOLIST:
						case STR_LTD_NAME_CCLIST:
						case STR_LTD_NAME_BCCLIST:
							// The list goes right after its source element; if the source was not
							// found, InsertAfter with a null reference puts it first among the
							// children.
							insertParent = xBaseNode.InsertAfter(workElement, insertBefore);
							break;
						case STR_LTD_NAME_PROF_LIST:
							// For the profile list the anchor is the profile element itself.
							insertParent = xBaseNode.InsertAfter(workElement, insertBeforeProfile);
							break;
						default:
							break;
					}






					//
					//取れていたか？
					if (null != insertParent)
					{
						// An unknown list name never sets insertParent, so it ends as retError
						// here.
						retResult = CreateDmInfo(insertParent, strCreatingMailTolist, strCreatingProfile, ref odProfile);
					}
					else
					{
						retResult = Return.retError;
					}
				}
				else
				{
					retResult = Return.retError;
				}
			}
			else
			{
				//
				//なんもしない
				retResult = Return.retSuccess;
			}













			 // 戻り値
			return retResult;
		}


		/// <summary>
		/// 各情報の宛先作成
		/// </summary>
		/// <param name="xListNode">各Map作成先（to/cc/bcc/prof）</param>
		/// <param name="strMailAddr">メールアドレス</param>
		/// <param name="strProfile">Profile</param>
		/// <param name="odProfile"></param>
		/// <returns></returns>
		private Return CreateDmInfo(XmlNode xListNode, string strMailAddr, string strProfile,
									ref OdProfileData odProfile)
		{
			// Fills one list element from text: address entries for To, Cc and Bcc, or a single
			// FTP entry for the profile list.
			Return retResult = Return.retSuccess;






			if (null == xListNode)
			{
				//
				//箱無しなのでエラー
				retResult = Return.retError;
				return retResult;
			}




			//
			//条件分け
			switch (xListNode.Name)
			{
				// An empty address text is success with no entries added.
				case STR_LTD_NAME_TOLIST:
				case STR_LTD_NAME_CCLIST:
				case STR_LTD_NAME_BCCLIST:
					//
					//空白はそのまま
					if (string.IsNullOrEmpty(strMailAddr))
					{
						retResult = Return.retSuccess;
						return retResult;
					}

					break;
				// A profile that is zero or not a number is success with nothing added; otherwise
				// one FTP entry with empty name and address and that profile is appended.
				case STR_LTD_NAME_PROF_LIST:
					//
					//プロファイルは作る必要ないので、そのまま
					uint uiWorkProfile = 0;
					// TryParse leaves 0 on failure, so text such as "abc" is handled like zero.
					uint.TryParse(strProfile, out uiWorkProfile);

					if (uiWorkProfile == 0)
					{
						retResult = Return.retSuccess;
						return retResult;
					}

					//
					//FTP送付先を生成することにする
					CfgWfFTPInfo objFtpInfo = new CfgWfFTPInfo();
					//
					//本番作成ﾌｪｲｽﾞ。
					uint uiFtpProfile = 0;
					uint.TryParse(strProfile, out uiFtpProfile);
					objFtpInfo.uiProfile = uiFtpProfile;


					// The FTP entry is appended at the end of the profile list because bRepetition
					// is true.
					retResult = CreateMailFtpInfo(xListNode, objFtpInfo, true, ref odProfile);
					break;
				// Other node names succeed, and the splitting below adds nothing for them, since
				// its loop only acts on To, Cc and Bcc.
				default:
					retResult = Return.retSuccess;
					break;
			}












			// The text is split on ";" with empty pieces dropped, so "A(a@x);;b@y;" yields the two
			// pieces "A(a@x)" and "b@y".
			string[] dFileSeparator = { ";" };



			//
			//文字列分割
			string[] AddresList = strMailAddr.Split(dFileSeparator, StringSplitOptions.RemoveEmptyEntries);
			//
			//件数分だけ回るクエリ
			List<string> AddresListQuery = new List<string>(AddresList);


			//
			//いるか？
			if (null != AddresListQuery)
			{
				//
				//件数あるか？
				if (AddresListQuery.Count > 0)
				{
					string strName, strEmailAddress;
					strName = strEmailAddress = string.Empty;











					// The method returns the result of the entry created last; each entry's result
					// replaces the one before it.
					uint uiProfile = 0;




					//
					//回り始める
					foreach (string AddressInfo in AddresListQuery)
					{
						// Each piece becomes one mail entry appended to the list, split into name
						// and address by GetNameAndEmailAddress.
						switch (xListNode.Name)
						{
							case STR_LTD_NAME_TOLIST:
							case STR_LTD_NAME_CCLIST:
							case STR_LTD_NAME_BCCLIST:
								//
								//分割文字列読み込み
								GetNameAndEmailAddress(AddressInfo, out strName, out strEmailAddress);

								//
								//ﾒｰﾙのインスタンス生成
								CfgWfMailAddressInfo objMailInfo = new CfgWfMailAddressInfo();
								//
								//本番作成 (mail系处理)
								objMailInfo.strName = strName;
								objMailInfo.strEmailAddress = strEmailAddress;
								// The same profile text is parsed for every piece, so all entries
								// of one list share one profile.
								uint.TryParse(strProfile, out uiProfile);
								objMailInfo.uiProfile = uiProfile;
								

								//
								//生成開始
								retResult = CreateMailFtpInfo(xListNode, objMailInfo, true, ref odProfile);
								break;
							default :
								break ;
						}
					}
				}
			}




			// 戻り値
			return retResult;
		}


		/// <summary>
		/// 文字列分割
		/// </summary>
		/// <param name="strIn"></param>
		/// <param name="strName"></param>
		/// <param name="strEmailAddress"></param>
		private void GetNameAndEmailAddress(string strIn, out string strName, out string strEmailAddress)
		{
			// Splits a piece of the form name(address) into its two parts.
			string workName = string.Empty;
			string workEmailAddress = string.Empty;








			// A piece is split only when it ends in ")" and contains "("; a piece without that
			// shape, such as "b@y", becomes the name and leaves the address empty.
			if (strIn.EndsWith(")") && (0 <= strIn.LastIndexOf("(")))
			{
				//
				//文字でかっとしてみる(()の中抜き
				int workPosition = strIn.LastIndexOf("(") + 1;
				int workLength = strIn.Length - 1 - workPosition;


				if (0 <= workLength)
				{
					workEmailAddress = strIn.Substring(workPosition, workLength);
				}
				else
				{
					workName = strIn;
				}

				
				//
				//カッコないほうをとっとく
				workName = strIn.Substring(0, strIn.LastIndexOf("("));
			}
			else
			{
				//
				//カッコがないので名前はそのまま
				workName = strIn;
			}




			//
			//取りだし完了
			strName = workName;
			// Both out values are always assigned, empty when nothing was found.
			strEmailAddress = workEmailAddress;
		}


		/// <summary>
		///  ﾙｰﾙﾉｰﾄﾞの送信者ﾉｰﾄﾞの属性値を編集して、指定の送付先情報に設定する
		/// </summary>
		/// <param name="xRuleNode">ﾙｰﾙﾉｰﾄﾞ</param>
		/// <param name="uiSenderType">送付先情報識別子(1:ﾒｰﾙ/2:FTP)</param>
		/// <returns>処理結果</returns>
		private Return SetSenderAttrToMailFtpInfo(XmlNode xRuleNode, uint uiSenderType)
		{
			// ﾒｰﾙ送付先
			const uint SENDER_MAIL = 1;
			// FTP送付先
			const uint SENDER_FTP = 2;

			// Reads the sender attributes of a rule node and copies them onto the mail or FTP
			// destination attributes of the same node.
			Return retresult = Return.retSuccess;
			string strName = string.Empty;
			string strEmailAddr = string.Empty;
			string strNotesId = string.Empty;
			string strNotesAddrBook = string.Empty;
			string strType = string.Empty;
			string strProf = string.Empty;
			string strProfType = string.Empty;


			if (null != xRuleNode)
			{
				// The seven reads run in sequence, each only while all earlier ones succeeded; a
				// missing attribute turns the result into retError and later values stay empty.
				if (retresult.Equals(Return.retSuccess))
				{
					retresult = GetAttribute(xRuleNode, XPATH_SENDER_ATTR_NAME, out strName);
				}
				if (retresult.Equals(Return.retSuccess))
				{
					retresult = GetAttribute(xRuleNode, XPATH_SENDER_ATTR_EMAIL_ADDR, out strEmailAddr);
				}
				if (retresult.Equals(Return.retSuccess))
				{
					retresult = GetAttribute(xRuleNode, XPATH_SENDER_ATTR_NOTES_ID, out strNotesId);
				}
				if (retresult.Equals(Return.retSuccess))
				{
					retresult = GetAttribute(xRuleNode, XPATH_SENDER_ATTR_NOTES_ADDR_BOOK, out strNotesAddrBook);
				}
				if (retresult.Equals(Return.retSuccess))
				{
					retresult = GetAttribute(xRuleNode, XPATH_SENDER_ATTR_ADDR_TYPE, out strType);
				}
				if (retresult.Equals(Return.retSuccess))
				{
					retresult = GetAttribute(xRuleNode, XPATH_SENDER_ATTR_PROFILE, out strProf);
				}
				if (retresult.Equals(Return.retSuccess))
				{
					retresult = GetAttribute(xRuleNode, XPATH_SENDER_ATTR_PROFILE_TYPE, out strProfType);
				}


				// The switch runs even after a failed read, but every write is guarded, so an
				// earlier error means nothing is written.
				switch (uiSenderType)
				{
					case SENDER_MAIL:
						//mailに設定
						if (retresult.Equals(Return.retSuccess))
						{
							retresult = SetAttribute(xRuleNode, XPATH_MAIL_ATTR_NAME, strName);
						}
						if (retresult.Equals(Return.retSuccess))
						{
							retresult = SetAttribute(xRuleNode, XPATH_MAIL_ATTR_EMAIL_ADDR, strEmailAddr);
						}
						if (retresult.Equals(Return.retSuccess))
						{
							// The entry id is cleared instead of copied.
							retresult = SetAttribute(xRuleNode, XPATH_MAIL_ATTR_ENTRY_ID, string.Empty);
						}
						if (retresult.Equals(Return.retSuccess))
						{
							retresult = SetAttribute(xRuleNode, XPATH_MAIL_ATTR_NOTES_ID, strNotesId);
						}
						if (retresult.Equals(Return.retSuccess))
						{
							retresult = SetAttribute(xRuleNode, XPATH_MAIL_ATTR_NOTES_ADDR_BOOK, strNotesAddrBook);
						}
						if (retresult.Equals(Return.retSuccess))
						{
							retresult = SetAttribute(xRuleNode, XPATH_MAIL_ATTR_PROF, strProf);
						}
						break;
					case SENDER_FTP:
						//FTP情報に設定
						if (retresult.Equals(Return.retSuccess))
						{
							retresult = SetAttribute(xRuleNode, XPATH_FTP_ATTR_NAME, strName);
						}
						if (retresult.Equals(Return.retSuccess))
						{
							// The FTP address is cleared; only name and profile come from the
							// sender.
							retresult = SetAttribute(xRuleNode, XPATH_FTP_ATTR_ADDR, string.Empty);
						}
						if (retresult.Equals(Return.retSuccess))
						{
							retresult = SetAttribute(xRuleNode, XPATH_FTP_ATTR_PROF, strProf);
						}
						break;
					// A type other than 1 or 2 returns retError.
					default:
						retresult = Return.retError;
						break;
				}









			}
			else
			{
				retresult = Return.retError;
			}





			 // 戻り値
			return retresult;
		}


		/// <summary>
		/// 指定の属性の値を取得する
		/// </summary>
		/// <param name="xRootNode">ﾙｰﾄﾉｰﾄﾞ</param>
		/// <param name="sAttrXPath">ｱﾄﾘﾋﾞｭｰﾄXPath</param>
		/// <param name="sAttribute">取得したｱﾄﾘﾋﾞｭｰﾄ値</param>
		/// <returns>処理結果</returns>
		private Return GetAttribute(XmlNode xRootNode, string sAttrXPath, 
											out string sAttribute)
		{
			// Reads the value of the first node that the XPath selects under xRootNode; for an
			// attribute path that is the attribute text.
			Return retresult = Return.retSuccess;
			string strValue = string.Empty;








			// A null root or no match gives retError and an empty out value.
			if ((xRootNode != null) && 
					(xRootNode.SelectNodes(sAttrXPath).Count > 0))
			{
				//
				//でーたしゅとく
				strValue = xRootNode.SelectNodes(sAttrXPath).Item(0).Value;
				retresult = Return.retSuccess;
			}
			else
			{
				retresult = Return.retError;
			}












			 // 戻り値
			sAttribute = strValue;
			// The out value is assigned on every path, including failure.
			return retresult;
		}


		/// <summary>
		/// 指定の属性に値をセットする
		/// </summary>
		/// <param name="xRootNode">ﾙｰﾄﾉｰﾄﾞ</param>
		/// <param name="sAttrXPath">ｱﾄﾘﾋﾞｭｰﾄXPath</param>
		/// <param name="sAttribute">属性に設定する値</param>
		/// <returns>処理結果</returns>
		private Return SetAttribute(XmlNode xRootNode, string sAttrXPath, string sAttribute)
		{
			// Writes a value into the first node that the XPath selects.
			Return retresult = Return.retSuccess;







			// A missing target is not created; it only returns retError.
			if ((xRootNode != null) &&
					(xRootNode.SelectNodes(sAttrXPath).Count > 0))
			{
				xRootNode.SelectNodes(sAttrXPath).Item(0).Value = sAttribute;
				retresult = Return.retSuccess;
			}
			else
			{
				retresult = Return.retError;
			}







			 // 戻り値
			return retresult;
		}


		/// <summary>
		///  ﾙｰﾙﾉｰﾄﾞ内のﾒｰﾙ/FTP受信者ﾘｽﾄの先に送付先情報を設定する
		/// </summary>
		/// <param name="xRuleNode">ﾙｰﾙﾉｰﾄﾞ</param>
		/// <param name="uiSendType">送付先情報識別子(1:ﾒｰﾙ/2:FTP)</param>
		/// <returns>処理結果</returns>
		private Return FillMailFtpList(XmlNode xRuleNode, uint uiSendType, ref OdProfileData odProfile)
		{
			// ﾒｰﾙ送付
			const uint SEND_MAIL = 1;
			// FTP送付
			const uint SEND_FTP = 2;
			// 宛先ﾀｲﾌﾟ To
			const uint ADDR_TO = 1;
			// 宛先ﾀｲﾌﾟ Cc
			const uint ADDR_CC = 2;
			// 宛先ﾀｲﾌﾟ Bcc
			const uint ADDR_BCC = 3;

			// Copies each sender entry of the rule node into every matching mail or FTP list under
			// the same rule node.
			Return retResult = Return.retSuccess;
			// Sender entries are found with XPATH_RECEIVER_LIST_SENDER relative to the rule node.
			XmlNodeList xRecverNodeList = xRuleNode.SelectNodes(XPATH_RECEIVER_LIST_SENDER);	//ﾙｰﾙﾉｰﾄﾞ配下の送付先の情報ﾉｰﾄﾞ
			string strAddrType = string.Empty;
			uint uiAddrType = 0;		//宛先先ﾀｲﾌﾟ
			string strName = string.Empty;
			string strEmailAddr = string.Empty;
			string strEntryId = string.Empty;
			string strNotesId = string.Empty;
			string strNotesAddrBook = string.Empty;
			string strType = string.Empty;
			string strAddress = string.Empty;
			string strProf = string.Empty;
			uint uiProf = 0;
			uint uiProfFtp = 0;
			XmlNodeList xToCcBccList = null;









			if (null != xRecverNodeList)
			{
				foreach (XmlNode xSenderNode in xRecverNodeList)
				{
					// An error from the previous sender ends the loop before the next one is
					// handled.
					if (retResult == Return.retError)
					{
						break;
					}

					switch (uiSendType)
					{
						case SEND_MAIL:
							// For mail, the sender's address type picks the target list; each
							// sender is added only to that list.
							retResult = GetAttribute(xSenderNode, STR_ATTR_ADDR_TYPE, out strAddrType);
							if (retResult.Equals(Return.retSuccess))
							{
								// A missing or non-numeric type parses to 0, which matches no
								// list.
								uint.TryParse(strAddrType, out uiAddrType);

								//
								//ToCcBccのリスト
								switch (uiAddrType)
								{
									// Type 1 picks the To lists, 2 the Cc lists and 3 the Bcc
									// lists.
									case ADDR_TO:
										//リストノード取得
										xToCcBccList = xRuleNode.SelectNodes(XPATH_MAIL_RECEIVER_TOLIST);
										break;
									case ADDR_CC:
										//リストノード取得
										xToCcBccList = xRuleNode.SelectNodes(XPATH_MAIL_RECEIVER_CCLIST);
										break;
									case ADDR_BCC:
										//リストノード取得
										xToCcBccList = xRuleNode.SelectNodes(XPATH_MAIL_RECEIVER_BCCLIST);
										break;
									// Any other type leaves the list null, and the sender is
									// skipped below.
									default:
										xToCcBccList = null;
										break;
								}


								//
								//値を取り出す
								if (retResult.Equals(Return.retSuccess))
								{
									retResult = GetAttribute(xSenderNode, STR_ATTR_NAME, out strName);

								}
								if (retResult.Equals(Return.retSuccess))
								{
									retResult = GetAttribute(xSenderNode, STR_ATTR_EMAIL_ADDR, out strEmailAddr);
								}
								if (retResult.Equals(Return.retSuccess))
								{
									retResult = GetAttribute(xSenderNode, STR_ATTR_NOTESID, out strNotesId);
								}
								if (retResult.Equals(Return.retSuccess))
								{
									retResult = GetAttribute(xSenderNode, STR_ATTR_NOTES_ADDR_BOOK, out strNotesAddrBook);
								}
								if (retResult.Equals(Return.retSuccess))
								{
									retResult = GetAttribute(xSenderNode, STR_ATTR_PROF, out strProf);
								}

							}
							break;
						// For FTP every sender goes to the FTP lists, and only name and profile
						// are read, so the address stays empty.
						case SEND_FTP:
							xToCcBccList = xRuleNode.SelectNodes(XPATH_FTP_RECEIVER_FTPLIST);


							//
							//値を取り出す
							if (retResult.Equals(Return.retSuccess))
							{
								retResult = GetAttribute(xSenderNode, STR_ATTR_NAME, out strName);

							}
							if (retResult.Equals(Return.retSuccess))
							{
								retResult = GetAttribute(xSenderNode, STR_ATTR_PROF, out strProf);
							}
							break;
						default:
							break;
					}





					// A sender without a list or with a failed read is skipped; after a failed
					// read the check at the top of the loop then ends the loop.
					if ((null == xToCcBccList) || retResult.Equals(Return.retError))
					{
						continue;
					}

					//
					//リスト分回る
					foreach (XmlNode xToCcBccNode in xToCcBccList)
					{
						// Each list node matched by the XPath gets its own new entry built from
						// the same sender values.
						if (uiSendType == SEND_MAIL)
						{
							//
							//宛先情報型に戻して設定
							//ﾒｰﾙインスタンス生成
							CfgWfMailAddressInfo objMailInfo = new CfgWfMailAddressInfo();
							//
							//本番作成
							objMailInfo.strName = strName;
							objMailInfo.strEmailAddress = strEmailAddr;
							// Entry id and type are never read from the sender here, so they are
							// written empty.
							objMailInfo.strEntryId = strEntryId;
							objMailInfo.strNotesId = strNotesId;
							objMailInfo.strNotesAddressBook = strNotesAddrBook;
							objMailInfo.strType = strType;
							uint.TryParse(strProf, out uiProf);
							objMailInfo.uiProfile = uiProf;







							if ((xToCcBccNode != null))
							{
								retResult = CreateMailFtpInfo(xToCcBccNode, objMailInfo, true, ref odProfile);
							}
						}
						else if (uiSendType == SEND_FTP)
						{
							//
							//宛先情報型に戻して設定
							//FTPインスタンス生成
							CfgWfFTPInfo objFtpInfo = new CfgWfFTPInfo();
							//
							//本番作成
							objFtpInfo.strName = strName;
							// strAddress is never assigned in this method, so the FTP address is
							// empty.
							objFtpInfo.strAddress = strAddress;
							uint.TryParse(strProf, out uiProfFtp);
							objFtpInfo.uiProfile = uiProfFtp;


							if (xToCcBccNode != null)
							{
								retResult = CreateMailFtpInfo(xToCcBccNode, objFtpInfo, true, ref odProfile);
							}
						}

						// The first failed entry ends the loop over list nodes.
						if (Return.retError.Equals(retResult))
						{
							break;
						}
					}
				}
			}
			else
			{
				retResult = Return.retError;
			}










			 // 戻り値
			return retResult;
		}


		/// <summary>
		/// 配布存在するはずのノードを取ってくる
		/// </summary>
		/// <param name="xRuleNode">ﾙｰﾙﾉｰﾄﾞ</param>
		/// <returns>処理結果</returns>
		private Return GetOrCreateUnderRoutingRuleNode(XmlNode xRuleNode, ref OdProfileData odProfile)
		{
			// Makes sure a rule node has its email, FTP, mail receiver and FTP receiver elements,
			// adding only the ones that are missing.
			Return retResult = Return.retSuccess;







			// A null rule node returns success without doing anything; otherwise the four checks
			// run in order and each runs only while all earlier steps succeeded, which keeps the
			// mail receiver ahead of the FTP receiver that CreateReceiver places after it.
			if (xRuleNode != null)
			{
				//
				//ﾙｰﾙﾉｰﾄﾞﾋ下にﾒｰﾙドレスは存在する？
				if ((xRuleNode.SelectNodes(STR_LTD_NAME_EMAIL).Count == 0) && retResult.Equals(Return.retSuccess))
				{
					//ﾒｰﾙインスタンス生成
					CfgWfMailAddressInfo objMailInfo = new CfgWfMailAddressInfo();
					//
					//本番作成
					objMailInfo.strEmailAddress = string.Empty;
					// The placeholder email entry has every field empty and profile 0; with
					// bRepetition false it goes before the destination folder element.
					objMailInfo.strEntryId = string.Empty;
					objMailInfo.strName = string.Empty;
					objMailInfo.strNotesAddressBook = string.Empty;
					objMailInfo.strNotesId = string.Empty;
					objMailInfo.strType = string.Empty;
					objMailInfo.uiProfile = 0;

					//
					//ﾉｰﾄﾞを作成
					retResult = CreateMailFtpInfo(xRuleNode, objMailInfo, false, ref odProfile);
				}

				//
				//ﾙｰﾙﾉｰﾄﾞﾋ下にＦＴＰﾄﾞレスは存在する？
				if ((xRuleNode.SelectNodes(STR_LTD_NAME_FTP).Count == 0) && retResult.Equals(Return.retSuccess))
				{
					//FTPインスタンス生成
					CfgWfFTPInfo objFtpInfo = new CfgWfFTPInfo();
					//
					//本番作成
					objFtpInfo.strAddress = string.Empty;
					objFtpInfo.strName = string.Empty;
					// The placeholder FTP entry likewise has empty fields and profile 0.
					objFtpInfo.uiProfile = 0;

					//
					//ﾉｰﾄﾞを作成
					retResult = CreateMailFtpInfo(xRuleNode, objFtpInfo, false, ref odProfile);
				}



				//
				//ﾙｰﾙﾉｰﾄﾞ配下に受信者リスト(ﾒｰﾙ)は存在する？
				if ((xRuleNode.SelectNodes(STR_LTD_NAME_MAIL_RECV).Count == 0) && retResult.Equals(Return.retSuccess))
				{
					//
					//ﾉｰﾄﾞ作成
					retResult = CreateReceiver(xRuleNode, XPATH_MAIL_RECEIVER, ref odProfile);
				}


				//
				//ﾙｰﾙﾉｰﾄﾞ配下に受信者リスト(ＦＴＰ)は存在する？
				if ((xRuleNode.SelectNodes(STR_LTD_NAME_FTP_RECV).Count == 0) && retResult.Equals(Return.retSuccess))
				{
					//
					//ﾉｰﾄﾞ作成
					retResult = CreateReceiver(xRuleNode, XPATH_FTP_RECEIVER, ref odProfile);
				}
			}













			 // 戻り値
			return retResult;
		}


		/// <summary>
		/// フォルダ属性ファイル取得メソッド
		/// </summary>
		/// <param name="clsFolder"></param>
		/// <returns></returns>
		protected bool GetFolderAttribute(ref CfgFdFolder clsFolder)
		{
			// Reads the folder's attribute file and sets the encryption and ownership flags on
			// clsFolder; it returns false only when the file exists but cannot be loaded.
			string strPhysicalPath;




			// An empty path is treated as success and leaves the flags untouched.
			if (string.IsNullOrEmpty(clsFolder.strPath))
			{
				return true;
			}




			// When A2D cannot convert the path, the stored path is used as it is.
			if (!A2D(clsFolder.strPath, out strPhysicalPath))
			{
				strPhysicalPath = clsFolder.strPath;
			}




			// The attribute file sits in the folder directory under the name cstrFolderAttriFile;
			// if it is missing the flags stay as they were and true is returned.
			string strAttriFile = System.IO.Path.Combine(strPhysicalPath, cstrFolderAttriFile);
			//
			//存在している？
			if (!System.IO.File.Exists(strAttriFile))
			{
				return true;
			}




			XmlDocument objDocument = new XmlDocument();
			OptionXML.OptionXml objXmlManager = new OptionXML.OptionXml(strAttriFile);




			// A load failure is the only case that returns false.
			if (!objXmlManager.FileLoad(out objDocument))
			{
				return false;
			}

			//
			//暗号化属性の取得
			XmlNode node = objDocument.SelectSingleNode(cstrEncryptionXPath);

			// Only the presence of the node matters: any match sets the flag to 1, no match sets
			// 0; its content is not read.
			if (node != null)
			{
				clsFolder.uiEncryption = 1;
			}
			else
			{ 
				clsFolder.uiEncryption = 0;
			}

			//
			//ｵｰﾅｰｼｯﾌﾟ情報の取得
			node = objDocument.SelectSingleNode(cstrOwnershipXPath);

			// Ownership follows the same presence rule as encryption.
			if (node != null)
			{
				clsFolder.uiOwnership = 1;
			}
			else
			{
				clsFolder.uiOwnership = 0;
			}


			return true;
		}



















		/// <summary>
		/// 汎用管理クラス用メール情報変換処理
		/// </summary>
		/// <param name="strSourceXPath"></param>
		/// <param name="strDestinationXPath"></param>
		/// <param name="strEMailProfileXPath"></param>
		internal void ConvertPreferenceMailAddressInfo(string strSourceXPath, string strDestinationXPath, string strEMailProfileXPath)
		{

			//
			//処理チェック
			if ((string.IsNullOrEmpty(strSourceXPath)) || (string.IsNullOrEmpty(strDestinationXPath)))
			{
				// Converts a semicolon-separated address text found at strSourceXPath in
				// odAppliData into address elements appended under the node at
				// strDestinationXPath.
				return;
			}

			// A missing odAppliData, missing node or empty source text ends the method silently
			// with nothing changed.
			if (null == odAppliData)
			{
				return;
			}

			//
			//"<アドレス情報とる>"
			System.Xml.XmlNode nodSourceValue = odAppliData.getXmlNode(strSourceXPath);

			if (null == nodSourceValue)
			{
				return;
			}


			//
			//"<アドレス情報入れ>"
			System.Xml.XmlNode nodDestinationValue = odAppliData.getXmlNode(strDestinationXPath);

			if (null == nodDestinationValue)
			{
				return;
			}


			System.Xml.XmlNode nodEMailProfileValue = odAppliData.getXmlNode(strEMailProfileXPath);

			if (null == nodEMailProfileValue)
			{
				return;
			}


			//
			//データ取得
			string strMailAddrBefore = nodSourceValue.InnerText;

			if (string.IsNullOrEmpty(strMailAddrBefore))
			{
				return;
			}


			//
			//メールアドレス文字列のセミコロン区切り文字列分割
			char[] separator = { ';' };
			// Splitting keeps empty pieces, so "a@x;" also yields an empty last piece, which
			// becomes an element with empty name and address.
			string[] strMailAddrBeforeArray = strMailAddrBefore.Split(separator);


			System.Xml.XmlElement xmlEle;

			int nCount_first;
			int nCount_last;
			string strAddress;
			string strName;

			foreach (string strMailAddrBeforeSingle in strMailAddrBeforeArray)
			{
				xmlEle = odAppliData.XML.CreateElement(strUsrMailAddressInfoXPath);


				// The last "(" and the last ")" are located separately; unlike
				// GetNameAndEmailAddress, the piece need not end in ")".
				nCount_first = strMailAddrBeforeSingle.LastIndexOf("(");
				nCount_last = strMailAddrBeforeSingle.LastIndexOf(")");

				strAddress = string.Empty;
				strName = string.Empty;

				// Without both parentheses in order, the whole piece is taken as the address and
				// the name stays empty.
				if ((nCount_first == -1) || (nCount_last == -1) || (nCount_first > nCount_last))
				{
					strAddress = strMailAddrBeforeSingle;
				}
				else
				{
					strAddress = strMailAddrBeforeSingle.Substring(nCount_first + 1, nCount_last - nCount_first - 1);
					strName = strMailAddrBeforeSingle.Substring(0, nCount_first);
				}

				xmlEle.SetAttribute("name", strName);
				xmlEle.SetAttribute(strUsrEMailAddressXPath, strAddress);
				xmlEle.SetAttribute(strUsrEntryIdXPath, "");
				xmlEle.SetAttribute(strUsrNotesIdXPath, "");
				xmlEle.SetAttribute(strUsrNotesAddressBookXPath, "");
				xmlEle.SetAttribute("type", "");
				// Every element gets the same profile text, taken from the node at
				// strEMailProfileXPath.
				xmlEle.SetAttribute("profile", nodEMailProfileValue.InnerText);

				// Elements are appended in the order the pieces appear in the source text.
				nodDestinationValue.AppendChild(xmlEle);
			}

		}



		/// <summary>
		/// 汎用管理クラス用FTP情報変換処理
		/// </summary>
		/// <param name="strSourceXPath"></param>
		/// <param name="strDestinationXPath"></param>
		internal void ConvertPreferenceFTPProfileInfo(string strSourceXPath, string strDestinationXPath)
		{
			//
			//処理チェック
			if ((string.IsNullOrEmpty(strSourceXPath)) || (string.IsNullOrEmpty(strDestinationXPath)))
			{
				// Adds one FTP element under the destination node when the source node holds a
				// nonzero profile number.
				return;
			}

			if (null == odAppliData)
			{
				return;
			}


			//
			//値取得
			System.Xml.XmlNode nodSourceValue = odAppliData.getXmlNode(strSourceXPath);
			// Both nodes are looked up first; a missing one ends the method with nothing changed.
			System.Xml.XmlNode nodDestinationValue = odAppliData.getXmlNode(strDestinationXPath);




			//
			//チェック
			if ((null == nodSourceValue) || (null == nodDestinationValue))
			{
				return;
			}


			//
			//値取得
			uint uiProfile = 0;
			// Text that is not a number parses to 0 and so adds nothing, the same as an explicit
			// 0.
			uint.TryParse(nodSourceValue.InnerText, out uiProfile);


			//
			//チェック
			if (uiProfile == 0)
			{
				return;
			}


			//
			//設定
			System.Xml.XmlElement xmlEle = odAppliData.XML.CreateElement(strUsrFTPInfoXPath);
			// The element gets empty name and address; only the profile is carried over.
			xmlEle.SetAttribute("name", "");
			xmlEle.SetAttribute("address", "");
			xmlEle.SetAttribute("profile", uiProfile.ToString());

			nodDestinationValue.AppendChild(xmlEle);

		}

















		/******************************************************************
		概要　:親がカスタムフォルダか判定する
		次項　:なし
		備考　:ＤＢとアクセスすので遅い。検索する場合は引数にフォルダ配列情報を渡す方が良い
		******************************************************************/
		protected bool GetParentOfCustomFolder(CfgFdFolder clsObj, out FolderType emParentFolder)
		{
			// Follows parent numbers through the custom folder list until it reaches one below
			// uiCustomFolderMinValue and returns it as a FolderType.
			System.Collections.ArrayList arrFolderList;
			uint uiParent;
			int nCnt;




			//
			//親フォルダが固定フォルダかをまずは判定します。
			emParentFolder = FolderType.None;
			// A parent number below uiCustomFolderMinValue is itself a fixed folder and is cast
			// straight to FolderType without fetching the list.
			if (clsObj.uiParent < uiCustomFolderMinValue)
			{
				//親は固定フォルダです。
				emParentFolder = (FolderType)clsObj.uiParent;
				return true;
			}
			

			//
			//カスタムフォルダ一覧を取得します。
			if (GetCfgFdCustomFolderList(out arrFolderList) != Return.retSuccess)
			{
				return false;
			}
				

			//
			//親フォルダを設定します。
			uiParent = clsObj.uiParent;


			//
			//無限ループします。
			nCnt = 0;
			// The list is scanned for the entry whose uiType equals the current parent; on a match
			// that is not fixed, the scan restarts at index 0 with that entry's parent, so entries
			// 105 with parent 101 and 101 with parent 2 lead to folder 2 when 2 is below the
			// minimum.
			while (nCnt < arrFolderList.Count)
			{
				CfgFdFolder clsDatas = (CfgFdFolder)arrFolderList[nCnt];
				if (uiParent != clsDatas.uiType)
				{
					//
					//自分自身でなかったら次のデータをみます。
					nCnt = nCnt + 1;
				}
				else
				{
					//
					//親はclsDataのuiParentです！
					if (clsDatas.uiParent < uiCustomFolderMinValue)
					{
						//
						//親は固定フォルダです。
						emParentFolder = (FolderType)clsDatas.uiParent;
						return true;
					}
					else
					{
						//
						//さらに、自分の親をさがしにいく
						uiParent = clsDatas.uiParent;

						//
						//カウントを初期化します。
						nCnt = 0;
					}	
				}
			}


			// If no entry matches the current parent, the scan runs off the end and true is
			// returned with emParentFolder still None.
			return true;
		}


		/******************************************************************
		概要　:フォルダの親が固定フォルダなら固定フォルダを返す。再帰的にたどう事をしない事で、オーバーヘッドを回避する。
		次項　:なし
		備考　:
		******************************************************************/
		protected bool GetParentOfCustomFolder(CfgFdFolder clsObj, System.Collections.ArrayList arrFolderList, out FolderType emParentFolder)
		{
			// Same walk as the other overload, but it uses the folder list passed in instead of
			// fetching one.
			emParentFolder = FolderType.None;

			//
			//親が固定フォルダなら返す。それ以外は次のステップへ
			if (clsObj.uiParent < uiCustomFolderMinValue)
			{
				emParentFolder = (FolderType)clsObj.uiParent;
				return true;
			}
		

			//
			//操作用リストを作成	
			List<uint> arrTypeValue = new List<uint>(arrFolderList.Count);
			List<uint> arrParent = new List<uint>(arrFolderList.Count);
			// Types and parents are copied into two parallel lists, so an index found for a type
			// gives that folder's parent at the same index.
			foreach(CfgFdFolder objFolder in arrFolderList)
			{
				arrTypeValue.Add(objFolder.uiType);
				arrParent.Add(objFolder.uiParent);			
			}


			//
			//親フォルダを設定します。
			uint uiTargetFolderType = clsObj.uiParent;


			
			//
			//固定フォルダに辿り着くまで親をたどる
			uint uiWorkTarget = 0;
			int nFindResult = 0;

			for(bool search = true;search;)
			{
				// IndexOf returns the first entry with the current type, so with duplicate types
				// the earliest one is followed.
				nFindResult = arrTypeValue.IndexOf(uiTargetFolderType);
				if(nFindResult != -1)
				{
					uiWorkTarget = arrParent[nFindResult];
					if(uiWorkTarget < uiCustomFolderMinValue)
					{
						emParentFolder = (FolderType)uiWorkTarget;
						search = false ;
					}
					else
					{
						uiTargetFolderType = uiWorkTarget;					
					}
				}
				else
				{
					// A parent missing from the list returns false here, whereas the other
					// overload returns true with None.
					return false ;
				}
			}
			// Reached only after a fixed parent has been stored in emParentFolder.
			return true;
		}
	}
}
