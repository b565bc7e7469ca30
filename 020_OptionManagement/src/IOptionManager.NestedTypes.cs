/*
 * Extends IOptionManager with config-file upgrade steps and with structures laid out for native
 * interop. UpdatePreferenceFile_1_0_3_0 first adds any missing mail-address and FTP-profile child
 * elements to odAppliData, taking only the element name from odDefaultAppliData. It then runs
 * conversion helpers for module codes 1 and 2 and records the new version. OptionManagerGetCfgDM
 * wraps a given OdProfileData in DM mode, so the static helpers in OptionManagerUpdate109 can read
 * author and worktype settings from that profile and fill empty primary nodes for two device
 * types. SHARE_INFO_2 and NETRESOURCE mirror native records field by field.
 */
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using DSS.DSSLogger;

namespace OptionManagement
{
	public partial class IOptionManager
	{
		/// <summary> ユーザーカスタムフォルダアイコンの ID 最大値 </summary>
		private uint uiCustomFolderMax			= 9000;	
		
		/// <summary> アプリケーションカスタムフォルダアイコンの ID 最大値 </summary>
		private uint uiAppliCustomFolderMax		= 3000;

		/// <summary> ユーザーカスタムフォルダアイコン最小値 </summary>
		private uint uiCustomFolderMinValue		= 1000;
		#region DSWManager コンフィグファイル 1.0.2.0 更新 内部クラス

