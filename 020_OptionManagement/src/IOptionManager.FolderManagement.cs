/*
 * Manages folder entries and e-mail and FTP profile entries inside the XML option data held by
 * this partial class, and resolves folder paths to decide whether they lie on a network drive. The
 * Create methods build detached objects, either from the folder template in odDefaultData or from
 * an inline profile skeleton, and pick the lowest free folder type or profile id. The Add methods
 * copy those objects into odProfileData and encrypt non-empty passwords with Cryptogram. The
 * Remove methods delete nodes by type or id. Folder add and remove also mirror a folder into the
 * other module section when its parent maps to a linked folder type.
 */
using System;
using System.Collections;
using System.CodeDom;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

using System.Xml;


namespace OptionManagement {
	public partial class IOptionManager {

		#region フォルダ管理

		#region Create Method
		/// <summary>
		/// フォルダ情報クラスの作成
		/// </summary>
		/// <param name="clsObj">フォルダ情報クラス</param>
		/// <returns>処理結果</returns>
		public Return CreateCfgFdFolder(out CfgFdFolder clsObj) {
			// CfgFdFolderクラスの作成を通知する。
			if (odDefaultData == null ) {
				// Without default data there is no folder template, so the out object is null and
				// an error is returned.
				clsObj = null;
				return Return.retError;
			}

			// The section is chosen by uiModelType: 1 selects strDm and any other value selects
			// strTm.
			string strXPath = string.Format(
						strFdFolderListXPath,
						uiModelType == 1 ? strDm : strTm
					);

			// This node is the folder template. Each new folder gets its own copy of it further
			// down.
			XmlNode xn = odDefaultData.getXmlNode(strXPath);
			if (xn == null) {
				clsObj = null;
				return Return.retError;
			}

			// 1000 stays the result when the custom list comes back null, because the free-type
			// search below then never runs.
			uint uiType = 1000;
			ArrayList lstFolderCustom = new ArrayList();
			// The return value is not checked; only the null test on the list decides whether the
			// limit checks and type search happen.
			GetCfgFdCustomFolderList(out lstFolderCustom);
			if (lstFolderCustom != null) {

				//カスタムフォルダ数は
				// カスタムフォルダ数が最大数に達しているかチェック
				if ((UInt32)lstFolderCustom.Count == uiCustomFolderMax) {
					// Reached when the number of existing custom folders, across every mode's
					// range, equals uiCustomFolderMax.
					clsObj = null;
					return Return.retError;
				}
				//--- カスタムフォルダのタイプを取得する処理 ---
				UInt32 uiMinId = 1000;
				// Type ranges by emSysMode_: DM 1000–3999, TM 4000–6999, MT 7000–9999. Any other
				// mode keeps the full 1000–9999.
				UInt32 uiMaxId = 9999;
				UInt32 uiCustomCount = 0;
				if (emSysMode_ == ModuleType.typeDM) {
					uiMinId = 1000;
					uiMaxId = 3999;
				} else if (emSysMode_ == ModuleType.typeTM) {
					uiMinId = 4000;
					uiMaxId = 6999;
				} else if (emSysMode_ == ModuleType.typeMT) {
					uiMinId = 7000;
					uiMaxId = 9999;
				}
				// htType holds every existing custom type, including types outside this mode's
				// range, so the search below skips any occupied value.
				Hashtable htType = new Hashtable();
				foreach (CfgFdFolder clsFolder in lstFolderCustom) {
					if (clsFolder.uiType >= uiMinId && clsFolder.uiType <= uiMaxId) {
						uiCustomCount++;
					}
					htType.Add(clsFolder.uiType, clsFolder);
				}
				// The per-mode limit counts only folders whose type falls in this mode's range,
				// and compares that count with uiAppliCustomFolderMax.
				if (uiCustomCount > uiAppliCustomFolderMax) {
					clsObj = null;
					return Return.retError;
				}
				// Takes the lowest free type in the range. Example: in TM mode with existing types
				// 4000, 4001 and 4003, i stops at 4002. If every value is taken, uiType keeps its
				// initial 1000.
				for (uint i = uiMinId; i <= uiMaxId; i++) {
					if (htType.ContainsKey(i) == false) {
						uiType = i;
						break;
					}
				}

			}


			// Reparsing the template's OuterXml into a new document means edits to the new object
			// do not reach odDefaultData.
			XmlDocument odd = new XmlDocument();
			odd.LoadXml(xn.OuterXml);

			clsObj = new CfgFdFolder(odd);
			// uiType is assigned after InitCustomData, so the chosen type is the value the object
			// carries on return.
			clsObj.InitCustomData((ModuleType)uiModelType);
			clsObj.uiType = uiType;
			return Return.retSuccess;
		}

