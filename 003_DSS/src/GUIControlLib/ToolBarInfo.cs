/*
 * Supplies toolbar images that change with state. Each Image is cached by resource name, so
 * repeated calls return the same reference and the screen can compare references. OriginalClitera
 * gives a lazily created instance shared between screens.
 */
using System.Collections.Generic;
using System.Drawing;
using DSS.GUIResourceLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 状態で絵が変わるツールボタン(ホットキー ON/OFF、スピーカ選択)の画像。
	/// 同じ種類と大きさには同じ Image を返す(画面は参照の比較で切り替えを判断する)。
	/// </summary>
	public class ToolBarInfo
	{
		public enum ToolBarType
		{
			/// <summary>
			/// Each alias shares its base value; the base order must match the names array, which
			/// GetImage indexes by (int)type.
			/// </summary>
			HotkeysOn = 0, HOTKEY_ON = HotkeysOn,
			HotkeysOff, HOTKEY_OFF = HotkeysOff,
			PCSpeaker, PCSPEAKER = PCSpeaker, SelectPCSpeakerToolBar = PCSpeaker,
			HandyRecorderSpeaker, MINOZADEVICE = HandyRecorderSpeaker, SelectMinozaDeviceSpeakerToolBar = HandyRecorderSpeaker,
		}

		public enum IconSize
		{
			Small = 0, IconSmall = Small,
			Large, IconLarge = Large,
		}

		private static readonly string[] names = { "HotkeysOn", "HotkeysOff", "PCSpeaker", "DeviceSpeaker" };
		private static ToolBarInfo original;
		private readonly Dictionary<string, Image> images = new Dictionary<string, Image>();

		/// <summary>画面どうしで共有する既定のインスタンス。</summary>
		public static ToolBarInfo OriginalClitera
		{
			get
			{
				if (original == null)
				{
					original = new ToolBarInfo();
				}
				return original;
			}
		}

		public Image GetImage(ToolBarType type, IconSize size)
		{
			// Example: HandyRecorderSpeaker (3) at Large gives "DM_TM_Icon_TB_DeviceSpeaker_32",
			// and HotkeysOn at Small gives "DM_TM_Icon_TB_HotkeysOn_22".
			string name = "DM_TM_Icon_TB_" + names[(int)type] + (size == IconSize.Small ? "_22" : "_32");
			Image image;
			if (!this.images.TryGetValue(name, out image))
			{
				// Whatever Accessor returns is stored, so each resource name is loaded at most
				// once per instance.
				image = Accessor.GetImage(name);
				this.images[name] = image;
			}
			return image;
		}
	}
}
