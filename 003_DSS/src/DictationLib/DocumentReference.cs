using System;
using System.Collections.Generic;
using DSS.DictationXMLLib;

namespace DSS.DictationLib
{
	/// <summary>
	/// 文字起こし済みデータへの参照を保存するクラス
	/// </summary>
	public class DocumentReference : WorkItemProperties
	{
		/// <summary>
		/// The ID string and the hash derived from it are captured once at construction, so later
		/// changes to the base properties do not change either value.
		/// </summary>
		private readonly string idString;
		private readonly int objectID;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
		internal DocumentReference()
		{
		}

		/// <summary>
		/// Copies the source work item through the base constructor, then derives the lookup key
		/// from the copied state.
		/// </summary>
		public DocumentReference(WorkItemProperties srcDocument)
			: base(srcDocument)
		{
			// GetHashKey runs after the base copy, so the key reflects the source document's
			// values.
			idString = GetHashKey();
			// When the key is null or empty, ObjectID stays 0; a zero ObjectID therefore also
			// means the item has no key.
			if (!string.IsNullOrEmpty(IDString))
			{
				// String.GetHashCode is not guaranteed stable across processes or runtime
				// versions, so ObjectID suits in-memory comparison only and should not be
				// persisted.
				objectID = IDString.GetHashCode();
			}
		}

		/// <summary>
		/// Null for instances built with the internal default constructor, since that path never
		/// computes a key.
		/// </summary>
		internal string IDString
		{
			get { return idString; }
		}

		/// <summary>
		/// 種別
		/// </summary>
		public new WorkItemKind ObjectKind
		{
			get { return base.ObjectKind; }
		}

		/// <summary>
		/// オブジェクトID
		/// </summary>
		public int ObjectID
		{
			get { return objectID; }
		}

		/// <summary>
		/// 音声ファイルのGUID
		/// </summary>
		public new Guid GUID
		{
			get { return base.GUID; }
		}

		/// <summary>
		/// フォルダパス
		/// </summary>
		public new string FolderPath
		{
			get { return base.FolderPath; }
		}

		/// <summary>
		/// 優先度
		/// </summary>
		public new int PriorityLevel
		{
			get { return base.PriorityLevel; }
		}

		public new DssFormat.DssPriorityStatus PriorityStatus
		{
			get { return base.PriorityStatus; }
		}

		/// <summary>
		/// VR利用フラグ
		/// </summary>
		public new bool VoiceRecognition
		{
			get { return base.VoiceRecognition; }
		}

		/// <summary>
		/// 音声認識完了フラグ
		/// </summary>
		public new bool RecognitionDone
		{
			get { return base.RecognitionDone; }
		}

		/// <summary>
		/// 最終データ送信情報
		/// </summary>
		public new Delivery LastSentInfo
		{
			get { return base.LastSentInfo; }
		}

		/// <summary>
		/// 最終データ受信情報
		/// </summary>
		public new Delivery ReceiveInfo
		{
			get { return base.ReceiveInfo; }
		}

		/// <summary>
		/// 暗号化フラグ
		/// </summary>
		public new bool IsEncrypted
		{
			get { return base.IsEncrypted; }
		}

		/// <summary>
		/// 指示コメント
		/// </summary>
		public new string InstructionCommentName
		{
			get { return base.InstructionCommentName; }
		}

		/// <summary>
		/// ワークタイプID
		/// </summary>
		public new string WorkTypeID
		{
			get { return base.WorkTypeID; }
		}

		/// <summary>
		/// 処理工程
		/// </summary>
		public DictationProcess DictationProcess
		{
			get { return base.DictationProcess; }
		}

		/// <summary>
		/// 状態
		/// </summary>
		public DictationStatus DictationStatus
		{
			get { return base.DictationStatus; }
		}

		/// <summary>
		/// ファイルサイズ
		/// </summary>
		public new long FileSize
		{
			get { return base.FileSize; }
		}

		/// <summary>
		/// 作業指示オプション情報
		/// </summary>
		public Queue<DssFormat.DssOptionItem> OptionItemData
		{
			get { return base.OptionItemData; }
		}

		/// <summary>
		/// 文字起こし開始時刻
		/// </summary>
		public new DateTime TranscriptionStartedDate
		{
			get { return base.TranscriptionStartedDate; }
		}

