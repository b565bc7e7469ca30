using OptionManagement;

namespace DSS.PlayerLib
{
	/// <summary>
	/// オーディオのフォーマット情報クラス
	/// </summary>
	class AudioFormatTable
	{
		#region フィールド
		//! フォーマット情報
		static AUDIOFORMAT[] itemTable = null;
		//! ID情報
		static OptionManagement.AudioFormat[] idTable = null;
		#endregion

		#region メソッド
		/// <summary>
		/// 情報の初期化
		/// </summary>
		static void Initialize()
		{
			//データ初期化
			if (itemTable == null)
			{
				// Both tables are built on first use and matched by index, so entry i here must
				// describe the same format as entry i of idTable; adding, removing or reordering a
				// row in one table without the other silently maps formats to the wrong id.
				itemTable = new AUDIOFORMAT[]
				{
					//========= PCM サンプリングレート 44.1kHz 16bit ==============
					//! ステレオ　PCM 44.1kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 2, 44100, 1411200, 16),
					//! モノラル　PCM 44.1kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 1, 44100, 705600, 16),
					//========= PCM サンプリングレート 32kHz 16bit ==============
					//! ステレオ　PCM 32kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 2, 32000, 1024000, 16),
					//! モノラル　PCM 32kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 1, 32000, 512000, 16),
					//========= PCM サンプリングレート 22.05kHz 16bit ==============
					//! ステレオ　PCM 22.05kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 2, 22050, 705600, 16),
					//! モノラル　PCM 22.05kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 1, 22050, 352800, 16),
					//========= PCM サンプリングレート 16kHz 16bit ==============
					//! ステレオ　PCM 16kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 2, 16000, 512000, 16),
					//! モノラル　PCM 16kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 1, 16000, 256000, 16),
					//========= PCM サンプリングレート 12kHz 16bit ==============
					//! ステレオ　PCM 12kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 2, 12000, 384000, 16),
					//! モノラル　PCM 12kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 1, 12000, 192000, 16),
					//========= PCM サンプリングレート 11.025kHz 16bit ==============
					//! ステレオ　PCM 11.025kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 2, 11025, 352800, 16),
					//! モノラル　PCM 11.025kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 1, 11025, 176400, 16),
					//========= PCM サンプリングレート 8kHz 16bit ==============
					//! ステレオ　PCM 8kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 2, 8000, 256000, 16),
					//! モノラル　PCM 8kHz 16bit
					new AUDIOFORMAT(7, 255, 0, 1, 8000, 128000, 16),
					//========= MSGSM ==============
					//! MSGSM 8kHz
					new AUDIOFORMAT(1, 0x0002, 0, 1, 8000, 6300, 16),
					//! MSGSM 12kHz
					new AUDIOFORMAT(1, 0x0000, 0, 1, 12000, 13700, 16),
					//! MSGSM 11.025kHz
					new AUDIOFORMAT(1, 0x0000, 0, 1, 11025, 13700, 16),
					//========= GSM ==============
					//! GSM 8kHz
					new AUDIOFORMAT(2, 0x0002, 0, 1, 8000, 6300, 16),
					//! GSM 12kHz
					new AUDIOFORMAT(2, 0x0000, 0, 1, 12000, 13700, 16),
					//! GSM 11.025kHz
					new AUDIOFORMAT(2, 0x0000, 0, 1, 11025, 13700, 16),
					//! GSM LP-DT
					new AUDIOFORMAT(2, 0x0006, 0, 1, 16000, 28000, 16),
					//========= MPEG Layer3 ==============
					//! 8kHz 8kbps モノラル
					new AUDIOFORMAT(3, 0x0014, 0, 1, 8000, 8000, 16),
					//! 22.05kHz 16kbps モノラル
					new AUDIOFORMAT(3, 0x0016, 0, 1, 22050, 16000, 16),
					//! 44.1kHz 32kbps モノラル
					new AUDIOFORMAT(3, 0x0010, 0, 1, 44100, 32000, 16),
					//! 44.1kHz 48kbps モノラル
					new AUDIOFORMAT(3, 0x0012, 0, 1, 44100, 48000, 16),
					//! 8kHz 12kbps ステレオ
					new AUDIOFORMAT(3, 0x0015, 0, 2, 8000, 12000, 16),
					//! 22.05kHz 32kbps ステレオ
					new AUDIOFORMAT(3, 0x0017, 0, 2, 22050, 32000, 16),
					//! 44.1kHz 64kbps ステレオ
					new AUDIOFORMAT(3, 0x0011, 0, 2, 44100, 64000, 16),
					//! 44.1kHz 128kbps ステレオ
					new AUDIOFORMAT(3, 0x0013, 0, 2, 44100, 128000, 16),
				};
			}

			// Each id appears here in the same position as its AUDIOFORMAT row above; MSGSM12 and
			// GSM12 each appear twice, so IdToFormat and IdToType return the first (12 kHz) row
			// for those ids and never the 11.025 kHz one.
			if (idTable == null)
			{
				idTable = new OptionManagement.AudioFormat[]
				{
					//========= PCM サンプリングレート 44.1kHz 16bit ==============
					//! ステレオ　PCM 44.1kHz 16bit
					AudioFormat.S441S16,
					//! モノラル　PCM 44.1kHz 16bit
					AudioFormat.M441S16,
					//========= PCM サンプリングレート 32kHz 16bit ==============
					//! ステレオ　PCM 32kHz 16bit
					AudioFormat.S320S16,
					//! モノラル　PCM 32kHz 16bit
					AudioFormat.M320S16,
					//========= PCM サンプリングレート 22.05kHz 16bit ==============
					//! ステレオ　PCM 22.05kHz 16bit
					AudioFormat.S220S16,
					//! モノラル　PCM 22.05kHz 16bit
					AudioFormat.M220S16,
					//========= PCM サンプリングレート 16kHz 16bit ==============
					//! ステレオ　PCM 16kHz 16bit
					AudioFormat.S160S16,
					//! モノラル　PCM 16kHz 16bit
					AudioFormat.M160S16,
					//========= PCM サンプリングレート 12kHz 16bit ==============
					//! ステレオ　PCM 12kHz 16bit
					AudioFormat.S120S16,
					//! モノラル　PCM 12kHz 16bit
					AudioFormat.M120S16,
					//========= PCM サンプリングレート 11.025kHz 16bit ==============
					//! ステレオ　PCM 11.025kHz 16bit
					AudioFormat.S110S16,
					//! モノラル　PCM 11.025kHz 16bit
					AudioFormat.M110S16,
					//========= PCM サンプリングレート 8kHz 16bit ==============
					//! ステレオ　PCM 8kHz 16bit
					AudioFormat.S080S16,
					//! モノラル　PCM 8kHz 16bit
					AudioFormat.M080S16,
					//========= MSGSM ==============
					//! MSGSM 8kHz
					AudioFormat.MSGSM08,
					//! MSGSM 12kHz
					AudioFormat.MSGSM12,
					//! MSGSM 11.025kHz
					AudioFormat.MSGSM12,
					//========= GSM ==============
					//! GSM 8kHz
					AudioFormat.GSM08,
					//! GSM 12kHz
					AudioFormat.GSM12,
					//! GSM 11.025kHz
					AudioFormat.GSM12,
					//! GSM LP-DT
					AudioFormat.GSM16,
					//========= MPEG Layer3 ==============
					//! 8kHz 8kbps モノラル
					AudioFormat.MP308,
					//! 22.05kHz 16kbps モノラル
					AudioFormat.MP316,
					//! 44.1kHz 32kbps モノラル
					AudioFormat.MP332,
					//! 44.1kHz 48kbps モノラル
					AudioFormat.MP348,
					//! 8kHz 12kbps ステレオ
					AudioFormat.MP412,
					//! 22.05kHz 32kbps ステレオ
					AudioFormat.MP432,
					//! 44.1kHz 64kbps ステレオ
					AudioFormat.MP464,
					//! 44.1kHz 128kbps ステレオ
					AudioFormat.MP4128,
				};
			}
		}
		#endregion

