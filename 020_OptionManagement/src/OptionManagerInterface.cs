/*
 * Wraps the base option manager so that each change to folder, general, email, FTP and
 * send/receive settings is recorded in arrEvent_ as an OptionManagerEventArgs entry. Each entry
 * holds an operation, a data type and before and after objects. Setters read the previous value
 * from the base, call the base setter, then append the event. Adders record a null previous object
 * and removers a null new object. Folder events are skipped while _blnMtCheck is true, but the
 * other kinds are always recorded. Because these members hide the base ones with new, only calls
 * made through a CacheOptionManager reference reach them.
 */
using System.Xml;
using System.Collections;
using OptionXML;
using System.Security.Cryptography;
using EventType = OptionManagement.OptionManagerEventArgs.ChangeDataType;
using EventOperation = OptionManagement.OptionManagerEventArgs.ChangeOperation;

namespace OptionManagement
{
	#region カスタム化の場合の制御クラス
	/// <summary>
	/// キャッシュ用プロファイル管理クラス
	/// </summary>
	public class CacheOptionManager : IOptionManager
	{
		#region パブリックメソッド
		/// <summary>
		/// プロファイル情報
		/// オフィシャル版のプロパティをカスタマイズ
		/// </summary>
		public new XmlDocument odProfile
		{
			get 
			{ 
				// Until profile data has been created, the property returns null rather than
				// throwing.
				if (this.odProfileData == null)
				{
					return null;
				}
				return (this.odProfileData.XML); 
			}
			set
			{ 
				// Only the first assignment takes effect. Later assignments are ignored until
				// DelOdProfileData sets the data back to null.
				if (this.odProfileData == null)
				{
					this.odProfileData = new OdProfileData(value); 
				}

			}
		}

		/// <summary>
		/// カスタマイズして、不要になったときに用いるメソッド
		/// </summary>
		public new void DelOdProfileData()
		{
			// After this, odProfile returns null and the next assignment creates fresh profile
			// data.
			this.odProfileData = null;
		}

		/// <summary>
		/// オフィシャルになし
		/// </summary>
		/// <param name="xmlDoc">デフォルト情報</param>
		public new void SetOdDefaultData(XmlDocument xmlDoc)
		{
			// As with odProfile, only the first document is kept, and later calls do nothing while
			// default data exists.
			if (this.odDefaultData == null)
			{
				this.odDefaultData = new OdDefaultData(xmlDoc);
			}
		}

		/// <summary>
		/// DM用にProfile情報を初期化する
		/// プロファイルコマンド以外(モニタ設定やGOMDISK監視の情報)で呼び出される
		/// </summary>
		/// <param name="uiModelType">モデル種別</param>
		/// <param name="emSystem">モジュール種別</param>
		public new void Initialize(uint uiModelType, ModuleType emSystem)
		{
			// Model and module type are stored and any recorded events are dropped, so each
			// initialization starts with an empty event list.
			this.uiModelType_ = uiModelType;
			this.emSysMode_ = emSystem;
			this.ClearEvent();
		}

		/// <summary>
		/// MemberVariable内のイベント情報を一旦空とする
		/// </summary>
		public new void ClearEvent()
		{
			this.arrEvent_.Clear();
		}
		#endregion

		#region GUIで使用するメソッド

		/// <summary>
		/// DSSPlayerProのみ、GUIで作成したCfgFdFolderクラスをそのままReturnするため、
		/// パスのを差し替えるメソッドがない
		///  これをGUIで呼び出すと混乱するため、GUI専用のメソッドを作成する
		///  通常はこちらを呼び出す
		/// </summary>
		/// <param name="uiType">フォルダ種別</param>
		/// <param name="clsObj">CfgFdFolderクラス</param>
		/// <returns>retSuccess：成功、retError：失敗</returns>
		public new Return GetCfgFdFolder(uint uiType, out CfgFdFolder clsObj)
		{
			// GUIではエイリアス表示のままなので、パスも置換してもらう
			Return ret = base.GetCfgFdFolder(uiType, false, out clsObj);
			// Any result other than retError, including other non-error codes, is reported as
			// retSuccess.
			if (ret == Return.retError)
			{
				return Return.retError;
			}
			return Return.retSuccess;
		}

