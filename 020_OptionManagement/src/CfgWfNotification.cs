/*
 * Exposes the notification settings stored in an XmlDocument as typed properties, each tied to a
 * fixed absolute XPath under the /Notification/Notification element. The class has no fields
 * besides its XPath constants. Every property reads through the base class's getValue and writes
 * through setValue, so all values live in the document passed to the constructor. Numeric
 * properties parse the stored text as an unsigned integer and fall back to 2147483647 when parsing
 * fails, while string properties return the text unchanged. GetApplyItems pairs property names
 * with control names for the base class, and ApplyMerge defers entirely to the base merge.
 */
using System.Xml;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// 通知設定情報クラス
	/// </summary>
	public class CfgWfNotification : CfgElementBase
	{

		/// <summary> 参加者グループ参照名 XPath </summary>
		private const string strNotificationGroupXPath = @"/Notification/Notification/@group";
		/// <summary> 特定のユーザー XPath </summary>
		private const string strNotificationUserXPath = @"/Notification/Notification/@fixed";
		/// <summary> 校正着手通知 XPath </summary>
		private const string strNotificationNotifyNewDictationXPath = @"/Notification/Notification/NotifyNewDictation";
		/// <summary> n分間隔 XPath </summary>
		private const string strNotificationIntervalXPath = @"/Notification/Notification/Interval";
		/// <summary> 校正請求を残している場合 XPath </summary>
		private const string strNotificationRemaindDictationXPath = @"/Notification/Notification/RemaindDictation";
		/// <summary> High Priority 指定の校正データ XPath </summary>
		private const string strNotificationHighPriorityDictationXPath = @"/Notification/Notification/HighPriorityDictation";
		/// <summary> 通知時にダイアログ通知 XPath </summary>
		private const string strNotificationDialogNotificationXPath = @"/Notification/Notification/DialogNotification";
		/// <summary> 通知時に音声通知 XPath </summary>
		private const string strNotificationSoundNotificationXPath = @"/Notification/Notification/SoundNotification";
		/// <summary> 通知時に再生する音声ファイル XPath </summary>
		private const string strNotificationSoundFileXPath = @"/Notification/Notification/SoundFile";
		/// <summary> 校正データ閉じる XPath </summary>
		private const string strNotificationClosingXPath = @"/Notification/Notification/Closing";
		/// <summary> 優先レベル順の順序 XPath </summary>
		private const string strDispItemsPriorityLevelXPath = @"/Notification/Notification/DisplayItems/PriorityLevel";
		/// <summary>
		/// The order value is the order attribute of the same PriorityLevel element whose text
		/// holds the on/off value. One element therefore carries both settings, and writing one
		/// must not disturb the other. Each display item below repeats this pairing.
		/// </summary>
		private const string strDispItemsPriorityLevelOrderXPath = @"/Notification/Notification/DisplayItems/PriorityLevel/@order";
		/// <summary> ファイル名順の順序 XPath </summary>
		private const string strDispItemsFileNameXPath = @"/Notification/Notification/DisplayItems/FileName";
		/// <summary>
		/// FileName pairs an element text value (enable) with its order attribute, the same way
		/// PriorityLevel does.
		/// </summary>
		private const string strDispItemsFileNameOrderXPath = @"/Notification/Notification/DisplayItems/FileName/@order";
		/// <summary> 作成者ID順の順序 XPath </summary>
		private const string strDispItemsAuthorIDXPath = @"/Notification/Notification/DisplayItems/AuthorID";
		/// <summary>
		/// AuthorID follows the same element-plus-order-attribute pairing.
		/// </summary>
		private const string strDispItemsAuthorIDOrderXPath = @"/Notification/Notification/DisplayItems/AuthorID/@order";
		/// <summary> 作業タイプ順の順序 XPath </summary>
		private const string strDispItemsWorkTypeIDXPath = @"/Notification/Notification/DisplayItems/WorkTypeID";
		/// <summary>
		/// WorkTypeID follows the same element-plus-order-attribute pairing.
		/// </summary>
		private const string strDispItemsWorkTypeIDOrderXPath = @"/Notification/Notification/DisplayItems/WorkTypeID/@order";
		/// <summary> Folder順の順序 XPath </summary>
		private const string strDispItemsFolderXPath = @"/Notification/Notification/DisplayItems/Folder";
		/// <summary>
		/// Folder follows the same element-plus-order-attribute pairing.
		/// </summary>
		private const string strDispItemsFolderOrderXPath = @"/Notification/Notification/DisplayItems/Folder/@order";
		/// <summary> 校正データ受信順の順序 XPath </summary>
		private const string strDispItemsReceivedXPath = @"/Notification/Notification/DisplayItems/Received";
		/// <summary>
		/// Received follows the same element-plus-order-attribute pairing.
		/// </summary>
		private const string strDispItemsReceivedOrderXPath = @"/Notification/Notification/DisplayItems/Received/@order";
		/// <summary> 送信者順の順序 XPath </summary>
		private const string strDispItemsSenderXPath = @"/Notification/Notification/DisplayItems/Sender";
		/// <summary>
		/// Sender follows the same element-plus-order-attribute pairing.
		/// </summary>
		private const string strDispItemsSenderOrderXPath = @"/Notification/Notification/DisplayItems/Sender/@order";
		/// <summary> OptionItem1順の順序 XPath </summary>
		private const string strDispItemsOptionItem1XPath = @"/Notification/Notification/DisplayItems/OptionItem1";
		/// <summary>
		/// OptionItem1 through OptionItem10 each get an element path and an order attribute path.
		/// That makes ten identical pairs that differ only in the numeric suffix.
		/// </summary>
		private const string strDispItemsOptionItem1OrderXPath = @"/Notification/Notification/DisplayItems/OptionItem1/@order";
		/// <summary> OptionItem2順の順序 XPath </summary>
		private const string strDispItemsOptionItem2XPath = @"/Notification/Notification/DisplayItems/OptionItem2";
		private const string strDispItemsOptionItem2OrderXPath = @"/Notification/Notification/DisplayItems/OptionItem2/@order";
		/// <summary> OptionItem3順の順序 XPath </summary>
		private const string strDispItemsOptionItem3XPath = @"/Notification/Notification/DisplayItems/OptionItem3";
		private const string strDispItemsOptionItem3OrderXPath = @"/Notification/Notification/DisplayItems/OptionItem3/@order";
		/// <summary> OptionItem4順の順序 XPath </summary>
		private const string strDispItemsOptionItem4XPath = @"/Notification/Notification/DisplayItems/OptionItem4";
		private const string strDispItemsOptionItem4OrderXPath = @"/Notification/Notification/DisplayItems/OptionItem4/@order";
		/// <summary> OptionItem5順の順序 XPath </summary>
		private const string strDispItemsOptionItem5XPath = @"/Notification/Notification/DisplayItems/OptionItem5";
		private const string strDispItemsOptionItem5OrderXPath = @"/Notification/Notification/DisplayItems/OptionItem5/@order";
		/// <summary> OptionItem6順の順序 XPath </summary>
		private const string strDispItemsOptionItem6XPath = @"/Notification/Notification/DisplayItems/OptionItem6";
		private const string strDispItemsOptionItem6OrderXPath = @"/Notification/Notification/DisplayItems/OptionItem6/@order";
		/// <summary> OptionItem7順の順序 XPath </summary>
		private const string strDispItemsOptionItem7XPath = @"/Notification/Notification/DisplayItems/OptionItem7";
		private const string strDispItemsOptionItem7OrderXPath = @"/Notification/Notification/DisplayItems/OptionItem7/@order";
		/// <summary> OptionItem8順の順序 XPath </summary>
		private const string strDispItemsOptionItem8XPath = @"/Notification/Notification/DisplayItems/OptionItem8";
		private const string strDispItemsOptionItem8OrderXPath = @"/Notification/Notification/DisplayItems/OptionItem8/@order";
		/// <summary> OptionItem9順の順序 XPath </summary>
		private const string strDispItemsOptionItem9XPath = @"/Notification/Notification/DisplayItems/OptionItem9";
		private const string strDispItemsOptionItem9OrderXPath = @"/Notification/Notification/DisplayItems/OptionItem9/@order";
		/// <summary> OptionItem10順の順序 XPath </summary>
		private const string strDispItemsOptionItem10XPath = @"/Notification/Notification/DisplayItems/OptionItem10";
		private const string strDispItemsOptionItem10OrderXPath = @"/Notification/Notification/DisplayItems/OptionItem10/@order";
		/// <summary> 校正完了出力の順序 XPath </summary>
		private const string strDispItemsAutoClosingXPath = @"/Notification/Notification/DisplayItems/AutoClosing";
		/// <summary>
		/// AutoClosing and ClosingTime sit under DisplayItems but have no order attribute path,
		/// unlike every other display item.
		/// </summary>
		private const string strDispItemsClosingTimeXPath = @"/Notification/Notification/DisplayItems/ClosingTime";

		/// <summary>
		/// 参加者グループ参照名
		/// </summary>
		public string strNotificationGroup
		{
			// Returns the group attribute text exactly as getValue yields it, with no parsing and
			// no default substituted.
			get
			{
				return getValue(strNotificationGroupXPath);
			}
			set
			{
				// Writes the string as given. No trimming or validation happens here.
				setValue(strNotificationGroupXPath, value);
			}
		}
		/// <summary>
		/// 特定のユーザー
		/// </summary>
		public string strNotificationUser
		{
			// Reads the fixed attribute, which lives on the same inner Notification element as the
			// group attribute.
			get
			{
				return getValue(strNotificationUserXPath);
			}
			set
			{
				// Stores the value verbatim in the fixed attribute.
				setValue(strNotificationUserXPath, value);
			}
		}
		/// <summary>
		/// 校正着手通知
		/// </summary>
		public uint uiNotificationNotifyNewDictation
		{
			// Parses the stored text with uint.TryParse using default integer rules. For example,
			// "1" yields 1, while a null, empty, or non-numeric value makes TryParse return false.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strNotificationNotifyNewDictationXPath), out ret))
				{
					// This fallback is the largest int value. Callers cannot tell it apart from a
					// stored "2147483647", since both give the same result.
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the number as decimal digits, so the getter reads back the same value.
				setValue(strNotificationNotifyNewDictationXPath, value.ToString());
			}
		}
		/// <summary>
		/// n分間隔
		/// </summary>
		public uint uiNotificationInterval
		{
			// Leading and trailing whitespace is allowed by the default parse style, so " 5 "
			// yields 5.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strNotificationIntervalXPath), out ret))
				{
					// A negative value such as "-1" cannot be a uint, so it fails parsing and
					// lands here.
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Any uint can be written, including 0. No range check limits the interval value.
				setValue(strNotificationIntervalXPath, value.ToString());
			}
		}
		/// <summary>
		/// 校正請求を残している場合
		/// </summary>
		public uint uiNotificationRemaindDictation
		{
			// Text such as "1.0" or "1,000" fails the default integer parse and yields the
			// fallback.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strNotificationRemaindDictationXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Stores value.ToString(), which has no group separators for a uint, so it always
				// reparses.
				setValue(strNotificationRemaindDictationXPath, value.ToString());
			}
		}
		/// <summary>
		/// High Priority 指定の校正データ
		/// </summary>
		public uint uiNotificationHighPriorityDictation
		{
			// "4294967295" is the largest value that parses. "4294967296" overflows, TryParse
			// returns false, and the fallback is used.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strNotificationHighPriorityDictationXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			// Setting the fallback value 2147483647 writes it to the document as an ordinary
			// number.
			set
			{
				setValue(strNotificationHighPriorityDictationXPath, value.ToString());
			}
		}
		/// <summary>
		/// 通知時にダイアログ通知
		/// </summary>
		public uint uiNotificationDialogNotification
		{
			// A leading plus sign is accepted, so "+1" yields 1.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strNotificationDialogNotificationXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the decimal text of the flag, with no restriction to 0 or 1.
				setValue(strNotificationDialogNotificationXPath, value.ToString());
			}
		}
		/// <summary>
		/// 通知時に音声通知
		/// </summary>
		public uint uiNotificationSoundNotification
		{
			// Leading zeros are accepted, so "01" yields 1.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strNotificationSoundNotificationXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Accepts any uint. The stored text is only digits.
				setValue(strNotificationSoundNotificationXPath, value.ToString());
			}
		}
		/// <summary>
		/// 通知時に再生する音声ファイル
		/// </summary>
		public string strNotificationSoundFile
		{
			get
			{
				// Returns the raw text, with no check that it names an existing file.
				return getValue(strNotificationSoundFileXPath);
			}
			set
			{
				// Stores the path text as given.
				setValue(strNotificationSoundFileXPath, value);
			}
		}
		/// <summary>
		/// 校正データ閉じる
		/// </summary>
		public uint uiNotificationClosing
		{
			// Same parse-or-fallback rule as the other numeric properties: any unparsable text
			// returns 2147483647.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strNotificationClosingXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the decimal text to the Closing element.
				setValue(strNotificationClosingXPath, value.ToString());
			}
		}
		/// <summary>
		/// 優先レベル順の順序有効設定
		/// </summary>
		public uint uiNotificationPriorityLevel
		{
			// Reads the element text of PriorityLevel, not its order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsPriorityLevelXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Overwrites only the element text. The order attribute uses its own XPath and
				// property.
				setValue(strDispItemsPriorityLevelXPath, value.ToString());
			}
		}
		/// <summary>
		/// 優先レベル順の順序
		/// </summary>
		public uint uiNotificationPriorityLevelOrder
		{
			// Reads the order attribute of PriorityLevel. A missing or non-numeric attribute gives
			// the fallback.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsPriorityLevelOrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the order attribute as decimal text. Nothing checks that orders across
				// display items are distinct.
				setValue(strDispItemsPriorityLevelOrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// ファイル名順の順序有効設定
		/// </summary>
		public uint uiNotificationFileName
		{
			// Reads the FileName element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsFileNameXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the FileName element text as decimal.
				setValue(strDispItemsFileNameXPath, value.ToString());
			}
		}
		/// <summary>
		/// ファイル名順の順序
		/// </summary>
		public uint uiNotificationFileNameOrder
		{
			// Reads the FileName order attribute. For example, order="3" yields 3.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsFileNameOrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the order attribute. Duplicate orders with another item are not detected
				// here.
				setValue(strDispItemsFileNameOrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// 許諾ID順の順序有効設定
		/// </summary>
		public uint uiNotificationAuthorID
		{
			// Reads the AuthorID element text, with the fallback on failure.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsAuthorIDXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the AuthorID element text.
				setValue(strDispItemsAuthorIDXPath, value.ToString());
			}
		}
		/// <summary>
		/// 許諾ID順の順序
		/// </summary>
		public uint uiNotificationAuthorIDOrder
		{
			// Reads the AuthorID order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsAuthorIDOrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the AuthorID order attribute.
				setValue(strDispItemsAuthorIDOrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// 作業タイプ名順の順序有効設定
		/// </summary>
		public uint uiNotificationWorkTypeID
		{
			// Reads the WorkTypeID element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsWorkTypeIDXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the WorkTypeID element text.
				setValue(strDispItemsWorkTypeIDXPath, value.ToString());
			}
		}
		/// <summary>
		/// 作業タイプ名順の順序
		/// </summary>
		public uint uiNotificationWorkTypeIDOrder
		{
			// Reads the WorkTypeID order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsWorkTypeIDOrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the WorkTypeID order attribute.
				setValue(strDispItemsWorkTypeIDOrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// フォルダ順の順序有効設定
		/// </summary>
		public uint uiNotificationFolder
		{
			// Reads the Folder element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsFolderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the Folder element text.
				setValue(strDispItemsFolderXPath, value.ToString());
			}
		}
		/// <summary>
		/// フォルダ順の順序
		/// </summary>
		public uint uiNotificationFolderOrder
		{
			// Reads the Folder order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsFolderOrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the Folder order attribute.
				setValue(strDispItemsFolderOrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// 校正データ受信順の順序有効設定
		/// </summary>
		public uint uiNotificationReceived
		{
			// Reads the Received element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsReceivedXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the Received element text.
				setValue(strDispItemsReceivedXPath, value.ToString());
			}
		}
		/// <summary>
		/// 校正データ受信順の順序
		/// </summary>
		public uint uiNotificationReceivedOrder
		{
			get
			{
				// Reads the Received order attribute.
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsReceivedOrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the Received order attribute.
				setValue(strDispItemsReceivedOrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// 送信者順の順序有効設定
		/// </summary>
		public uint uiNotificationSender
		{
			// Reads the Sender element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsSenderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the Sender element text.
				setValue(strDispItemsSenderXPath, value.ToString());
			}
		}
		/// <summary>
		/// 送信者順の順序
		/// </summary>
		public uint uiNotificationSenderOrder
		{
			// Reads the Sender order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsSenderOrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the Sender order attribute.
				setValue(strDispItemsSenderOrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem1順の順序有効設定
		/// </summary>
		public uint uiNotificationOptionItem1
		{
			// OptionItem1 through OptionItem10 getters share identical logic and differ only in
			// XPath.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem1XPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the OptionItem1 element text.
				setValue(strDispItemsOptionItem1XPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem1順の順序
		/// </summary>
		public uint uiNotificationOptionItem1Order
		{
			// Reads the OptionItem1 order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem1OrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the OptionItem1 order attribute.
				setValue(strDispItemsOptionItem1OrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem2順の順序有効設定
		/// </summary>
		public uint uiNotificationOptionItem2
		{
			// Reads the OptionItem2 element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem2XPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem2XPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem2順の順序
		/// </summary>
		public uint uiNotificationOptionItem2Order
		{
			// Reads the OptionItem2 order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem2OrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem2OrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem3順の順序有効設定
		/// </summary>
		public uint uiNotificationOptionItem3
		{
			// Reads the OptionItem3 element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem3XPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem3XPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem3順の順序
		/// </summary>
		public uint uiNotificationOptionItem3Order
		{
			// Reads the OptionItem3 order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem3OrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem3OrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem4順の順序有効設定
		/// </summary>
		public uint uiNotificationOptionItem4
		{
			// Reads the OptionItem4 element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem4XPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem4XPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem4順の順序
		/// </summary>
		public uint uiNotificationOptionItem4Order
		{
			// Reads the OptionItem4 order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem4OrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem4OrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem5順の順序有効設定
		/// </summary>
		public uint uiNotificationOptionItem5
		{
			// Reads the OptionItem5 element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem5XPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem5XPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem5順の順序
		/// </summary>
		public uint uiNotificationOptionItem5Order
		{
			// Reads the OptionItem5 order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem5OrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem5OrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem6順の順序有効設定
		/// </summary>
		public uint uiNotificationOptionItem6
		{
			// Reads the OptionItem6 element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem6XPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem6XPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem6順の順序
		/// </summary>
		public uint uiNotificationOptionItem6Order
		{
			// Reads the OptionItem6 order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem6OrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem6OrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem7順の順序有効設定
		/// </summary>
		public uint uiNotificationOptionItem7
		{
			// Reads the OptionItem7 element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem7XPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem7XPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem7順の順序
		/// </summary>
		public uint uiNotificationOptionItem7Order
		{
			// Reads the OptionItem7 order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem7OrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem7OrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem8順の順序有効設定
		/// </summary>
		public uint uiNotificationOptionItem8
		{
			// Reads the OptionItem8 element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem8XPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem8XPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem8順の順序
		/// </summary>
		public uint uiNotificationOptionItem8Order
		{
			// Reads the OptionItem8 order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem8OrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem8OrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem9順の順序有効設定
		/// </summary>
		public uint uiNotificationOptionItem9
		{
			// Reads the OptionItem9 element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem9XPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem9XPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem9順の順序
		/// </summary>
		public uint uiNotificationOptionItem9Order
		{
			// Reads the OptionItem9 order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem9OrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem9OrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem10順の順序有効設定
		/// </summary>
		public uint uiNotificationOptionItem10
		{
			// Reads the OptionItem10 element text.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem10XPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem10XPath, value.ToString());
			}
		}
		/// <summary>
		/// OptionItem10順の順序
		/// </summary>
		public uint uiNotificationOptionItem10Order
		{
			// Reads the OptionItem10 order attribute.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsOptionItem10OrderXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				setValue(strDispItemsOptionItem10OrderXPath, value.ToString());
			}
		}
		/// <summary>
		/// 校正完了出力有効設定
		/// </summary>
		public uint uiNotificationAutoClosing
		{
			// Reads the AutoClosing element under DisplayItems. This element has no order
			// counterpart.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsAutoClosingXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes the AutoClosing element text.
				setValue(strDispItemsAutoClosingXPath, value.ToString());
			}
		}
		/// <summary>
		/// 校正完了出力
		/// </summary>
		public uint uiNotificationClosingTime
		{
			// Reads the ClosingTime element as a plain uint. A value such as "30" yields 30, and
			// bad text yields the fallback.
			get
			{
				uint ret;
				if (!uint.TryParse(getValue(strDispItemsClosingTimeXPath), out ret))
				{
					ret = 2147483647u;
				}

				return ret;
			}
			set
			{
				// Writes ClosingTime as decimal text, with no range limit.
				setValue(strDispItemsClosingTimeXPath, value.ToString());
			}
		}
		/// <summary>
		/// Hands the document to the base class. Every property in this class reads and writes
		/// through the base helpers against it.
		/// </summary>
		public CfgWfNotification(XmlDocument xmlDoc)
			: base(xmlDoc)
		{
		}

		/// <summary>
		/// 各コントロールが登録されたHashTableを返します。
		/// </summary>
		/// <returns></returns>
		protected override Hashtable GetApplyItems()
		{
			// A new table is built on each call, so a caller that modifies the result does not
			// affect later calls.
			Hashtable htCollection = new Hashtable();
			#region アイテム
			// Keys are property names of this class written as strings. Renaming a property
			// requires updating its key here, because nothing links them at compile time.
			htCollection.Add("uiNotificationNotifyNewDictation", "chkSpecifiedInterval");
			htCollection.Add("uiNotificationInterval", "updwnInterval");
			htCollection.Add("uiNotificationRemaindDictation", "chkRemainDictation");
			htCollection.Add("uiNotificationHighPriorityDictation", "chkNotifyHighPriority");
			htCollection.Add("uiNotificationDialogNotification", "chkDialogNotification");
			// Many keys share the value btnCustomizeDisplay. Hashtable allows repeated values, but
			// a repeated key would make Add throw ArgumentException.
			htCollection.Add("uiNotificationPriorityLevel", "btnCustomizeDisplay");
			// Hashtable enumeration does not follow insertion order, so where an entry appears in
			// this list has no effect on the result.
			htCollection.Add("uiNotificationPriorityLevelOrder", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationFileName", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationAuthorID", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationWorkTypeID", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationFolder", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationReceived", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationSender", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem1", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem2", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem3", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem4", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem5", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem6", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem7", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem8", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem9", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem10", "btnCustomizeDisplay");
			// Order keys for the other display items are added here. Each property key still
			// appears exactly once.
			htCollection.Add("uiNotificationFileNameOrder", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationAuthorIDOrder", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationWorkTypeIDOrder", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationFolderOrder", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationReceivedOrder", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationSenderOrder", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem1Order", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem2Order", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem3Order", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem4Order", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem5Order", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem6Order", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem7Order", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem8Order", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem9Order", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationOptionItem10Order", "btnCustomizeDisplay");
			// AutoClosing and ClosingTime map to the same control as the display-item entries.
			htCollection.Add("uiNotificationAutoClosing", "btnCustomizeDisplay");
			htCollection.Add("uiNotificationClosingTime", "btnCustomizeDisplay");
			// The sound flag and the sound file path map to separate controls.
			htCollection.Add("uiNotificationSoundNotification", "chkSoundNotification");
			htCollection.Add("strNotificationSoundFile", "cmbSoundNotification");
			// uiNotificationClosing maps to chkNotifyNewDictation, while
			// uiNotificationNotifyNewDictation maps to chkSpecifiedInterval. Mappings follow these
			// strings, not the similarity of names.
			htCollection.Add("uiNotificationClosing", "chkNotifyNewDictation");
			// strNotificationUser has no entry, so this table pairs no control with it.
			htCollection.Add("strNotificationGroup", "chkNotificationLock");
			#endregion

			// Returns 43 entries, one for every property except strNotificationUser.
			return htCollection;
		}
		/// <summary>
		/// Passes both arguments straight to the base merge and returns its result, so merge
		/// behaviour is entirely the base class's.
		/// </summary>
		public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
		{
			return base.ApplyMerge(oSrc,masterKey);
		}	
	}
}
