/*
 * Exposes viewable-option flags (FolderDesign, Workflow, EmailFTP) and the @group and @fixed
 * attributes for one of two module blocks in an options XmlDocument. The constructor picks the
 * block once from selectModule and builds per-instance XPath strings that every property then
 * reads and writes through the base helpers. Flags go through getUintValue and are stored as
 * decimal text. Only the three flags are registered for the base merge.
 */
using System.Xml;
using DSS.DSSLogger;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// 表示可能な機能
	/// </summary>
	public class CfgMnViewableOptions : CfgElementBase
	{
		#region XPath
		private const string cstrDictationModuleXPath = @"DictationModule";
		private const string cstrTranscriptionModuleXPath = @"TranscriptionModule";

		/// <summary>
		/// These per-instance paths stay null until SetSelectedModuleXPath runs in the constructor,
		/// and they never change afterwards.
		/// </summary>
		private string strViewableOptionsGroupXPath;
		private string strViewableOptionsUserXPath;
		private string strViewableOptionsFolderDesignXPath;
		private string strViewableOptionsWorkflowXPath;
		private string strViewableOptionsEmailFTPXPath;
		#endregion
		#region Constractor
		protected readonly uint selectedModule;

		public uint uiSelectedModule
		{
			get
			{
				return this.selectedModule;
			}
		}

		private void SetSelectedModuleXPath()
		{
			// Module 1 selects DictationModule; every other value, 0 included, selects
			// TranscriptionModule. For example, 1 gives "/ViewableOptions/DictationModule/@group"
			// and 2 gives "/ViewableOptions/TranscriptionModule/@group".
			strViewableOptionsGroupXPath = string.Format(
				@"/ViewableOptions/{0}/@group",
				uiSelectedModule == 1u ? cstrDictationModuleXPath : cstrTranscriptionModuleXPath);

			strViewableOptionsUserXPath = string.Format(
				@"/ViewableOptions/{0}/@fixed",
				uiSelectedModule == 1u ? cstrDictationModuleXPath : cstrTranscriptionModuleXPath);

			strViewableOptionsFolderDesignXPath = string.Format(
				@"/ViewableOptions/{0}/FolderDesign",
				uiSelectedModule == 1u ? cstrDictationModuleXPath : cstrTranscriptionModuleXPath);

			strViewableOptionsWorkflowXPath = string.Format(
				@"/ViewableOptions/{0}/Workflow",
				uiSelectedModule == 1u ? cstrDictationModuleXPath : cstrTranscriptionModuleXPath);

			strViewableOptionsEmailFTPXPath = string.Format(
				@"/ViewableOptions/{0}/EmailFTP",
				uiSelectedModule == 1u ? cstrDictationModuleXPath : cstrTranscriptionModuleXPath);
		}

		public CfgMnViewableOptions(XmlDocument xmlDoc, uint selectModule)
					: base(xmlDoc)
		{
			// This must be assigned before SetSelectedModuleXPath runs, because that method reads
			// it through uiSelectedModule. Called earlier, it would see 0 and build
			// TranscriptionModule paths.
			this.selectedModule = selectModule;
			SetSelectedModuleXPath();
		}
		#endregion

		#region public

		public string strViewableOptionsGroup
		{
			get
			{
				return getValue(strViewableOptionsGroupXPath);
			}
			set
			{
				setValue(strViewableOptionsGroupXPath, value);
			}
		}

		public string strViewableOptionsUser
		{
			get
			{
				return getValue(strViewableOptionsUserXPath);
			}
			set
			{
				setValue(strViewableOptionsUserXPath, value);
			}
		}

		public uint uiViewableOptionsFolderDesign
		{
			get
			{
				return getUintValue(strViewableOptionsFolderDesignXPath);
			}
			set
			{
				setValue(strViewableOptionsFolderDesignXPath, value.ToString());
			}
		}
		
		public uint uiViewableOptionsWorkflow
		{
			get
			{
				return getUintValue(strViewableOptionsWorkflowXPath);
			}
			set
			{
				setValue(strViewableOptionsWorkflowXPath, value.ToString());
			}
		}
		
		public uint uiViewableOptionsEmailFTP
		{
			get
			{
				return getUintValue(strViewableOptionsEmailFTPXPath);
			}
			set
			{
				setValue(strViewableOptionsEmailFTPXPath, value.ToString());
			}
		}

		#endregion

		#region protected

		protected override Hashtable GetApplyItems()
		{
			Hashtable hlst = new Hashtable();

			hlst.Add("uiViewableOptionsFolderDesign", "chkFolderDesign");
			hlst.Add("uiViewableOptionsWorkflow", "chkWorkflow");
			hlst.Add("uiViewableOptionsEmailFTP", "chkEmailFTP");

			return hlst;
		}
		#endregion
		#region Implements of abstract method
		/// <summary>
		/// Apply & Merge
		/// </summary>
		/// <param name="oSrc"></param>
		/// <param name="masterKey"></param>
		/// <returns></returns>
		public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
		{
			return base.ApplyMerge(oSrc, masterKey);
		}
		#endregion
	}
}