		/// <summary>
		/// OptionManager 内部クラスからのみアクセス可能な特殊クラス<br>
		/// DISM 用 OptionManager を作成する</br>
		/// </summary>
		private class OptionManagerGetCfgDM : OptionManager
		{
			/// <summary>
			/// DISM 用 OptionManager のコンストラクタ
			/// </summary>
			/// <param name="pd">設定ファイルデータ</param>
			public OptionManagerGetCfgDM(OdProfileData pd)
			{
				// The instance carries only the supplied profile and the DM module type; the
				// upgrade helpers below create it solely to call its GetCfgWf methods on that
				// profile.
				odProfileData = pd;
				emSysMode_ = ModuleType.typeDM;
				// Stores the enum's numeric value, so the mode and model type always agree.
				uiModelType_ = (uint)emSysMode_;
			}
		}
		#endregion
		#region DSWManager コンフィグファイル 1.0.4.0 更新
		/// <summary>
		/// Both XML documents must be loaded; otherwise the step fails before changing anything and
		/// profileVersion keeps its value.
		/// </summary>
		protected Return UpdatePreferenceFile_1_0_3_0(ref string profileVersion)
		{
			if(odDefaultAppliData == null || odAppliData == null)
				return Return.retError;

			try
			{
				// The three lists are parallel: index i of each describes one element, namely the
				// child XPath to ensure, the parent-section format string, and the sibling to
				// insert after. For example, index 2 pairs the bcc address XPath with the e-mail
				// section and the bcc anchor.
				ArrayList updateXPathInfo = new ArrayList();
				updateXPathInfo.Add(strUsrToMailAddressXPath);		//		<to></to>
				updateXPathInfo.Add(strUsrCcMailAddressXPath);		//		<cc></cc>
				updateXPathInfo.Add(strUsrBccMailAddressXPath);		//		<bcc></bcc>
				updateXPathInfo.Add(strUsrFTPProfileListXPath);		//		<profile></profile>

				ArrayList defaultXPathForInsertInfo = new ArrayList();
				defaultXPathForInsertInfo.Add(strUsrSendViaEmailXPath);	//		<to></to>
				defaultXPathForInsertInfo.Add(strUsrSendViaEmailXPath);	//		<cc></cc>
				defaultXPathForInsertInfo.Add(strUsrSendViaEmailXPath);	//		<bcc></bcc>
				defaultXPathForInsertInfo.Add(strUsrSendViaFTPXPath);	//		<profile></profile>

				ArrayList insertPointXPath = new ArrayList();
				insertPointXPath.Add(strUsrToXPath);					//		<to>	
				insertPointXPath.Add(strUsrCcXPath);					//		<cc>	
				insertPointXPath.Add(strUsrBccXPath);					//		<bcc>	
				// The FTP anchor is a relative name, joined to the section path with "/" below.
				insertPointXPath.Add("profile");						//		<profile>	

				// Two passes, with module codes 1 and 2 substituted into each section format
				// string.
				for(int idxModule = 0; idxModule < 2 ; idxModule ++)
				{
					int iModuleCode = idxModule + 1;
					for(int idxXPath = 0; idxXPath < updateXPathInfo.Count; idxXPath ++)
					{
						string strUpdateModuleXPath = string.Format((string)defaultXPathForInsertInfo[idxXPath], iModuleCode.ToString());

						string strChildSectionXPath = strUpdateModuleXPath + (string)updateXPathInfo[idxXPath];
						XmlNode xmlChildDefault = odDefaultAppliData.getXmlNode(strChildSectionXPath);
						// A child is added only when the default has it and the user data lacks
						// it, so running the step again adds no duplicates.
						if((xmlChildDefault != null) && (odAppliData.getXmlNode(strChildSectionXPath) == null))
						{
							XmlNode xmlUpdopModuleSection = odAppliData.getXmlNode(strUpdateModuleXPath);
							if(xmlUpdopModuleSection != null)
							{
								//InsertBefore、InsertAfter エラー回避のため
								string strInsertReferencePointXPath = strUpdateModuleXPath + "/" + (string)insertPointXPath[idxXPath];
								// If the anchor sibling is missing, the child is skipped rather
								// than placed elsewhere.
								XmlNode xmlInsertReferencePoint = odAppliData.getXmlNode(strInsertReferencePointXPath);
								if(xmlInsertReferencePoint != null)
								{
									// Creates an empty element: only the name comes from the
									// default, and none of its content or attributes.
									XmlElement xmlChild = odAppliData.XML.CreateElement(xmlChildDefault.Name);												
									// A null result ends the whole step with an error, and
									// elements inserted at earlier indices stay in odAppliData.
									if(xmlUpdopModuleSection.InsertAfter(xmlChild, xmlInsertReferencePoint) == null)
									{
										return Return.retError;
									}
								}
							}
						}
					}

					// Once the structure is in place, the to, cc and bcc nodes are each converted
					// into their mail-address child, and all three calls share one profile XPath
					// per module.
					string strUpdopXPath = string.Format(strUsrSendViaEmailXPath, iModuleCode.ToString());
					string strChildXPath = strUpdopXPath + strUsrToXPath;
					string strUpdXPath = strUpdopXPath + strUsrToMailAddressXPath;
					string strUpdProfileXPath = string.Format(strUsrSendViaEmailProfieXPath, iModuleCode.ToString());
					ConvertPreferenceMailAddressInfo(strChildXPath, strUpdXPath, strUpdProfileXPath);

					strChildXPath = strUpdopXPath + strUsrCcXPath;
					strUpdXPath = strUpdopXPath + strUsrCcMailAddressXPath;
					ConvertPreferenceMailAddressInfo(strChildXPath, strUpdXPath, strUpdProfileXPath);

					strChildXPath = strUpdopXPath + strUsrBccXPath;
					strUpdXPath = strUpdopXPath + strUsrBccMailAddressXPath;
					ConvertPreferenceMailAddressInfo(strChildXPath, strUpdXPath, strUpdProfileXPath);

					strUpdopXPath = string.Format(strUsrSendViaFTPXPath, iModuleCode.ToString());
					// For FTP, the literal "/profile" node is the source and the profile-list
					// XPath is the target.
					strChildXPath = strUpdopXPath + "/profile";
					strUpdXPath = strUpdopXPath + strUsrFTPProfileListXPath;
					ConvertPreferenceFTPProfileInfo(strChildXPath, strUpdXPath);
				}
			}
			catch
			{
				// Any exception returns an error before the version is changed.
				return Return.retError;
			}
			// The version is set only after both modules finish; the new value goes back through
			// the ref parameter and into the file via SetPreferenceVersion.
			profileVersion = "1.0.5.0";
			SetPreferenceVersion(profileVersion);

			return Return.retSuccess;
		}
		#endregion
		#region DSWManager コンフィグファイル 1.0.9.0 更新 コールドストーンクラス