		#region メソッド
		/// <summary>
		/// オーディオフォーマット変換
		/// AUDIOFORMAT → DSS オーディオフォーマットに変換する
		/// </summary>
		/// <param name="format">変換元の AUDIOFORMAT</param>
		/// <returns>DSS オーディオフォーマット</returns>
		static internal OptionManagement.AudioFormat FormatToId( AUDIOFORMAT format )
		{
			// Tables are filled lazily; with no lock, two first callers on different threads may
			// both build them, which only replaces one array with an equal one.
			Initialize();

			// None is returned when no row matches, for example a PCM format at a rate not listed.
			OptionManagement.AudioFormat id = OptionManagement.AudioFormat.None;
			for( int i = 0; i < itemTable.Length; i++ )
			{
				// The second constructor argument and BlockAlign-like fields are not compared;
				// only type, channels, rate and bit depth select a row.
				if (format.FileType == itemTable[i].FileType &&
					format.Channels == itemTable[i].Channels &&
					format.SamplesPerSec == itemTable[i].SamplesPerSec &&
					format.BitsPerSample == itemTable[i].BitsPerSample )
				{
					// For the compressed types 1, 2 and 3 several rows share type, channels and
					// rate (MPEG 44.1 kHz mono has 32 and 48 kbps), so the bit rate must also
					// match to pick the right one.
					if (format.FileType == 1 || format.FileType == 2 || format.FileType == 3)
					{
						// Comparing in whole thousands tolerates small differences below 1000
						// bit/s; 48000 and 48900 both give 48, but 48000 against 32000 gives 48
						// against 32 and the row is skipped.
						if (format.BitsPerSec / 1000 != itemTable[i].BitsPerSec / 1000)
						{
							continue;
						}
						id = idTable[i];
						break;
					}
					else
					{
						// For PCM the bit rate follows from rate, channels and depth, so the first
						// row matching those fields is taken without checking it.
						id = idTable[i];
						break;
					}
				}
			}

			return id;
		}

