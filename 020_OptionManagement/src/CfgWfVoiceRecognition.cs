/*
 * Exposes the VoiceRecognition section of an option document through getValue and setValue. It
 * covers a Range value, noise cancellation and automatic playback flags under Others, and group
 * and fixed settings for Range and for Others. Unsigned values fall back to Int32.MaxValue when
 * uint.TryParse rejects the stored text. GetApplyItems maps five properties to item names, and
 * ApplyMerge only delegates to the base merge.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// CfgWfVoiceRecognition の概要の説明です。
	/// </summary>
	public class CfgWfVoiceRecognition : CfgElementBase
	{
		private const string strRangeXPath = "/VoiceRecognition/Range/Value";
		private const string strRangeGroupXPath = "/VoiceRecognition/Range/@group";
		private const string strRangeUserXPath = "/VoiceRecognition/Range/@fixed";
		private const string strOthersGroupXPath = "/VoiceRecognition/Others/@group";
		private const string strOthersUserXPath = "/VoiceRecognition/Others/@fixed";
		private const string strOthersUseNoiseCancellationXPath = "/VoiceRecognition/Others/UseNoiseCancellation";
		private const string strOthersAutomaticPlaybackXPath = "/VoiceRecognition/Others/AutomaticPlayback";

		public uint uiRange
		{
			get
			{
				uint uiDefVal;
				// Range text such as "" or "-5" fails the parse and reads as 2147483647.
				if (!uint.TryParse(getValue(strRangeXPath), out uiDefVal))
				{
					uiDefVal = System.Int32.MaxValue;
				}
				return uiDefVal;
			}
			set
			{
				// Written as decimal text, e.g. 10 becomes "10", which the getter parses back
				// unchanged.
				setValue(strRangeXPath, value.ToString());
			}
		}
		public string strRangeGroup
		{
			get
			{
				return getValue(strRangeGroupXPath);
			}
			set
			{
				setValue(strRangeGroupXPath, value);
			}
		}
		public string strRangeUser
		{
			get
			{
				return getValue(strRangeUserXPath);
			}
			set
			{
				setValue(strRangeUserXPath, value);
			}
		}
		public string strOthersGroup
		{
			get
			{
				return getValue(strOthersGroupXPath);
			}
			set
			{
				setValue(strOthersGroupXPath, value);
			}
		}
		public string strOthersUser
		{
			get
			{
				return getValue(strOthersUserXPath);
			}
			set
			{
				setValue(strOthersUserXPath, value);
			}
		}
		public uint uiOthersUseNoiseCancellation
		{
			get
			{
				uint uiDefVal;
				// Both Others flags use the same parse and the same 2147483647 fallback as Range.
				if (!uint.TryParse(getValue(strOthersUseNoiseCancellationXPath), out uiDefVal))
				{
					uiDefVal = System.Int32.MaxValue;
				}
				return uiDefVal;
			}
			set
			{
				setValue(strOthersUseNoiseCancellationXPath, value.ToString());
			}
		}
		public uint uiOthersAutomaticPlayback
		{
			get
			{
				uint uiDefVal;
				if (!uint.TryParse(getValue(strOthersAutomaticPlaybackXPath), out uiDefVal))
				{
					uiDefVal = System.Int32.MaxValue;
				}
				return uiDefVal;
			}
			set
			{
				setValue(strOthersAutomaticPlaybackXPath, value.ToString());
			}
		}

		public CfgWfVoiceRecognition(System.Xml.XmlDocument xmlDoc) : base(xmlDoc)
		{
		}
		/// <summary>
		/// 子クラスがオーバーライドするメソッド
		/// オーバーライド先ではこのXMLが管理可能な Item と XmlPath の対応
		/// Hashtable へのキーは項目側の名称
		/// </summary>
		override protected Hashtable GetApplyItems()
		{
			// The @fixed user properties for Range and Others have no entry; Hashtable.Add would
			// throw if a key were repeated.
			Hashtable htItemPath = new Hashtable();
			htItemPath.Add("uiRange", "pnlRange");
			htItemPath.Add("strRangeGroup", "chkLockRange");
			htItemPath.Add("uiOthersUseNoiseCancellation", "chkUseNoise");
			htItemPath.Add("uiOthersAutomaticPlayback", "chkPlay");
			htItemPath.Add("strOthersGroup", "chkLockOthers");
			return htItemPath;
		}
		/// <summary>
		/// 継承先のクラスでオーバーライドするメソッド
		/// 特殊な儀式を行いたい場合のみ、使用します。
		/// 
		/// とんでくるのは、自分自身のXMLDocumentと、なんの関連もないXMLDocumentなので、
		/// masterKeyを使って、かたっぱしからチェックすることになります。
		/// </summary>
		override public bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
		{
			// Unlike the sibling sections, no OptionMergeList step runs here, and the result is
			// the one base.ApplyMerge returns.
			return base.ApplyMerge(oSrc, masterKey);
		}
	}
}