		/// <summary>
		/// 文字起こし完了時刻
		/// </summary>
		public new DateTime TranscriptionCompletedDate
		{
			get { return base.TranscriptionCompletedDate; }
		}

		/// <summary>
		/// リンクファイルパス
		/// </summary>
		public new string LinkFilePath
		{
			get { return base.LinkFilePath; }
		}

		/// <summary>
		/// 口述者情報
		/// </summary>
		public new UserInfo Author
		{
			get { return base.Author; }
		}

		/// <summary>
		/// タイピスト情報
		/// </summary>
		public UserInfo Transcriptionist
		{
			get { return base.Transcriptionist; }
		}

		/// <summary>
		/// 口述者ID
		/// </summary>
		public new string AuthorID
		{
			get { return base.AuthorID; }
		}

		/// <summary>
		/// ロック状態
		/// </summary>
        public bool IsLocked
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

		/// <summary>
		/// データNo
		/// </summary>
		public new int JobNumber
		{
			get { return base.JobNumber; }
		}

		/// <summary>
		/// タイピストID
		/// </summary>
		public new string TypistID
		{
			get { return base.TypistID; }
		}

		/// <summary>
		/// 音声コメント
		/// </summary>
		public List<DssFormat.DssVerbalComment> VerbalComment
		{
			get { return verbalComment; }
		}

		/// <summary>
		/// ファイルの位置情報
		/// </summary>
		public LocationStatus Location
		{
			get { return locationStatus; }
		}

		/// <summary>
		/// 音声認識用作業場所
		/// </summary>
		public new string VRWorkDoc
		{
			get { return base.VRWorkDoc; }
		}

		/// <summary>
		/// ファイルフォーマット
		/// </summary>
		public new DssFormat.DssFileFormat FileFormat
		{
			get { return base.FileFormat; }
		}

		/// <summary>
		/// 登録日時
		/// </summary>
		public new DateTime CreatedDate
		{
			get { return base.CreatedDate; }
		}

		/// <summary>
		/// 文字起こし完了日時
		/// </summary>
		public new DateTime CompletedDate
		{
			get { return base.CompletedDate; }
		}

		/// <summary>
		/// ダウンロード日時
		/// </summary>
		public new DateTime DownloadDate
		{
			get { return base.DownloadDate; }
		}

		/// <summary>
		/// 削除日時
		/// </summary>
		public new DateTime DeletedDate
		{
			get { return base.DeletedDate; }
		}

		/// <summary>
		/// 自動保存日時
		/// </summary>
		public new DateTime BackupDate
		{
			get { return base.BackupDate; }
		}

		/// <summary>
		/// 送信/受信日時
		/// </summary>
		public new DateTime ForwardDate
		{
			get { return base.ForwardDate; }
		}

		/// <summary>
		/// 音声の時間
		/// </summary>
		public new int RecordingTime
		{
			get { return base.RecordingTime; }
		}

		/// <summary>
		/// 索引IDリスト（10秒ごとの索引）
		/// </summary>
		public new List<int> IndexMark
		{
			get { return base.IndexMark; }
		}

		/// <summary>
		/// 編集履歴情報
		/// </summary>
		public new Queue<EditJobHistory> EditHistory
		{
			get { return base.EditHistory; }
		}

		/// <summary>
		/// ライセンス種別
		/// </summary>
		public new DssFormat.DssLicenseID LicenseID
		{
			get { return base.LicenseID; }
		}

		/// <summary>
		/// ワード情報
		/// </summary>
		public DssFormat.DssObjectWord ObjectWord
		{
			get { return base.ObjectWord; }
		}

		/// <summary>
		/// 処理前データの格納先
		/// </summary>
		public new string OriginalLocation
		{
			get { return base.OriginalLocation; }
		}

		/// <summary>
		/// 品質評価情報
		/// </summary>
        public new DssFormat.DssQualityDetail QualityDetail
        {
            get { return base.QualityDetail; }
        }

		/// <summary>
		/// メモ
		/// </summary>
		public new string Notes
		{
			get { return base.Notes; }
		}

		/// <summary>
		/// 再生位置
		/// </summary>
		public new int PlaybackPosition
		{
			get { return base.PlaybackPosition; }
		}

		/// <summary>
		/// 納期遅延フラグ
		/// </summary>
		public new bool Overdue
		{
			get { return base.Overdue; }
		}
	}
}