		/// <summary>
		/// OptionManager 内部クラスからのみアクセス可能な特殊クラス<br>
		/// コンフィグファイル 1.0.9.0 更新処理を行う</br>
		/// </summary>
		private class OptionManagerUpdate109
		{
			/// <summary>
			/// config1.0.8 ⇒ config1.0.9 切り替え時、
			/// 登録されている dispREC．Author レジストリの AuthorList/PrimaryAuthor の値が空だったら ファイル．Author の値を入れることをする
			/// </summary>
			/// <param name="odProfile">OdProfile のデータ</param>
			/// <param name="odDefault">OdDefault のデータ</param>
			public static Return UpdateConfigFile_1_0_8_0ForDefaultAuthor(ref OdProfileData odProfile, OdDefaultData odDefault)
			{
				// Each early exit below returns success, because a missing or empty author list, a
				// first entry that is not a CfgWfAuthorID, or an empty ID means there is nothing
				// to copy.
				try
				{
					// ファイル （odProfile）→ DISM．Author レジストリの値を取得する
					OptionManagerGetCfgDM source = new OptionManagerGetCfgDM(odProfile);
					string strAuthorId = string.Empty;
					CfgWfAuthor cfgWfAuthorFile;

					source.GetCfgWfAuthor(out cfgWfAuthorFile);
					if((cfgWfAuthorFile == null) || (cfgWfAuthorFile.arrAuthorIDList == null))
					{
						return Return.retSuccess;
					}
				
					int iAuthorFileCnt = cfgWfAuthorFile.arrAuthorIDList.Count;
					if(iAuthorFileCnt == 0)
					{
						return Return.retSuccess;
					}
				
					// Only the first entry of the list is used as the value to copy.
					CfgWfAuthorID authorFile = cfgWfAuthorFile.arrAuthorIDList[0] as CfgWfAuthorID;
					if(authorFile == null)
					{
						return Return.retSuccess;
					}
					strAuthorId = authorFile.strId;

					if(string.IsNullOrEmpty(strAuthorId))
					{
						return Return.retSuccess;
					}

					// DISM．Author レジストリ（Moved to workflow 分） +（AuthorList→PrimaryAuthor）の値が入っていない場合は ファイル．Author の値を入れることをする
					// DISM．Author レジストリ（Start workflow 分） +（AuthorList→PrimaryAuthor）の値が入っていない場合は ファイル．Author の値を入れることをする
					for(int iSpecIdx = 0; iSpecIdx < 2; iSpecIdx++)
					{
						// Two device records are patched, one for each type string, both under the
						// strDm system.
						string strDevType = (iSpecIdx == 0)?"DS-3400"  :"DS-5000/5000iD" ;
						string strDevSys = strDm;
						string strDevRec = string.Format(strDvDeviceRecXPath, strDevSys, strDevType, "7");
					
						string strNodePath = strDevRec + @"/AuthorList/PrimaryAuthor";

						XmlNode xmlNodeForPrimaryAuthor = odProfile.getXmlNode(strNodePath);
						// Non-empty values are kept, and a missing node is not created; only an
						// existing empty node is filled. The change is made in odProfile in place.
						if((xmlNodeForPrimaryAuthor != null) && string.IsNullOrEmpty(xmlNodeForPrimaryAuthor.InnerText))
						{
							xmlNodeForPrimaryAuthor.InnerText = strAuthorId;
						}
					}
				}
				catch
				{
					// Any exception becomes an error, and nodes filled before it stay changed.
					return Return.retError;
				}
				
				return Return.retSuccess;
			}