		/// <summary>
		/// オーディオフォーマット変換
		/// DSS オーディオフォーマット → AUDIOFORMAT に変換する
		/// </summary>
		/// <param name="id">変換元の DSS オーディオフォーマット</param>
		/// <returns>AUDIOFORMAT</returns>
		static internal AUDIOFORMAT IdToFormat( OptionManagement.AudioFormat id )
		{
			Initialize();

			// When the id is not in the table the result is a default AUDIOFORMAT rather than an
			// error, so callers must check the fields themselves.
			AUDIOFORMAT format = new AUDIOFORMAT();
			for( int i = 0; i < idTable.Length; i++ )
			{
				if (idTable[i] == id)
				{
					format = itemTable[i];
					break;
				}
			}

			return format;
		}

		/// <summary>
		/// ファイルタイプ変換
		/// DSS オーディオフォーマット → DSSファイルタイプ に変換する
		/// </summary>
		/// <param name="id">変換元の DSS オーディオフォーマット</param>
		/// <returns>ファイルタイプ</returns>
		internal static FileType IdToType(OptionManagement.AudioFormat id)
		{
			Initialize();

			FileType type = FileType.Unknown;
			for (int i = 0; i < idTable.Length; i++)
			{
				if (idTable[i] == id)
				{
					// The FileType enum values are assumed to equal the numeric type codes used in
					// the table (7, 1, 2, 3); unknown ids stay Unknown.
					type = (FileType)itemTable[i].FileType;
					break;
				}
			}

			return type;
		}

		#endregion
	}
}