		/// <summary>
		/// アライアス名をドライバに変換する
		/// </summary>
		/// <param name="strObjPath">対象パス</param>
		/// <returns>変換後のパス</returns>
		public new string A2D(string strObjPath)
		{
			// Only a non-empty path starting with '[' is passed to the two-argument overload for
			// conversion. For example, "C:\Data" is returned as is.
			string strRet = strObjPath;

			// アライアス名であれば、置換する
			if(!string.IsNullOrEmpty(strObjPath) && (strObjPath[0] == '[') && (!A2D(strObjPath, out strRet)))
			{
				// The out argument may have been overwritten by the failed conversion, so the
				// original path is restored.
				strRet = strObjPath;
			}
			return strRet;
		}

		#endregion

		#region パブリックメソッド-種別：プロファイル情報(CFG)
		/// <summary>
		/// 各フォルダプロパティをマネージャ内のフォルダプロパティリストへ登録する
		/// オフィシャルから、ファイル属性作成処理を除去する
		/// </summary>
		/// <param name="clsObj">CfgFdFolderクラス</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return SetCfgFdFolder(CfgFdFolder clsObj)
		{
			// プロファイルの変更メソッドを呼び出す前に、事前状態情報を取得する
			CfgFdFolder clsPreObj;	// 事前情報
			// The previous state is read before the base setter runs, so the event carries the
			// folder as it was.
			Return emRet = base.GetCfgFdFolder(clsObj.uiType, false, out clsPreObj);
			if (emRet == Return.retError)
			{
				// If the previous state cannot be read, the update stops, and nothing is changed
				// or recorded.
				return Return.retError;
			}

			// 次にプロファイルを変更する
			emRet = base.SetCfgFdFolder(clsObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}


			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			if (!_blnMtCheck)
			{
				// When _blnMtCheck is true, the folder change is still applied but no event is
				// recorded.
				OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

				eventInfo.uiOperation = (uint)EventOperation.change;	// 処理区分：変更
				eventInfo.uiDataType = (uint)EventType.folder;			// データ区分：フォルダ情報
				eventInfo.clsPreObj = clsPreObj;						// 変更前情報
				eventInfo.clsPostObj = clsObj;							// 変更後情報

				this.arrEvent_.Add(eventInfo);
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// 各フォルダプロパティをマネージャ内のフォルダプロパティリストへ登録する。
		/// 本体にない
		/// </summary>
		/// <param name="arrFolders">CfgFdFolderのリスト</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return SetCfgFdFolders(ArrayList arrFolders)
		{
			// プロファイルの変更メソッドを呼び出す前に、事前状態情報を取得する
			ArrayList arrPreObj;	// 事前情報リスト
			// The whole folder list is read once before the update so that each new folder can be
			// paired with its previous entry.
			Return emRet = base.GetCfgFdFolderList(out arrPreObj);
			if (emRet == Return.retError)
			{
				return emRet;
			}

			// 次にプロファイルを変更する
			emRet = base.SetCfgFdFolders(arrFolders);
			if (emRet == Return.retError)
			{
				return emRet;
			}

			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報にそれぞれペアリングして登録する
			if (!_blnMtCheck)
			{
				foreach (CfgFdFolder clsObj in arrFolders)
				{
					OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

					eventInfo.uiOperation = (uint)EventOperation.change;	// 処理区分：変更
					eventInfo.uiDataType = (uint)EventType.folder;			// データ区分：フォルダ情報

					// 事前情報設定
					foreach (CfgFdFolder cfgObj in arrPreObj)
					{
						// Entries are paired by uiType, and with duplicate types the first
						// previous match is used. A new folder whose type had no previous entry
						// leaves clsPreObj at the default set by OptionManagerEventArgs.
						if (clsObj.uiType == cfgObj.uiType)
						{
							eventInfo.clsPreObj = cfgObj;						// 変更前情報
							break;
						}
					}
					eventInfo.clsPostObj = clsObj;							// 変更後情報

					this.arrEvent_.Add(eventInfo);
				}
			}
			return Return.retSuccess;
		}

		/// <summary>
		/// 共通オプション情報を登録する
		/// </summary>
		/// <param name="clsObj">CfgWfGeneralクラス</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return SetCfgWfGeneral(CfgWfGeneral clsObj)
		{
			// プロファイルの変更メソッドを呼び出す前に、事前状態情報を取得する
			CfgWfGeneral clsPreObj;
			// Changes to general settings are always recorded, whatever _blnMtCheck holds.
			Return emRet = base.GetCfgWfGeneral(out clsPreObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}

			// 次にプロファイルを変更する
			emRet = base.SetCfgWfGeneral(clsObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}

			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

			eventInfo.uiOperation = (uint)EventOperation.change;	// 処理区分：変更
			eventInfo.uiDataType = (uint)EventType.common;			// データ区分：共通情報
			eventInfo.clsPreObj = clsPreObj;						// 変更前情報
			eventInfo.clsPostObj = clsObj;							// 変更後情報

			this.arrEvent_.Add(eventInfo);

			return Return.retSuccess;
		}
		#endregion


		#region パブリックメソッド-種別：プロファイル情報(MF)
		/// <summary>
		/// Email情報モジュール設定データを登録する
		/// </summary>
		/// <param name="clsObj">CfgMfEmailProfileクラス</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return SetCfgMfEmailProfile(CfgMfEmailProfile clsObj)
		{
			// プロファイルの変更メソッドを呼び出す前に、事前状態情報を取得する
			CfgMfEmailProfile clsPreObj;	// 事前情報
			// The previous email profile is looked up by clsObj.uiProfileId, and a lookup that
			// returns retError stops the update before anything is changed.
			Return emRet = base.GetCfgMfEmailProfile(clsObj.uiProfileId, out clsPreObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}

			// 次にプロファイルを変更する
			emRet = base.SetCfgMfEmailProfile(clsObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}


			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

			eventInfo.uiOperation = (uint)EventOperation.change;	// 処理区分：変更
			eventInfo.uiDataType = (uint)EventType.email;			// データ区分：Email情報
			eventInfo.clsPreObj = clsPreObj;						// 変更前情報
			eventInfo.clsPostObj = clsObj;							// 変更後情報

			this.arrEvent_.Add(eventInfo);

			return Return.retSuccess;
		}

		/// <summary>
		/// FTP情報モジュール設定データを登録する
		/// </summary>
		/// <param name="clsObj">CfgMfFTPProfileクラス</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return SetCfgMfFTPProfile(CfgMfFTPProfile clsObj)
		{
			// プロファイルの変更メソッドを呼び出す前に、事前状態情報を取得する
			CfgMfFTPProfile clsPreObj;	// 事前情報
			// The FTP profile follows the same pattern, with its previous entry found by
			// uiProfileId.
			Return emRet = base.GetCfgMfFTPProfile(clsObj.uiProfileId, out clsPreObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}

			// 次にプロファイルを変更する
			emRet = base.SetCfgMfFTPProfile(clsObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}


			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

			eventInfo.uiOperation = (uint)EventOperation.change;	// 処理区分：変更
			eventInfo.uiDataType = (uint)EventType.ftp;				// データ区分：FTP情報
			eventInfo.clsPreObj = clsPreObj;						// 変更前情報
			eventInfo.clsPostObj = clsObj;							// 変更後情報

			this.arrEvent_.Add(eventInfo);

			return Return.retSuccess;
		}

		/// <summary>
		/// 送受信モジュール設定データを登録する
		/// </summary>
		/// <param name="clsObj">CfgMfSendReceiveクラス</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return SetCfgMfSendReceive(CfgMfSendReceive clsObj)
		{
			// プロファイルの変更メソッドを呼び出す前に、事前状態情報を取得する
			CfgMfSendReceive clsPreObj;
			// Send/receive changes are always recorded, independent of _blnMtCheck.
			Return emRet = base.GetCfgMfSendReceive(out clsPreObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}

			// 次にプロファイルを変更する
			emRet = base.SetCfgMfSendReceive(clsObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}

			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			// ※特に送受情報変更時は、CF.DllImportに通知するため、必ずイベント情報に登録とする
			OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

			eventInfo.uiOperation = (uint)EventOperation.change;	// 処理区分：変更
			eventInfo.uiDataType = (uint)EventType.sendReceive;		// データ区分：送受信情報
			eventInfo.clsPreObj = clsPreObj;						// 変更前情報
			eventInfo.clsPostObj = clsObj;							// 変更後情報

			this.arrEvent_.Add(eventInfo);
			
			return Return.retSuccess;
		}

		#endregion

		#region パブリックメソッド-種別：イベント情報
		/// <summary>
		/// メモリ内実施でイベントリストに情報を登録する
		/// </summary>
		public ArrayList arrEvent
		{
			// The property returns the live list rather than a copy, so readers see later
			// additions, and ClearEvent empties the same list they hold.
			get{return this.arrEvent_;}
		}
		#endregion

		/// <summary>
		/// プロファイル変更のイベント情報リスト
		/// </summary>
		private ArrayList arrEvent_ = new ArrayList();

		#region propertyやmethodが変わる予定のオフィシャルメソッド
		/// <summary>
		/// フォルダ、Email、FTP情報を登録する
		/// オフィシャルから、フォルダ属性の生成を除去
		/// </summary>
		/// <param name="clsObj">ListItem</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return AddCfgFdFolder(CfgFdFolder clsObj)
		{
			// フォルダ属性設定は、取り除いたが、ＤＳＳプレイヤーは、引き続き利用するため

			// プロファイルを追加メソッドで置き換える
			Return emRet = base.AddCfgFdFolder(clsObj);
			// An add has no previous object, so only the added folder is stored in the event.
			if (emRet == Return.retError)
			{
				return Return.retError;
			}

			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			if (!_blnMtCheck)
			{
				OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

				eventInfo.uiOperation = (uint)EventOperation.append;	// 処理区分：追加
				eventInfo.uiDataType = (uint)EventType.folder;			// データ区分：フォルダ情報
				eventInfo.clsPreObj = null;								// 変更前情報
				eventInfo.clsPostObj = clsObj;							// 変更後情報

				this.arrEvent_.Add(eventInfo);
			}

			return Return.retSuccess;
		}


		/// <summary>
		/// フォルダ情報一括を登録する
		/// オフィシャルから、フォルダ属性の生成を除去
		/// </summary>
		/// <param name="arrFolderList">ArrayList</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return AddCfgFdFolders(ArrayList arrFolderList)
		{
			// フォルダ属性設定は、取り除いたが、ＤＳＳプレイヤーは、引き続き利用するため

			// プロファイルを追加メソッドで置き換える
			Return emRet = base.AddCfgFdFolders(arrFolderList);
			if (emRet == Return.retError)
			{
				return emRet;
			}

			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			if (!_blnMtCheck)
			{
				// One append event is recorded per folder, in list order.
				foreach (CfgFdFolder clsObj in arrFolderList)
				{
					OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

					eventInfo.uiOperation = (uint)EventOperation.append;	// 処理区分：追加
					eventInfo.uiDataType = (uint)EventType.folder;			// データ区分：フォルダ情報
					eventInfo.clsPreObj = null;								// 変更前情報
					eventInfo.clsPostObj = clsObj;							// 変更後情報

					this.arrEvent_.Add(eventInfo);
				}
			}

			return Return.retSuccess;
		}


		/// <summary>
		/// Email情報設定データを登録したリトライは、カスタムが完全に異なるためカスタムフォルダを使用する前に行う
		/// 必要な機能のみを残している。失敗時は基本的に何もしない。
		/// </summary>
		/// <param name="clsObj">CfgMfEmailProfileクラス</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return AddCfgMfEmailProfile(CfgMfEmailProfile clsObj)
		{
			// プロファイルを追加メソッドで置き換える
			Return emRet = base.AddCfgMfEmailProfile(clsObj);
			// Unlike most methods here, any result other than retSuccess is passed back unchanged,
			// not only retError.
			if (emRet != Return.retSuccess)
			{
				// エラーでの置き換え時は、エラー返却のみ
				return emRet;
			}

			// いつもと異なり、置き換え前のデータなし
			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

			eventInfo.uiOperation = (uint)EventOperation.append;	// 処理区分：追加
			eventInfo.uiDataType = (uint)EventType.email;			// データ区分：Email情報
			eventInfo.clsPreObj = null;								// 変更前情報
			eventInfo.clsPostObj = clsObj;							// 変更後情報

			this.arrEvent_.Add(eventInfo);

			return Return.retSuccess;
		}

		/// <summary>
		/// FTP情報を登録する
		/// リトライは、カスタムが完全に異なるためカスタムフォルダを使用する前に行う
		/// 必要な機能のみを残している。失敗時は基本的に何もしない
		/// </summary>
		/// <param name="clsObj">CfgMfFTPProfileクラス</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return AddCfgMfFTPProfile(CfgMfFTPProfile clsObj)
		{
			// プロファイルを追加メソッドで置き換える
			Return emRet = base.AddCfgMfFTPProfile(clsObj);
			// As with email, any non-success result from the base add is returned unchanged and no
			// event is recorded.
			if (emRet != Return.retSuccess)
			{
				// エラーでの置き換え時は、エラー返却のみ
				return emRet;
			}


			// いつもと異なり、置き換え前のデータなし
			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

			eventInfo.uiOperation = (uint)EventOperation.append;	// 処理区分：追加
			eventInfo.uiDataType = (uint)EventType.ftp;				// データ区分：FTP情報
			eventInfo.clsPreObj = null;								// 変更前情報
			eventInfo.clsPostObj = clsObj;							// 変更後情報

			this.arrEvent_.Add(eventInfo);

			return Return.retSuccess;
		}

		/// <summary>
		/// フォルダ情報一個を削除する
		/// </summary>
		/// <param name="clsObj">CfgFdFolderクラス</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return RemoveCfgFdFolder(CfgFdFolder clsObj)
		{
			// フォルダ属性削除は、取り除いたが、ＤＳＳプレイヤーは、引き続き利用するため

			Return emRet = base.RemoveCfgFdFolder(clsObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}

			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			if (!_blnMtCheck)
			{
				OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

				// The removed folder recorded here is the object the caller passed in; it is not
				// read back from the profile.
				eventInfo.uiOperation = (uint)EventOperation.delete;			// 処理区分：削除
				eventInfo.uiDataType = (uint)EventType.folder;					// データ区分：フォルダ情報
				eventInfo.clsPreObj = clsObj;									// 変更前情報
				eventInfo.clsPostObj = null;									// 変更後情報

				this.arrEvent_.Add(eventInfo);
			}

			return Return.retSuccess;
		}

		/// <summary>
		/// フォルダ情報一個を削除する
		/// </summary>
		/// <param name="clsObj">CfgFdFolderクラス</param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return RemoveCfgFdFolderForSubfolder(CfgFdFolder clsObj)
		{
			// The folder is removed without any event, whatever _blnMtCheck holds.
			Return emRet = base.RemoveCfgFdFolder(clsObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}

			// フォルダ属性削除は、取り除いたが、ＤＳＳプレイヤーは、引き続き利用するため
			// デフォルトプロセスとして設定ダイアログ以外は、この関数を使用しないため、
			// イベント登録は行わない
			return Return.retSuccess;
		}


		/// <summary>
		/// Email情報一個を削除する
		/// </summary>
		/// <param name="uiId">Profile ID(この情報でリストを取り出す) </param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return RemoveCfgMfEmailProfile(uint uiId)
		{
			// プロファイルの変更メソッドを呼び出す前に、事前状態情報を取得する
			CfgMfEmailProfile clsPreObj;	// 事前情報
			// The profile is read before removal so that the delete event can carry the removed
			// email profile.
			Return emRet = base.GetCfgMfEmailProfile(uiId, out clsPreObj);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}

			// 次にプロファイルを変更する
			emRet = base.RemoveCfgMfEmailProfile(uiId);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}


			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

			eventInfo.uiOperation = (uint)EventOperation.delete;			// 処理区分：削除
			eventInfo.uiDataType = (uint)EventType.email;					// データ区分：Email情報
			eventInfo.clsPreObj = clsPreObj;								// 変更前情報
			eventInfo.clsPostObj = null;									// 変更後情報

			this.arrEvent_.Add(eventInfo);

			return Return.retSuccess;
		}