		/// <summary>
		/// フォルダ情報クラスの作成
		/// </summary>
		/// <param name="intCount">カスタムフォルダの追加数</param>
		/// <param name="arrFolderList">追加したカスタムフォルダリスト</param>
		/// <returns>処理結果</returns>
		public Return CreateCfgFdFolders(int intCount, out ArrayList arrFolderList) {
			// CfgFdFolderクラスの作成を通知する。
			if (odDefaultData == null) {
				// The out list is null on every error return. On success it is a list, possibly
				// empty.
				arrFolderList = null;
				return Return.retError;
			}

			// The capacity is only a hint. The list can end up holding fewer than intCount
			// folders.
			arrFolderList = new ArrayList(intCount);

			string strXPath = string.Format(
						strFdFolderListXPath,
						uiModelType == 1 ? strDm : strTm
					);

			XmlNode xn = odDefaultData.getXmlNode(strXPath);
			if (xn == null) {
				arrFolderList = null;
				return Return.retError;
			}

			// The folders are built only inside the non-null branch below. A null custom list
			// therefore yields an empty list with retSuccess.
			uint uiType = 1000;
			ArrayList lstFolderCustom = new ArrayList();
			GetCfgFdCustomFolderList(out lstFolderCustom);
			if (lstFolderCustom != null) {

				//カスタムフォルダ数
				// カスタムフォルダ数が最大数に達しているかチェック
				if ((UInt32)lstFolderCustom.Count == uiCustomFolderMax) {
					// The same total-limit check as CreateCfgFdFolder. It is done once for the
					// whole batch, not per added folder.
					arrFolderList = null;
					return Return.retError;
				}
				//--- カスタムフォルダのタイプを取得する処理 ---
				UInt32 uiMinId = 1000;
				// The ranges per emSysMode_ are the same as in CreateCfgFdFolder.
				UInt32 uiMaxId = 9999;
				UInt32 uiCustomCount = 0;
				if (emSysMode_ == ModuleType.typeDM) {
					uiMinId = 1000;
					uiMaxId = 3999;
				} else if (emSysMode_ == ModuleType.typeTM) {
					uiMinId = 4000;
					uiMaxId = 6999;
				} else if (emSysMode_ == ModuleType.typeMT) {
					uiMinId = 7000;
					uiMaxId = 9999;
				}
				Hashtable htType = new Hashtable();
				foreach (CfgFdFolder clsFolder in lstFolderCustom) {
					if (clsFolder.uiType >= uiMinId && clsFolder.uiType <= uiMaxId) {
						uiCustomCount++;
					}
					htType.Add(clsFolder.uiType, clsFolder);
				}
				// The per-mode count covers only folders that already exist, not the ones this
				// call is about to create.
				if (uiCustomCount > uiAppliCustomFolderMax) {
					arrFolderList = null;
					return Return.retError;
				}

				//カスタムフォルダ数
				for (int i = 0; i < intCount; i++) {
					// break_flg records whether a free type was found. When the range is exhausted
					// nothing is added for that round.
					bool break_flg = false;
					for (uint j = uiMinId; j <= uiMaxId; j++) {
						// Each new type goes into htType at the end of the round, so the next
						// round finds the next gap. Example: DM with existing 1000 and 1002 and
						// intCount 3 gives 1001, 1003 and 1004.
						if (htType.ContainsKey(j) == false) {
							uiType = j;
							break_flg = true;
							break;
						}
					}
					if (break_flg == true) {
						// Every folder gets a fresh copy of the template, so the returned objects
						// share no XML.
						XmlDocument odd = new XmlDocument();
						odd.LoadXml(xn.OuterXml);

						CfgFdFolder clsFolder = new CfgFdFolder(odd);
						clsFolder.InitCustomData((ModuleType)uiModelType);
						clsFolder.uiType = uiType;
						arrFolderList.Add(clsFolder);
						// Registering the new type here prevents the following round from handing
						// out the same type again.
						htType.Add(uiType, clsFolder);
					}
				}
			}
			return Return.retSuccess;
		}


		/// <summary>
		/// メールプロファイル情報クラスの作成
		/// </summary>
		/// <param name="clsObj">メールプロファイル情報クラス</param>
		/// <returns>処理結果</returns>
		public Return CreateCfgMfEmailProfile(out CfgMfEmailProfile clsObj) {
			// Set first so that every error path below returns a null object.
			clsObj = null;
			if (odDefaultData == null) {
				return Return.retError;
			}

			ArrayList arrProfile;
			// The existing profiles are needed both for the count limit and for finding a free id.
			if (GetCfgMfEmailProfileList(out arrProfile) != Return.retSuccess) {
				return Return.retError;
			}

			// プロファイル最大数
			if (arrProfile.Count >= 100) {
				// Profile ids run from 1 to 100, so at most 100 profiles can exist.
				return Return.retError;
			}

			// 使用していない番号を使用する。
			bool[] arrUse = new bool[100];
			arrUse.Initialize();
			// Ids are 1-based: the profile with id n marks slot n-1.
			foreach (CfgMfEmailProfile clsTmp in arrProfile) {
				arrUse[clsTmp.uiProfileId - 1] = true;
			}

			UInt32 i;
			// i stops at the first unused slot. Example: existing ids 1, 2 and 4 mark slots 0, 1
			// and 3, so i becomes 2 and uiId becomes 3.
			for (i = 0; i < 100; i++) {
				if (arrUse[i] == false) {
					break;
				}
			}
			UInt32 uiId = i + 1;

			// The profile skeleton is generated inline; odDefaultData above is only tested for
			// null.
			XmlDocument odd = CreateEmailProfileData(uiId);

			clsObj = new CfgMfEmailProfile(odd);
			return Return.retSuccess;
		}

		/// <summary>
		/// FTPプロファイル情報クラスの作成
		/// </summary>
		/// <param name="clsObj">FTPプロファイル情報クラス</param>
		/// <returns>処理結果</returns>
		public Return CreateCfgMfFTPProfile(out CfgMfFTPProfile clsObj) {
			// Same flow as CreateCfgMfEmailProfile, using the FTP profile list and skeleton.
			clsObj = null;
			if (odDefaultData == null) {
				return Return.retError;
			}

			ArrayList arrProfile;
			if (GetCfgMfFTPProfileList(out arrProfile) != Return.retSuccess) {
				return Return.retError;
			}

			// プロファイル最大数
			if (arrProfile.Count >= 100) {
				return Return.retError;
			}

			// 使用していない番号を使用する。
			bool[] arrUse = new bool[100];
			arrUse.Initialize();
			foreach (CfgMfFTPProfile clsTmp in arrProfile) {
				// Marks the slot of each existing FTP profile id, with id n in slot n-1.
				arrUse[clsTmp.uiProfileId - 1] = true;
			}

			UInt32 i;
			for (i = 0; i < 100; i++) {
				if (arrUse[i] == false) {
					break;
				}
			}
			// The lowest free slot plus one becomes the new id.
			UInt32 uiId = i + 1;

			XmlDocument odd = CreateFTPProfileData(uiId);

			clsObj = new CfgMfFTPProfile(odd);

			return Return.retSuccess;
		}

