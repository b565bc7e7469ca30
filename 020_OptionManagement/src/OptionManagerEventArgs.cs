/*
 * Carries one change notification: which kind of data changed, which operation was applied, and
 * the objects before and after the change.
 */
using System;

namespace OptionManagement
{
	public class OptionManagerEventArgs : EventArgs
	{
		/// <summary>
		/// The extra members are aliases of the five values under other names; for example folder,
		/// typeCfgFdFolder and FolderData all equal CfgFdFolder, which is 1.
		/// </summary>
		public enum ChangeDataType
		{
			CfgFdFolder=1,					// フォルダリスト
			CfgMfEmailProfile=2,			// EMAIL PROFILE
			CfgMfFTPProfile=3,			// FTP PROFILE
			CfgMfSendReceive=4,			// SEND RECEIVE
			CfgWfGeneral=5,				// General
			// the raise sites' and subscribers' names of the same kinds
			folder=CfgFdFolder, email=CfgMfEmailProfile, ftp=CfgMfFTPProfile, sendReceive=CfgMfSendReceive, common=CfgWfGeneral,
			typeCfgFdFolder=CfgFdFolder, typeCfgWfGeneral=CfgWfGeneral,
			FolderData=CfgFdFolder, GeneralData=CfgWfGeneral,
		}
		public enum ChangeOperation
		{
			opeChange=1,				// 変更操作
			opeAdd=2,					// 追加操作
			opeRemove=3,				// 削除操作
			// the raise sites' and subscribers' names of the same operations
			change=opeChange, append=opeAdd, delete=opeRemove,
			typeSET=opeChange, typeDEL=opeRemove,
			EDIT=opeChange, ADD=opeAdd, REMOVE=opeRemove,
		}

		/// <summary>
		/// Stored as uint rather than as the enums, so senders cast a ChangeOperation or
		/// ChangeDataType value; aliases such as append and opeAdd both store 2.
		/// </summary>
		private uint _uiOperation;
		public  uint uiOperation
		{
			set{_uiOperation = value;}
			get{return _uiOperation;}
		}

		private uint _uiDataType;
		public  uint uiDataType
		{
			set{_uiDataType = value;}
			get{return _uiDataType;}
		}

		private object _clsPreObj;
		public object clsPreObj
		{
			set{_clsPreObj = value;}
			get{return _clsPreObj;}
		}

		private object _clsPostObj;
		public object clsPostObj
		{
			set{_clsPostObj = value;}
			get{return _clsPostObj;}
		}
	}
}