			/// <summary>
			/// config1.0.8 ⇒ config1.0.9 切り替え時、
			/// 登録されている dispREC．Worktype レジストリの WorktypeList/PrimaryWorktype の値が空だったら ファイル．Worktype の値を入れることをする
			/// </summary>
			/// <param name="odProfile">OdProfile のデータ</param>
			/// <param name="odDefault">OdDefault のデータ</param>
			public static Return UpdateConfigFile_1_0_8_0ForDefaultWorktype(ref OdProfileData odProfile, OdDefaultData odDefault)
			{
				// Follows the author step exactly, but uses the worktype settings and a different
				// third format argument.
				try
				{
					// ファイル （odProfile）→ DISM．workype レジストリの値を取得する
					OptionManagerGetCfgDM source = new OptionManagerGetCfgDM(odProfile);
					string strWorktypeId = string.Empty;
					CfgWfWorktype cfgWfWorktypeFile;

					source.GetCfgWfWorktype(out cfgWfWorktypeFile);
					if((cfgWfWorktypeFile == null) || (cfgWfWorktypeFile.arrWorktypeIDList == null))
					{
						return Return.retSuccess;
					}
				
					int iWorktypeFileCnt = cfgWfWorktypeFile.arrWorktypeIDList.Count;
					if(iWorktypeFileCnt == 0)
					{
						return Return.retSuccess;
					}
				
					// As with authors, only the first listed worktype is copied.
					CfgWfWorktypeID worktypeFile = cfgWfWorktypeFile.arrWorktypeIDList[0] as CfgWfWorktypeID;
					if(worktypeFile == null)
					{
						return Return.retSuccess;
					}
					strWorktypeId = worktypeFile.strId;

					if(string.IsNullOrEmpty(strWorktypeId))
					{
						return Return.retSuccess;
					}

					// DISM．workype レジストリ（Moved to workflo 分） +（WorktypeList→PrimaryWorktype）の値が入っていない場合は ファイル．Worktype の値を入れることをする
					// DISM．workype レジストリ（Start workflow 分） +（WorktypeList→PrimaryWorktype）の値が入っていない場合は ファイル．Worktype の値を入れることをする
					for(int iSpecIdx = 0; iSpecIdx < 2; iSpecIdx++)
					{
						string strDevType = (iSpecIdx == 0)?"DS-3400"  :"DS-5000/5000iD" ;
						string strDevSys = strDm;
						string strDevRec = string.Format(strDvDeviceRecXPath, strDevSys, strDevType, "8");
					
						string strNodePath = strDevRec + @"/WorktypeList/PrimaryWorktype";

						XmlNode xmlNodeForPrimaryWorktype = odProfile.getXmlNode(strNodePath);
						// Same rule: fill only an existing node whose text is empty.
						if((xmlNodeForPrimaryWorktype != null) && string.IsNullOrEmpty(xmlNodeForPrimaryWorktype.InnerText))
						{
							xmlNodeForPrimaryWorktype.InnerText = strWorktypeId;
						}
					}
				}
				catch
				{
					return Return.retError;
				}
				
				return Return.retSuccess;
			}
		}
		#endregion

		/// <summary>
		/// Sequential layout with Unicode strings marshaled as wide-char pointers; the fields must
		/// stay in this order and keep these types to match the native record.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal
		struct SHARE_INFO_2
		{
			[MarshalAs(UnmanagedType.LPWStr)] 		
			public string shi2_netname;
			public uint   shi2_type;
			[MarshalAs(UnmanagedType.LPWStr)] 		
			public string shi2_remark;
			public uint   shi2_permissions;
			public uint   shi2_max_uses;
			public uint   shi2_current_uses;
			[MarshalAs(UnmanagedType.LPWStr)] 
			public string shi2_path;
			[MarshalAs(UnmanagedType.LPWStr)] 
			public string shi2_passwd;
		}
		/// <summary>
		/// CharSet.Auto lets the string fields marshal as Unicode or ANSI depending on the
		/// platform; the field order must match the native structure.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct NETRESOURCE
		{
			public uint dwScope;
			public uint dwType;
			public uint dwDisplayType;
			public uint dwUsage;
			public string lpLocalName;
			public string lpRemoteName;
			public string lpComment;
			public string lpProvider;
		}
	}
}