		/// <summary>
		/// メールプロファイルの初期データ作成
		/// </summary>
		/// <param name="uiId">プロファイルID</param>
		/// <returns>メールプロファイルの初期データ</returns>
		private XmlDocument CreateEmailProfileData(UInt32 uiId) {
			// Builds a default e-mail profile document whose root carries default="0" and the
			// given id. The child elements carry empty group and fixed attributes.
			XmlDocument odd = new XmlDocument();
			StringBuilder sbd = new StringBuilder(string.Empty);
			sbd.AppendFormat(@"<Profile default=""0"" id=""{0}"">", uiId);
			sbd.Append(@"<Protocol></Protocol><ProfileName group="""" fixed=""""></ProfileName><UserName group="""" fixed=""""/><Address group="""" fixed=""""/><ServerInformation group="""" fixed=""""><Incomming/><Outgoing/></ServerInformation><AccountName group="""" fixed=""""/><Password group="""" fixed=""""/><ServiceProvider group="""" fixed=""""/><Detail><Connection group="""" fixed=""""><UseDialup>0</UseDialup><Dialup></Dialup></Connection><OutgoingServer group="""" fixed=""""><Authentication>0</Authentication><Value>1</Value><Name group="""" fixed=""""/><Pass group="""" fixed=""""/></OutgoingServer><Delivery group="""" fixed=""""><ServerSave>0</ServerSave></Delivery><PortSetting group="""" fixed=""""><SMTPPort>25</SMTPPort><SMTPSSL>0</SMTPSSL><POPPort>110</POPPort><POPSSL>0</POPSSL></PortSetting></Detail><LastDateTime/></Profile>");
			// uiId is formatted as a number, so it cannot break the markup being parsed.
			odd.LoadXml(sbd.ToString());
			return odd;
		}

		/// <summary>
		/// FTPプロファイルの初期データ作成
		/// </summary>
		/// <param name="uiId">プロファイルID</param>
		/// <returns>FTPプロファイルの初期データ</returns>
		private XmlDocument CreateFTPProfileData(UInt32 uiId) {
			// Builds a default FTP profile document whose root carries useReceive="1" and the
			// given id.
			XmlDocument odd = new XmlDocument();
			StringBuilder sbd = new StringBuilder(string.Empty);
			sbd.AppendFormat(@"<Profile useReceive=""1"" id=""{0}"">", uiId);
			sbd.Append(@"<ProfileName group="""" fixed=""""/><LoginID group="""" fixed=""""/><Password group="""" fixed=""""/><ServerInformation group="""" fixed=""""><Protocol>FTP</Protocol><Address/><Port>21</Port><SSL>0</SSL></ServerInformation><Directry group="""" fixed=""""><ForDictation/><ForDocument/></Directry><Detail group="""" fixed=""""><PassiveMode>0</PassiveMode><DeleteFile>0</DeleteFile></Detail><LastDateTime/></Profile>");
			odd.LoadXml(sbd.ToString());
			return odd;
		}


		#endregion Create Method
		#region Add Method