		/// <summary>
		/// FTP情報一個を削除する
		/// </summary>
		/// <param name="uiId">Profile ID(この情報でリストを取り出す) </param>
		/// <returns>true：成功、false：失敗</returns>
		public new Return RemoveCfgMfFTPProfile(uint uiId)
		{
			// プロファイルの変更メソッドを呼び出す前に、事前状態情報を取得する
			CfgMfFTPProfile clsPreObj;	// 事前情報
			Return emRet = base.GetCfgMfFTPProfile(uiId, out clsPreObj);
			// Here any non-success lookup result is returned as is and stops the removal, which is
			// stricter than the email version.
			if (emRet != Return.retSuccess)
			{
				return emRet;
			}

			// 次にプロファイルを変更する
			emRet = base.RemoveCfgMfFTPProfile(uiId);
			if (emRet == Return.retError)
			{
				return Return.retError;
			}


			// ここでプロファイル情報(メモリ内)が変更したので、イベント情報に登録する
			OptionManagerEventArgs eventInfo = new OptionManagerEventArgs();

			eventInfo.uiOperation = (uint)EventOperation.delete;			// 処理区分：削除
			eventInfo.uiDataType = (uint)EventType.ftp;						// データ区分：FTP情報
			eventInfo.clsPreObj = clsPreObj;								// 変更前情報
			eventInfo.clsPostObj = null;									// 変更後情報

			this.arrEvent_.Add(eventInfo);

			return Return.retSuccess;
		}
		#endregion

	}

	#region CacheOptionManagerと派生した格納クラス
	/// <summary>
	/// 基底OptionData
	/// </summary>
	public class OptionData
	{
		/// <summary>データタイプ</summary>
		protected uint uiDataType;
	}
	#endregion

	#endregion
}