		/// <summary>
		/// フォルダ情報の追加
		/// </summary>
		/// <param name="arrFolderList">フォルダ情報クラスのリスト</param>
		/// <returns>処理結果</returns>
		public Return AddCfgFdFolders(ArrayList arrFolderList) {
			// Folders are written into odProfileData, so both the profile data and the list are
			// required.
			if (odProfileData == null || arrFolderList == null) {
				return Return.retError;
			}

			ArrayList lstFolder;
			// lstFolder feeds GetParentOfCustomFolder. It grows at the continue branch and at the
			// end of each round, so a folder added earlier in this batch can serve as the parent
			// of a later one.
			GetCfgFdFolderList(out lstFolder);

			foreach (CfgFdFolder clsObj in arrFolderList) {
				// These run before the object's XML is copied below, so anything they write into
				// clsObj.XML ends up in the stored element.
				clsObj.ApplyMail();
				clsObj.ApplyFTP();
				StringBuilder sbd = new StringBuilder();
				sbd.AppendFormat(
					strFdFolderAppendXPath,
					uiModelType == 1 ? strDm : strTm
				);

				// The append target is this module's own section, chosen by uiModelType as in the
				// Create methods.
				XmlNode xn = odProfileData.getXmlNode(sbd.ToString());
				if (xn == null) {
					// An error return part-way through leaves folders appended in earlier rounds
					// in place.
					return Return.retError;
				}

				// The element is created by odProfileData's document so that it can be appended
				// there. Its parent and type come from the object's fields.
				XmlElement xe = odProfileData.XML.CreateElement("Folder");
				xe.SetAttribute("parent", clsObj.uiParent.ToString());
				xe.SetAttribute("type", clsObj.uiType.ToString());
				// clsObj.XML.FirstChild is the root of the folder's document. Only its children
				// are copied, and the attributes set above take their place.
				xe.InnerXml = clsObj.XML.FirstChild.InnerXml;

				// Only the stored copy gets the encrypted password; clsObj.strPassword itself is
				// not changed.
				if (string.IsNullOrEmpty(clsObj.strPassword) == false) {
					Cryptogram ctgCrypt = new Cryptogram();
					string strCrypt;
					if (ctgCrypt.ExecEncrypt(clsObj.strPassword, out strCrypt) == false) {
						return Return.retError;
					}
					XmlNode xnPass = xe.SelectSingleNode(cstrFolderPasswordXPath);
					if (xnPass == null) {
						return Return.retError;
					}
					xnPass.InnerText = strCrypt;
				}

				if (xn.AppendChild(xe) == null) {
					return Return.retError;
				}

				// DMとTM、または端末でチェックフラグが有効な場合はここで終了
				if (emSysMode_ == ModuleType.typeDM || emSysMode_ == ModuleType.typeTM || _blnMtCheck) {
					// In these modes, custom folders are stored once with no linked copy. Lower
					// types go on to the link mapping below.
					if (clsObj.uiType >= uiCustomFolderMinValue) {
						lstFolder.Add(clsObj);
						continue;
					}
				}

				// 999 means no link. The chain maps a built-in parent to its counterpart in the
				// other section, for example Output to InputOutput and InputOutput back to Output.
				UInt32 uiDMLinkType = 999;
				if (clsObj.uiParent == (UInt32)FolderType.Input) {
					uiDMLinkType = (UInt32)FolderType.OutputInput;
				} else if (clsObj.uiParent == (UInt32)FolderType.Output) {
					uiDMLinkType = (UInt32)FolderType.InputOutput;
				} else if (clsObj.uiParent == (UInt32)FolderType.ExchangeInput) {
					uiDMLinkType = (UInt32)FolderType.OutputExchangeInput;
				} else if (clsObj.uiParent == (UInt32)FolderType.ExchangeOutput) {
					uiDMLinkType = (UInt32)FolderType.InputExchangeOutput;
				} else if (clsObj.uiParent == (UInt32)FolderType.SecretInput) {
					uiDMLinkType = (UInt32)FolderType.OutputSecretInput;
				} else if (clsObj.uiParent == (UInt32)FolderType.SecretOutput) {
					uiDMLinkType = (UInt32)FolderType.InputSecretOutput;
				} else if (clsObj.uiParent == (UInt32)FolderType.RemoteInput) {
					uiDMLinkType = (UInt32)FolderType.OutputRemoteInput;
				} else if (clsObj.uiParent == (UInt32)FolderType.OutputInput) {
					uiDMLinkType = (UInt32)FolderType.Input;
				} else if (clsObj.uiParent == (UInt32)FolderType.InputOutput) {
					uiDMLinkType = (UInt32)FolderType.Output;
				} else if (clsObj.uiParent == (UInt32)FolderType.OutputExchangeInput) {
					uiDMLinkType = (UInt32)FolderType.ExchangeInput;
				} else if (clsObj.uiParent == (UInt32)FolderType.InputExchangeOutput) {
					uiDMLinkType = (UInt32)FolderType.ExchangeOutput;
				} else if (clsObj.uiParent == (UInt32)FolderType.OutputSecretInput) {
					uiDMLinkType = (UInt32)FolderType.SecretInput;
				} else if (clsObj.uiParent == (UInt32)FolderType.InputSecretOutput) {
					uiDMLinkType = (UInt32)FolderType.SecretOutput;
				} else if (clsObj.uiParent == (UInt32)FolderType.OutputRemoteInput) {
					uiDMLinkType = (UInt32)FolderType.RemoteInput;
				} else if (clsObj.uiParent >= uiCustomFolderMinValue) {
					FolderType emType = FolderType.None;
					if (GetParentOfCustomFolder(clsObj, lstFolder, out emType) == false) {
						return Return.retError;
					}

					if ((emType >= FolderType.Input && emType <= FolderType.Trash) ||
						(emType >= FolderType.OutputInput && emType <= FolderType.Sort)) {
						uiDMLinkType = clsObj.uiParent;
					}
				}

				if (uiDMLinkType != 999) {

					// The linked copy goes into the opposite section: uiModelType 1 writes into
					// strTm, any other value into strDm.
					StringBuilder sbdLink = new StringBuilder();
					sbdLink.AppendFormat(
						strFdFolderAppendXPath,
						uiModelType == 1 ? strTm : strDm
					);

					XmlNode xnLink = odProfileData.getXmlNode(sbdLink.ToString());
					if (xnLink == null) {
						return Return.retError;
					}
					// Clone is a deep copy of the element just stored, so the changes below affect
					// only the linked copy.
					XmlElement xeLinked = (XmlElement)xe.Clone();
					xeLinked.SetAttribute("parent", uiDMLinkType.ToString());

					// A DM-side folder's linked copy loses the four auto-send actions and
					// LocalModePath and gains a Notifiacation action set to 1. The other branch
					// does the reverse.
					if (uiModelType == 1) {
						// AutoSendViaEmail	AlternativeAutoMail	AutoSendViaFTP	AlternativeAutoFTP
						// LocalModePath
						string strXPathAutoSendViaEmail = @"Actions/AutoSendViaEmail";
						string strXPathAlternativeAutoMail = @"Actions/AlternativeAutoMail";
						string strXPathAutoSendViaFTP = @"Actions/AutoSendViaFTP";
						string strXPathAlternativeAutoFTP = @"Actions/AlternativeAutoFTP";
						string strXPathLocalModePath = @"Attribultes/LocalModePath";

						XmlNode xnAutoSendViaEmail = xeLinked.SelectSingleNode(strXPathAutoSendViaEmail);
						if (xnAutoSendViaEmail != null) {
							xnAutoSendViaEmail.ParentNode.RemoveChild(xnAutoSendViaEmail);
						}

						XmlNode xnAlternativeAutoMail = xeLinked.SelectSingleNode(strXPathAlternativeAutoMail);
						if (xnAlternativeAutoMail != null) {
							xnAlternativeAutoMail.ParentNode.RemoveChild(xnAlternativeAutoMail);
						}

						XmlNode xnAutoSendViaFTP = xeLinked.SelectSingleNode(strXPathAutoSendViaFTP);
						if (xnAutoSendViaFTP != null) {
							xnAutoSendViaFTP.ParentNode.RemoveChild(xnAutoSendViaFTP);
						}
						XmlNode xnAlternativeAutoFTP = xeLinked.SelectSingleNode(strXPathAlternativeAutoFTP);
						if (xnAlternativeAutoFTP != null) {
							xnAlternativeAutoFTP.ParentNode.RemoveChild(xnAlternativeAutoFTP);
						}

						XmlNode xnLocalModePath = xeLinked.SelectSingleNode(strXPathLocalModePath);
						if (xnLocalModePath != null) {
							xnLocalModePath.ParentNode.RemoveChild(xnLocalModePath);
						}

						// 通知
						XmlElement xeNotification = odProfileData.XML.CreateElement(@"Notifiacation");
						xeNotification.SetAttribute("group", string.Empty);
						xeNotification.SetAttribute("fixed", string.Empty);
						xeNotification.InnerText = @"1";

						XmlNode xnActions = xeLinked.SelectSingleNode(@"Actions");
						xnActions.AppendChild(xeNotification);
					} else {
						// Linking in the other direction: Notifiacation is removed and the DM-side
						// actions are added in their disabled form.
						string strXPathNotification = @"Actions/Notifiacation";

						XmlNode xnNotification = xeLinked.SelectSingleNode(strXPathNotification);
						if (xnNotification != null) {
							xnNotification.ParentNode.RemoveChild(xnNotification);
						}

						// The mail actions use the longer body with addressing fields. The FTP
						// actions use only Enabled, Profile and Prompt.
						string strOutput1 = @"<Enabled>0</Enabled><Profile>0</Profile><To/><Cc/><Bcc/><Subject/><Body/><Prompt>0</Prompt>";
						string strOutput2 = @"<Enabled>0</Enabled><Profile>0</Profile><Prompt>0</Prompt>";

						XmlElement xeAutoSendViaEmail = odProfileData.XML.CreateElement(@"AutoSendViaEmail");
						xeAutoSendViaEmail.SetAttribute("group", string.Empty);
						xeAutoSendViaEmail.SetAttribute("fixed", string.Empty);
						xeAutoSendViaEmail.InnerXml = strOutput1;

						XmlElement xeAlternativeAutoMail = odProfileData.XML.CreateElement(@"AlternativeAutoMail");
						xeAlternativeAutoMail.SetAttribute("group", string.Empty);
						xeAlternativeAutoMail.SetAttribute("fixed", string.Empty);
						xeAlternativeAutoMail.InnerXml = strOutput1;

						XmlElement xeAutoSendViaFTP = odProfileData.XML.CreateElement(@"AutoSendViaFTP");
						xeAutoSendViaFTP.SetAttribute("group", string.Empty);
						xeAutoSendViaFTP.SetAttribute("fixed", string.Empty);
						xeAutoSendViaFTP.InnerXml = strOutput2;

						XmlElement xeAlternativeAutoFTP = odProfileData.XML.CreateElement(@"AlternativeAutoFTP");
						xeAlternativeAutoFTP.SetAttribute("group", string.Empty);
						xeAlternativeAutoFTP.SetAttribute("fixed", string.Empty);
						xeAlternativeAutoFTP.InnerXml = strOutput2;

						XmlNode xnActions = xeLinked.SelectSingleNode(@"Actions");
						xnActions.AppendChild(xeAutoSendViaEmail);
						xnActions.AppendChild(xeAlternativeAutoMail);
						xnActions.AppendChild(xeAutoSendViaFTP);
						xnActions.AppendChild(xeAlternativeAutoFTP);

						//ローカルフォルダは空で追加
						XmlElement xeLocalModePath = odProfileData.XML.CreateElement(@"LocalModePath");
						xeLocalModePath.SetAttribute("group", string.Empty);
						xeLocalModePath.SetAttribute("fixed", string.Empty);

						XmlNode xnAttribultes = xeLinked.SelectSingleNode(@"Attribultes");
						xnAttribultes.AppendChild(xeLocalModePath);
					}

					// The linked copy is stored only after the element in the folder's own section
					// has been appended.
					if (xnLink.AppendChild(xeLinked) == null) {
						return Return.retError;
					}
				}

				// Adding the folder here lets later folders in the same batch resolve it as their
				// parent.
				lstFolder.Add(clsObj);
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// メールプロファイル情報の追加
		/// </summary>
		/// <param name="clsObj">追加するメールプロファイル情報クラス</param>
		/// <returns>処理結果</returns>
		public Return AddCfgMfEmailProfile(CfgMfEmailProfile clsObj) {
			// Duplicate ids are refused with retErrParam, which is kept apart from data errors
			// that return retError.
			if (odProfileData == null) {
				return Return.retError;
			}
			ArrayList arrProfile;
			if (GetCfgMfEmailProfileList(out arrProfile) != Return.retSuccess) {
				return Return.retError;
			}

			foreach (CfgMfEmailProfile clsTmp in arrProfile) {
				if (clsTmp.uiProfileId == clsObj.uiProfileId) {
					return Return.retErrParam;
				}
			}

			// 保存
			StringBuilder sbd = new StringBuilder();
			sbd.AppendFormat(
				strMfEmailProfileAppendXPath,
				uiModelType == 1 ? strDm : strTm
			);

			// Stores into this module's section, chosen by uiModelType.
			XmlNode xn = odProfileData.getXmlNode(sbd.ToString());
			if (xn == null) {
				clsObj = null;
				return Return.retError;
			}

			// The root takes its default and id attributes from the object, and the body is copied
			// from the object's XML.
			XmlElement xe = odProfileData.XML.CreateElement(STR_LTD_NAME_PROF);
			xe.SetAttribute("default", clsObj.uiProfileDefault.ToString());
			xe.SetAttribute("id", clsObj.uiProfileId.ToString());
			xe.InnerXml = clsObj.XML.FirstChild.InnerXml;

			// 送信インターネットのパスワード
			if (string.IsNullOrEmpty(clsObj.strPassword) == false) {
				Cryptogram ctgCrypt = new Cryptogram();
				string strCrypt;
				if (ctgCrypt.ExecEncrypt(clsObj.strPassword, out strCrypt) == false) {
					return Return.retError;
				}
				// The account password and the outgoing-server password are encrypted separately,
				// each into its own node. A missing node stops the add before anything is
				// appended.
				XmlNode xnPass = xe.SelectSingleNode("Password");
				if (xnPass == null)	{
					return Return.retError;
				}
				xnPass.InnerText = strCrypt;
			}
			// SMTPサーバーのパスワード
			if (string.IsNullOrEmpty(clsObj.clsDetail.strOutgoingServerPass) == false) {
				Cryptogram ctgCrypt = new Cryptogram();
				string strCrypt;
				if (ctgCrypt.ExecEncrypt(clsObj.clsDetail.strOutgoingServerPass, out strCrypt) == false) {
					return Return.retError;
				}
				XmlNode xnPass = xe.SelectSingleNode(cstrEmailDetailPasswordXPath);
				if (xnPass == null) {
					return Return.retError;
				}
				xnPass.InnerText = strCrypt;
			}

			// Nothing is appended until both encryptions have succeeded.
			if (xn.AppendChild(xe) == null) {
				return Return.retError;
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// FTPプロファイル情報の追加
		/// </summary>
		/// <param name="clsObj">追加するFTPプロファイル情報クラス</param>
		/// <returns>処理結果</returns>
		public Return AddCfgMfFTPProfile(CfgMfFTPProfile clsObj) {
			// Same flow as AddCfgMfEmailProfile, with a useReceive attribute and a single
			// password.
			if (odProfileData == null) {
				clsObj = null;
				return Return.retError;
			}
			ArrayList arrProfile;
			if (GetCfgMfFTPProfileList(out arrProfile) != Return.retSuccess) {
				return Return.retError;
			}

			// A profile whose id is already stored is refused with retErrParam.
			foreach (CfgMfFTPProfile clsTmp in arrProfile) {
				if (clsTmp.uiProfileId == clsObj.uiProfileId) {
					return Return.retErrParam;
				}
			}

			StringBuilder sbd = new StringBuilder();
			sbd.AppendFormat(
				strMfFTPProfileAppendXPath,
				uiModelType == 1 ? strDm : strTm
			);

			XmlNode xn = odProfileData.getXmlNode(sbd.ToString());
			if (xn == null) {
				clsObj = null;
				return Return.retError;
			}

			// The element name matches the one used for e-mail profiles; the target XPath tells
			// the two kinds apart.
			XmlElement xe = odProfileData.XML.CreateElement(STR_LTD_NAME_PROF);
			xe.SetAttribute("useReceive", clsObj.uiProfileUseReceive.ToString());
			xe.SetAttribute("id", clsObj.uiProfileId.ToString());
			xe.InnerXml = clsObj.XML.FirstChild.InnerXml;

			// パスワードを暗号化
			if (string.IsNullOrEmpty(clsObj.strPassword) == false) {
				Cryptogram ctgCrypt = new Cryptogram();
				string strCrypt;
				if (ctgCrypt.ExecEncrypt(clsObj.strPassword, out strCrypt) == false) {
					return Return.retError;
				}
				// The encrypted text replaces the Password node's content in the stored copy only.
				XmlNode xnPass = xe.SelectSingleNode("Password");
				if (xnPass == null) {
					return Return.retError;
				}
				xnPass.InnerText = strCrypt;
			}

			if (xn.AppendChild(xe) == null) {
				return Return.retError;
			}

			return Return.retSuccess;
		}

		#endregion Add Method
		#region Remove Method

		/// <summary>
		/// フォルダ情報の削除
		/// </summary>
		/// <param name="clsObj">削除するフォルダ情報クラス</param>
		/// <returns>処理結果</returns>
		public Return RemoveCfgFdFolder(CfgFdFolder clsObj) {
			// Only custom folders can be removed. A built-in type is refused before the profile
			// data is even checked.
			if (clsObj.uiType < uiCustomFolderMinValue) {
				return Return.retErrParam;
			}
			if (odProfileData == null) {
				return Return.retError;
			}

			StringBuilder sbd = new StringBuilder();
			sbd.AppendFormat(
				strFdFolderXPath,
				uiModelType == 1 ? strDm : strTm,
				clsObj.uiType
			);

			// The node is located by section and type and removed from this module's section
			// first.
			bool blnCheck = odProfileData.removeXmlNode(sbd.ToString());

			if (blnCheck == false) {
				return Return.retError;
			}
			// DMとTM、または端末でチェックフラグが有効な場合はここで終了
			if (emSysMode_ == ModuleType.typeDM || emSysMode_ == ModuleType.typeTM || _blnMtCheck) {
				if (clsObj.uiType >= uiCustomFolderMinValue) {
					return Return.retSuccess;
				}
			}

			// The return value is ignored. The linked copy is removed only when emType falls in
			// the same ranges AddCfgFdFolders used when it created the link.
			FolderType emType = FolderType.None;
			GetParentOfCustomFolder(clsObj, out emType);
			// Input or Output を親に持つカスタムフォルダの場合、削除処理
			if (	(emType >= FolderType.Input && emType <= FolderType.Trash) ||
					(emType >= FolderType.OutputInput && emType <= FolderType.Sort)) {

				// The linked copy has the same type number in the opposite section.
				StringBuilder sbdLink = new StringBuilder();
				sbdLink.AppendFormat(
					strFdFolderXPath,
					uiModelType == 1 ? strTm : strDm,
					clsObj.uiType
				);
				// A missing linked copy is not an error, since nothing needs removing.
				XmlNode xn = odProfileData.XML.SelectSingleNode(sbdLink.ToString());
				if (xn == null) {
					return Return.retSuccess;
				}

				blnCheck = odProfileData.removeXmlNode(sbdLink.ToString());
				if (blnCheck == false) {
					return Return.retError;
				}
			}


			return Return.retSuccess;
		}

		/// <summary>
		/// メールプロファイル情報の削除
		/// </summary>
		/// <param name="uiId">削除するプロファイル情報</param>
		/// <returns>処理結果</returns>
		public Return RemoveCfgMfEmailProfile(UInt32 uiId) {
			// Ids outside 1–100 cannot exist, because CreateCfgMfEmailProfile only hands out ids
			// in that range.
			if (odProfileData == null) {
				return Return.retError;
			}
			if (uiId < 1 || uiId > 100) {
				return Return.retErrParam;
			}

			StringBuilder sbd = new StringBuilder();
			sbd.AppendFormat(
				strMfEmailProfileXPath,
				uiModelType == 1 ? strDm : strTm,
				uiId
			);
			// The existence check lets an unknown id return retErrParam, while a failed removal
			// returns retError.
			XmlNode xn = odProfileData.getXmlNode(sbd.ToString());
			if (xn == null) {
				return Return.retErrParam;
			}

			bool blnCheck = odProfileData.removeXmlNode(sbd.ToString());

			if (blnCheck == false) {
				return Return.retError;
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// FTPプロファイル情報の削除
		/// </summary>
		/// <param name="uiId">削除するプロファイル情報</param>
		/// <returns>処理結果</returns>
		public Return RemoveCfgMfFTPProfile(UInt32 uiId) {
			// Same rules as RemoveCfgMfEmailProfile, applied to the FTP profile section.
			if (odProfileData == null) {
				return Return.retError;
			}
			if (uiId < 1 || uiId > 100) {
				return Return.retErrParam;
			}

			StringBuilder sbd = new StringBuilder();
			sbd.AppendFormat(
				strMfFTPProfileXPath,
				uiModelType == 1 ? strDm : strTm,
				uiId
			);

			// An id with no stored profile gives retErrParam.
			XmlNode xn = odProfileData.getXmlNode(sbd.ToString());
			if (xn == null) {
				return Return.retErrParam;
			}

			bool blnCheck = odProfileData.removeXmlNode(sbd.ToString());

			if (blnCheck == false) {
				return Return.retError;
			}

			return Return.retSuccess;
		}

		#endregion Remove Method

		#endregion フォルダ管理



		/// <summary>
		/// プロファイルバージョンの設定
		/// </summary>
		/// <param name="strVer">バージョン情報</param>
		/// <param name="odProfle">変更するOptionData</param>
		/// <returns>処理結果</returns>
		private Return SetProfileVersion(string strVer, ref OdProfileData odProfle ) {

			// Writes the version string into the given profile data at strProfileVersionXPath. An
			// empty version is a parameter error.
			if (String.IsNullOrEmpty(strVer) == true) {
				return Return.retErrParam;
			}
			if (odProfle == null) {
				return Return.retError;
			}
			bool blnCheck = odProfle.setValue(strProfileVersionXPath, strVer);

			if (blnCheck == false) {
				return Return.retError;
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// Writes the version into the application data. If the version node is absent, a copy of
		/// the default profile node is inserted first so that the value has a place to go.
		/// </summary>
		private Return SetPreferenceVersion(string strVer) {
			if (String.IsNullOrEmpty(strVer) == true) {
				return Return.retErrParam;
			}

			if (odDefaultAppliData == null || odAppliData == null) {
				return Return.retError;
			}

			// An empty result is taken to mean the profile node does not exist yet.
			string strValue = odAppliData.getValue(strPreferenceVersionXPath);

			// EmptyはProfileNodeが存在しない場合
			if (String.IsNullOrEmpty(strValue) == true) {
				// 初期データがあるXpathを設定
				string strDefaultTargetNodeXPath = @"/root/profile";

				// 初期データをXmlNodeで取り出す。
				XmlNode xnDefaultTargetNode =
					odDefaultAppliData.getXmlNode(strDefaultTargetNodeXPath);

				// The default application data has to provide the /root/profile template to copy
				// from.
				if (xnDefaultTargetNode == null) {
					return Return.retError;
				}

				// 実際のxmlDataの挿入口のXpathを設定
				XmlNode xnRoot = odAppliData.getXmlNode(strPreferenceRootXPath);

				// xnRoot is the parent that receives the new profile node.
				if (xnRoot == null) {
					return Return.retError;
				}

				// Node設定
				XmlElement xeNew = odAppliData.XML.CreateElement(xnDefaultTargetNode.Name);
				// 属性設定
				for (int i = 0; i < xnDefaultTargetNode.Attributes.Count; i++) {
					// Every attribute of the default node is copied by name and value onto the new
					// element.
					xeNew.SetAttribute(
						xnDefaultTargetNode.Attributes[i].Name,
						xnDefaultTargetNode.Attributes[i].Value
					);
				}

				// The element is created by odAppliData's document, and only its contents are
				// copied, so it can be inserted there.
				xeNew.InnerXml = xnDefaultTargetNode.InnerXml;

				// OPユーザの次のユーザ管理ノードのXpathを設定して参照渡す
				string strNextXPath = @"/root/module[@type=1]";
				XmlNode xnNext = odAppliData.getXmlNode(strNextXPath);

				// InsertBefore places the copy directly before the type-1 module node, which has
				// to be a child of xnRoot.
				if (xnNext == null) {
					return Return.retError;
				}
				if (xnRoot.InsertBefore(xeNew, xnNext) == null) {
					return Return.retError;
				}
			}

			// 値の変更
			bool blnCheck = odAppliData.setValue(strPreferenceVersionXPath, strVer);

			// バージョンの設定に失敗した場合
			if (blnCheck == false) {
				// The setter's failure is the only error left once the node exists.
				return Return.retError;
			}

			return Return.retSuccess;
		}


		#region フォルダ情報作成ロジック

		#region エイリアスからネットワークパスの取得
		/// <summary>
		/// Replaces a known alias inside a path with its directory. Example: if the table maps key
		/// K to D:\data, then K\docs becomes D:\data\docs.
		/// </summary>
		protected bool A2D(string strAliasPath, out string strDirPath) {
			strDirPath = string.Empty;
			if (_hstAliasToFolder == null) {
				// The alias table is built lazily on first use.
				CreateFolderAliasTable();
			}

			string strTmpAliasPath = string.Empty;
			// The first key found anywhere in the path is used. The remainder is taken from the
			// key's length, which assumes the key stands at the start of the path.
			foreach (DictionaryEntry deKeyPair in _hstAliasToFolder) {
				if (strAliasPath.Contains(deKeyPair.Key.ToString())) {
					strTmpAliasPath = deKeyPair.Key.ToString();
					strDirPath = deKeyPair.Value.ToString();
					break;
				}
			}

			// No matching alias leaves strDirPath empty and returns false.
			if (strDirPath == string.Empty) {
				return false;
			}

			// Leading backslashes in the remainder are stripped, so exactly one separator joins it
			// to the directory.
			if (strAliasPath.Length > strTmpAliasPath.Length) {
				if (strDirPath.EndsWith(@"\") == false) {
					strDirPath += @"\";
				}
				strDirPath += Regex.Replace(strAliasPath.Substring(strTmpAliasPath.Length), @"^\\+", string.Empty);
			}

			return true;
		}

		/// <summary>
		/// Classifies a path as local, network or unknown. Mapped drives and shares on this machine
		/// are resolved to what lies behind them.
		/// </summary>
		private DriveType GetDriveType(string folderPath) {
			if (string.IsNullOrEmpty(folderPath)) {
				return DriveType.Unknown;
			}

			DriveType driveType = DriveType.Unknown;

			try {
				// Drive paths are normalised: C: becomes C:\ and C:dir becomes C:\dir.
				if (folderPath.Length == 2 && folderPath[1] == Path.VolumeSeparatorChar) {
					folderPath += Path.DirectorySeparatorChar;
				} else if (folderPath.Length >= 3 && folderPath[1] == Path.VolumeSeparatorChar &&
							folderPath[2] != Path.DirectorySeparatorChar) {
					folderPath = folderPath.Insert(2, Path.DirectorySeparatorChar.ToString());
				}

				// Trailing separators are trimmed, except in a bare root such as C:\.
				if (folderPath.Length > 3) {
					folderPath = folderPath.TrimEnd(new char[] { Path.DirectorySeparatorChar });
				}

				Uri uri = new Uri(folderPath);
				if (uri.IsFile) {
					if (string.IsNullOrEmpty(uri.Host)) {
						// A drive-letter path has no host, so its type comes from DriveInfo on the
						// letter.
						DriveInfo di = new DriveInfo(uri.LocalPath.Substring(0, 1));
						// マップされていないドライブで DriveType.NoRooteDirectory 指定すると
						// "ドライブが見つかりません"と表示され、DriveInfo.IsReady の
						// 取得に失敗する。存在しないことも確認できないため、
						// ネットワークマップドライブと違うかチェック
						if (di.DriveType == DriveType.NoRootDirectory) {
							// For NoRootDirectory, WNetGetConnection is asked for the remote name
							// behind the two-character drive (for example X:), and the path is
							// reparsed from that result.
							StringBuilder lpBuffer = new StringBuilder(1024);
							uint nBufferLength = (uint)lpBuffer.Capacity;
							WNetGetConnection(uri.LocalPath.Substring(0, 2), lpBuffer, ref nBufferLength);
							uri = new Uri(lpBuffer.ToString());
						} else {
							driveType = di.DriveType;
						}
					}
					// Host names are compared case-insensitively through ToUpper.
					if (uri.Host.ToUpper() == Environment.MachineName.ToUpper()) {
						// Extracts the share name. For \\HOST\share\sub, the host and the
						// backslashes around it are dropped, and everything after the first
						// remaining backslash is cut, leaving share.
						string shrName = uri.LocalPath;
						// 先頭の\を削除
						shrName = shrName.TrimStart(new char[] { '\\' });
						if (uri.Host != string.Empty) {
							// uri.Hostの分だけ文字列を削除
							shrName = shrName.Remove(0, uri.Host.Length);
							shrName = shrName.TrimStart(new char[] { '\\' });
						}
						shrName = shrName.TrimEnd(new char[] { '\\' });
						if (shrName.IndexOf('\\') >= 0) {
							shrName = shrName.Substring(0, shrName.IndexOf('\\'));
						}
						IntPtr pBuffer = IntPtr.Zero;
						// Level 2 returns SHARE_INFO_2. A result of 0 means success. The buffer is
						// freed after its local path has been copied out, and that path's drive
						// letter decides the type.
						if (NetShareGetInfo(null, shrName, 2, ref pBuffer) == 0) {
							SHARE_INFO_2 info = (SHARE_INFO_2)Marshal.PtrToStructure(pBuffer, typeof(SHARE_INFO_2));
							shrName = info.shi2_path;
							NetApiBufferFree(pBuffer);
							DriveInfo di = new DriveInfo(shrName.Substring(0, 1));
							driveType = di.DriveType;
						} else {
							// A share on this machine that cannot be looked up counts as network.
							driveType = DriveType.Network;
						}
					} else if (string.IsNullOrEmpty(uri.Host) == false) {
						// Any other host counts as network.
						driveType = DriveType.Network;
					}
				}
			} catch (Exception) { ; }

			// Any exception, for example when parsing an empty remote name, ends the checks, and
			// the type found so far is returned.
			return driveType;
		}

		/// <summary>
		/// True only when GetDriveType yields Network. Unknown and local types give false.
		/// </summary>
		public bool IsNetwork(string path) {
			return (GetDriveType(path) == DriveType.Network);
		}

		#endregion エイリアスからネットワークパスの取得


		/// <summary>
		/// Returns true outside MT mode and for an empty path. Otherwise the alias is resolved, or
		/// the raw path used, and the result is true only when that path is on a network drive.
		/// </summary>
		protected bool CheckAccessFolderAttribute(CfgFdFolder clsFolder) {
			if (emSysMode_ != ModuleType.typeMT) {
				return true;
			}
			if (string.IsNullOrEmpty(clsFolder.strPath)) {
				return true;
			}
			if (_hstAliasToFolder == null) {
				CreateFolderAliasTable();
			}
			string strPath;
			// A path with no known alias is tested as it stands.
			if (A2D(clsFolder.strPath, out strPath) == false) {
				strPath = clsFolder.strPath;
			}

			if (IsNetwork(strPath) == true) {
				return true;
			}

			return false;
		}

		#endregion フォルダ情報作成ロジック

	}

}
