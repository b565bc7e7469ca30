/*
 * Declares the numeric codes that the option settings use for audio and file formats, folder
 * types, send and cleaning rules, device menu settings, foot pedals and keyboard commands. The
 * enums have no behavior, so only a member's number counts in a cast or a comparison; the order of
 * declaration does not. Several enums give one number more than one name. For such a number,
 * Enum.ToString returns one of those names, and which one is not chosen by the code. Some enums
 * repeat the numbers of another enum, and others use different numbers for members with the same
 * name, so a raw cast between two enums is correct only where the numbers line up.
 */
using System;

namespace OptionManagement
{
    /// <summary>
    /// Codes 0 to 28 are the stored formats, and 0 is None. Code 28, WMA64kbps4410kHzMonoCBR, has
    /// no short ID. Because the short IDs and ID_WAV reuse these numbers, (AudioFormat)8 is equal
    /// to PCM1600kHz16bitMono, M160S16 and ID_WAV alike.
    /// </summary>
    public enum AudioFormat
    {
        None = 0,
        PCM4410kHz16bitStereo = 1,
        PCM4410kHz16bitMono = 2,
        PCM3200kHz16bitStereo = 3,
        PCM3200kHz16bitMono = 4,
        PCM2205kHz16bitStereo = 5,
        PCM2205kHz16bitMono = 6,
        PCM1600kHz16bitStereo = 7,
        PCM1600kHz16bitMono = 8,
        PCM1200kHz16bitStereo = 9,
        PCM1200kHz16bitMono = 10,
        PCM11025kHz16bitStereo = 11,
        PCM11025kHz16bitMono = 12,
        PCM800kHz16bitStereo = 13,
        PCM800kHz16bitMono = 14,
        DSS63kbps8kHzMonoLP = 15,
        DSS137kbps12kHzMonoSP = 16,
        DSSPro63kbps8kHzMonoLP = 17,
        DSSPro137kbps12kHzMonoSP = 18,
        DSSPro28kbps16kHzMonoQP = 19,
        WMA8kbps800kHzMonoCBR = 20,
        WMA16kbps2205kHzMonoCBR = 21,
        WMA32kbps4410kHzMonoCBR = 22,
        WMA48kbps4410kHzMonoCBR = 23,
        WMA12kbps800kHzStereoCBR = 24,
        WMA32kbps2250kHzStereoCBR = 25,
        WMA64kbps4410kHzStereoCBR = 26,
        WMA128kbps4410kHzStereoCBR = 27,
        WMA64kbps4410kHzMonoCBR = 28,
        // The short IDs the player's format table uses: the codes above, one to one and in order.
        S441S16 = 1,
        M441S16 = 2,
        S320S16 = 3,
        M320S16 = 4,
        S220S16 = 5,
        M220S16 = 6,
        S160S16 = 7,
        M160S16 = 8,
        S120S16 = 9,
        M120S16 = 10,
        S110S16 = 11,
        M110S16 = 12,
        S080S16 = 13,
        M080S16 = 14,
        MSGSM08 = 15,
        MSGSM12 = 16,
        GSM08 = 17,
        GSM12 = 18,
        GSM16 = 19,
        MP308 = 20,
        MP316 = 21,
        MP332 = 22,
        MP348 = 23,
        MP412 = 24,
        MP432 = 25,
        MP464 = 26,
        MP4128 = 27,
        // Format kinds the player and its converters name that are no stored code of their own.
        WAV = 0x1001,
        /// <summary>
        /// AF_WAV is another name for WAV, 0x1001. These kinds run from 0x1001 to 0x1008 (4097 to
        /// 4104), so none of them equals a stored code from 0 to 28.
        /// </summary>
        AF_WAV = WAV,
        WMA = 0x1002,
        OM1 = 0x1003,
        DS2HQ = 0x1004,
        SPMHQ = 0x1005,
        DssOld = 0x1006,
        DctOld = 0x1007,
        AF_DS2QP8 = 0x1008,
        // The WAV the speech recognition conversion writes.
        ID_WAV = PCM1600kHz16bitMono
    }

    /// <summary>
    /// WAV is 0, so default(FileFormat), or a field that was never set, reads as WAV and not as no
    /// format.
    /// </summary>
    public enum FileFormat
    {
        WAV = 0,
        DSS = 1,
        DSSPro = 2,
        WMA = 3,
    }

    /// <summary>
    /// Numbering starts at 1. No member has 0, so default(AuthorRuleSendType) matches neither Email
    /// nor FTP. AuthorRuleSendDestination below works the same way.
    /// </summary>
    public enum AuthorRuleSendType
    {
        Email = 0x0001,
        FTP = 0x0002,
    }

    public enum AuthorRuleSendDestination
    {
        DictationSender = 0x0001,
        AlternateAddressLocation = 0x0002,
    }

    /// <summary>
    /// UnCheck is 0 and Check is 1, so (AuthorRuleUseFunction)Convert.ToInt32(flag) gives Check for
    /// true and UnCheck for false.
    /// </summary>
    public enum AuthorRuleUseFunction
    {
        UnCheck = 0x0000,
        Check = 0x0001,
    }

    public enum EncryptionFormatType
    {
        Standard = 0,
        High = 1
    }

    public enum AutoStartApplication
    {
        DSSPlayerProDictationModule = 0x0001,
        DSSPlayerProTranscriptionModule = 0x0002,
        DSSPlayer = 0x0003
    }

    /// <summary>
    /// These are the same numbers as DeleteOption: RecycleBox and TrashBox are both 1, and
    /// CompleteDelete is 2 in each. A cast from one enum to the other keeps the choice.
    /// </summary>
    public enum FolderCleaningOption
    {
        RecycleBox = 0x0001,            // ごみ箱
        CompleteDelete = 0x0002         // 完全削除
    }

    public enum AutomaticCollection
    {
        MoveThe = 0x0001,              // 指定フォルダに移動して取り込む
        UseRule = 0x0002               // 特定ルールで取り込む
    }

    /// <summary>
    /// Months is 1, Weeks 2 and Days 3. No member has 0, so default(FolderPeriodUnit) names no
    /// unit.
    /// </summary>
    public enum FolderPeriodUnit
    {
        Months = 1,
        Weeks = 2,
        Days = 3
    }

    /// <summary>
    /// 0x7fffffff is int.MaxValue, 2147483647, the highest value an int-based enum can hold, so it
    /// lies far above every small code in these enums.
    /// </summary>
    public enum ErrorCode
    {
        ecValueError = 0x7fffffff
    }

    public enum AutomaticallySendFunction
    {
        AtOnce = 0x0001,               // 即時送信する
        Intervals = 0x0002             // 間隔を空けて送信する
    }

    public enum ConfiguFileManagementType
    {
        Local = 1,
        Repository = 2
    }

    /// <summary>
    /// These pedal codes run from 1 to 5. DeviceHandsFreeFootPedal gives pedals codes from 0x20
    /// upward, so New is 1 here but 0x25 there, and a raw cast between the two does not carry the
    /// pedal across.
    /// </summary>
    public enum HandsFreeRec_Pedal
    {
        New = 1,
        RecStop = 2,
        RevPlay = 3,
        PlayStop = 4,
        Rew = 5
    }

    /// <summary>
    /// RS27 is 0 and RS28 is 1, the same numbers as DeviceHandsFreeModel, so a cast between the two
    /// keeps the model.
    /// </summary>
    public enum HandsFreeRec_Model
    {
        RS27 = 0,
        RS28 = 1
    }

    /// <summary>
    /// ContinuousPress is 0 and ShortPress is 1 here. DeviceFootPedalOperation uses 0x1F and 0x1E
    /// for the same names, so a raw cast between the two gives an unnamed value.
    /// </summary>
    public enum HandsFreeRec_PedalOperation
    {
        ContinuousPress = 0,
        ShortPress = 1
    }

    public enum DeleteOption
    {
        TrashBox = 0x0001,     // ごみ箱
        CompleteDelete = 0x0002    // 完全削除
    }

    public enum ProfileKind
    {
        New = 1,          // 新規プロファイルで作成する
        Existing = 2,     // 既存のプロファイルを利用する
        Copy = 3		  // 端末からコピーする
    }

    /// <summary>
    /// The enum is backed by UInt32. No member has 4, so a status of 4 gives "4" from ToString and
    /// not a name.
    /// </summary>
    public enum OpenProfileStatusCode : UInt32
    {
        SUCCESS = 0,
        LASTTIME_SETTINGWASFAILED = 1,	// 前回プロファイルの諸設定が失敗している
        LOAD_BACKUPFILE = 2,	        // バックアップファイルを使用
        LOAD_DEFAULTFILE = 3,	        // プロファイルが壊れているのでデフォルトファイルを使用
        LOAD_FAIL = 5              // ファイルの読み込みに失敗
    }

    /// <summary>
    /// Dictation folders use 1 to 19 and transcription folders use 201 to 224, with their folders A to G
    /// at 103 to 109: the other numbers of 101 to 124 are fixed names of FileOperation's work folders. None is 999.
    /// </summary>
    public enum FolderType
    {
        Root = 0,
        DM_DictationTray = 1,
        DM_DownloadTray = 2,
        DM_FolderA = 3,
        DM_FolderB = 4,
        DM_FolderC = 5,
        DM_FolderD = 6,
        DM_FolderE = 7,
        DM_FolderF = 8,
        DM_FolderG = 9,
        DM_RecordingTray = 10,
        DM_Outbox = 11,
        DM_Email = 12,
        DM_FTP = 13,
        DM_SentItems = 14,
        DM_Finished = 15,
        DM_Backup = 16,
        DM_RecycleBox = 17,
        DM_DocumentTray = 18,
        DM_MyDocument = 19,
        /// <summary>
        /// Each transcription tray that has a dictation counterpart is that dictation value plus
        /// 200. For example, TM_DictationTray 201 = DM_DictationTray 1 + 200, and the same holds
        /// for the download tray (202), Finished (215), Backup (216) and RecycleBox (217).
        /// </summary>
        TM_DictationTray = 201,
        TM_DownloadTray = 202,
        /// <summary>
        /// Folders A to G are the dictation values plus 100. For example, TM_FolderC 105 =
        /// DM_FolderC 5 + 100, and TM_FolderG 109 = DM_FolderG 9 + 100.
        /// </summary>
        TM_FolderA = 103,
        TM_FolderB = 104,
        TM_FolderC = 105,
        TM_FolderD = 106,
        TM_FolderE = 107,
        TM_FolderF = 108,
        TM_FolderG = 109,
        TM_Inbox = 210,
        TM_OutboxOfDictationTray = 211,
        TM_EmailAsDictationTray = 212,
        TM_FTPAsDictationTray = 213,
        TM_Forwarded = 214,
        TM_Finished = 215,
        TM_Backup = 216,
        TM_RecycleBox = 217,
        TM_TranscriptionistTray = 218,
        TM_DocumentTray = 219,
        TM_MyDocument = 220,
        TM_OutboxOfDocumentTray = 221,
        TM_EmailOfDocumentTray = 222,
        TM_FTPOfDocumentTray = 223,
        TM_SentItems = 224,
        None = 999,
        // Folder kinds some branches still name; kept far above every folder number used here,
        // so those branches never match a folder of this suite.
        User = 0x40000001,
        Male = 0x40000002,
        Femail = 0x40000003,
        Prio = 0x40000004,
        Nrm = 0x40000005,
        Con = 0x40000006,
        OhConfirmed = 0x40000007,
        Wp = 0x40000008,
        Inbox = 0x40000009,
        UserValue = 0x4000000A,
        MaleValue = 0x4000000B,
        FemaleValue = 0x4000000C,
        PrioValue = 0x4000000D,
        NrmValue = 0x4000000E,
        ConValue = 0x4000000F,
        OhConfirmedValue = 0x40000010,
        WPValue = 0x40000011,
        InboxValue = 0x40000012,
        UnreadAll = 0x40000013,
        UnprocessedAll = 0x40000014,
        ProcessedAll = 0x40000015,
        IrregularAll = 0x40000016,
        SearchAll = 0x40000017,
        MessageAll = 0x40000018,
        HistoryAll = 0x40000019,
        UnreadTask = 0x4000001A,
        UnprocessedTask = 0x4000001B,
        ProcessedTask = 0x4000001C,
        IrregularTask = 0x4000001D,
        SearchTask = 0x4000001E,
        TaskMessage = 0x4000001F,
        HistoryTask = 0x40000020,
        Input = 0x40000021,
        ExchangeInput = 0x40000022,
        SecretInput = 0x40000023,
        RemoteInput = 0x40000024,
        Output = 0x40000025,
        ExchangeOutput = 0x40000026,
        SecretOutput = 0x40000027,
        Trash = 0x40000028,
        OutputInput = 0x40000029,
        OutputExchangeInput = 0x4000002A,
        OutputSecretInput = 0x4000002B,
        OutputRemoteInput = 0x4000002C,
        InputOutput = 0x4000002D,
        InputExchangeOutput = 0x4000002E,
        InputSecretOutput = 0x4000002F,
        Sort = 0x40000030,
        RootFolder = 0x40000031,
        DesignationSearch = 0x40000032,
        DM_RootFolder = 0x40000033,
        DM_DesignationSearch = 0x40000034
    }


    public enum DeviceCardSelect
    {
        microSD = 0x0000,   // microSD
        SD = 0x0001         // SD
    }

    public enum DeviceLanguage
    {
        Japanese = 0x0000,   // Japanese
        English = 0x0001,    // English
        French = 0x0002,     // French
        German = 0x0003,     // German
        Italian = 0x0004,    // Italian
        Spanish = 0x0005,    // Spanish
        Russian = 0x0006     // Russian
    }

    public enum DeviceVolumeLevel
    {
        Low = 0x0000,
        Middle = 0x0001,
        High = 0x0002
    }

    public enum DeviceDownloadFile
    {
        AllFiles = 0x0000,		//全ファイル
        FinishedFile = 0x0001	//編集完了ファイルのみ
    }

    public enum DeviceENDMode
    {
        Finished = 1,			//編集完了
        FinishedAndLock = 2		//編集完了＋ロック
    }

    public enum DeviceExternalMicrophone
    {
        Auto = 0x0000,
        Stereo = 0x0001,
        Mono = 0x0002
    }

    /// <summary>
    /// Off 0, Low 1 and High 2 are the same names and numbers as DeviceGunMic, so a cast between
    /// the two keeps the level.
    /// </summary>
    public enum DeviceNoiceCancelMode
    {
        Off = 0x0000,
        Low = 0x0001,
        High = 0x0002
    }

    public enum DeviceGunMic
    {
        Off = 0x0000,
        Low = 0x0001,
        High = 0x0002
    }

    public enum DeviceUSBClass
    {
        Storage = 0x0000,
        HIDAudio = 0x0001,
        HID = 0x0002,
        Composite = 0x0003
    }

    public enum DeviceAlarmSound
    {
        AlarmSound1 = 0,
        AlarmSound2 = 1,
        AlarmSound3 = 2
    }

    /// <summary>
    /// SoundAndFile is 3, which is numerically SoundOnly | FileOnly (1 | 2). There is no Flags
    /// attribute, so ToString of 3 gives SoundAndFile and ToString of 0 gives "0".
    /// </summary>
    public enum DeviceAlarmPattern
    {
        SoundOnly = 0x0001,
        FileOnly = 0x0002,
        SoundAndFile = 0x0003
    }

    public enum DeviceApplicationControl
    {
        AlwaysActive = 0x0001,
        Directrec = 0x0002,
        TemplateAndDirectrec = 0x0003
    }

    public enum DeviceSlideButton
    {
        TypeA = 0,
        TypeB = 1,
        TypeC = 2,
        TypeD = 3
    }

    public enum DeviceDRCustomizeButtonID
    {
        Stop = 0x0001,//停止
        Play = 0x0002,//再生
        Rew = 0x0003,//戻し
        Ff = 0x0004,//送り
        Rec = 0x0005,//録音
        Erase = 0x0006,//削除
        Index = 0x0007,//索引
        Menu = 0x0008,//設定
        Folder = 0x0009,//フォルダー
        Disp = 0x000A,//表示切替
        New = 0x000B,//新規
        Rev = 0x000C,//逆転
        VolDn = 0x000D,//音量ダウン
        VolUp = 0x000E,//音量アップ
        A = 0x000F,//カスタム A
        B = 0x0010,//カスタム B
        FsR = 0x0011,//早送り入力
        FsC = 0x0012,//フィルターセンター
        FsL = 0x0013,//フィルターレベル
        C = 0x0014,//カスタム C
        MsL = 0x0015,//マイク感度左
        MsR = 0x0016//マイク感度右
    }

    //機能ボタン    
    public enum DeviceDRCustomizeFunctionID
    {
        FunctionDisable = 0x0000,//機能設定なし
        FolderButtonFunc = 0x0001,//フォルダボタン
        IndexButtonFunc = 0x0002,//インデックスボタン
        DisplayButtonFunc = 0x0003,//表示ボタン
        PriorityMode = 0x0004,//優先モード
        RecordingMode = 0x0005,//録音モード
        MicSenceMode = 0x0006,//マイク感度
        VcvaModeFunc = 0x0007,//VCVAモード
        InsertRecModeFunc = 0x0008,//上書き/挿入モード
        FileLockFunc = 0x0009,//ファイルロック
        /// <summary>
        /// The numbers jump from 9 to 20 here, so 10 to 19 have no member. The values 0 to 9 above
        /// carry the same numbers as Disable to Lock in DeviceFunctionButton.
        /// </summary>
        GetPcTime = 20,//時刻合わせ
        DirectRecording = 21,//ダイレクト録音
        UserSelectA = 22,//ユーザー選択メニュー A
        UserSelectB = 23,//ユーザー選択メニュー B
        AllFileDownload = 24, //すべてのファイルをダウンロードする
        InsertRecFunc = 25, //録音中に挿入を終了する・挿入中に録音を終了する
    }

    public enum DeviceFunctionButton
    {
        Disable = 0x0000,//機能設定なし
        Folder = 0x0001,//フォルダボタン
        Index = 0x0002,//インデックスボタン
        Display = 0x0003,//表示ボタン
        Priority = 0x0004,//優先モード
        RecMode = 0x0005,//録音モード
        MicSense = 0x0006,//マイク感度
        Vcva = 0x0007,//VCVAモード
        Insert = 0x0008,//上書き/挿入モード
        Lock = 0x0009,//ファイルロック
        Speed = 0x000A,
        Verbal = 0x000B, //冒頭コメント録音
        Pending = 0x000C, //保留
        /// <summary>
        /// End repeats 0x000C, the value of Pending, so End == Pending is true and ToString of 12
        /// returns one of the two names. Rec and the members after it go on from 13.
        /// </summary>
        End = 0x000C, //編集完了
        Rec = 0x000D, //録音
        New = 0x000E, //新規文書
        Information = 0x000F, //ファイル情報編集ボタン
        Menu = 0x0010 //メニューボタン
    }

    public enum DeviceDRApplicationControlButtonID //押されたボタン
    {
        New = 0x1,
        Rew = 0x2,
        Ff = 0x3,
        A = 0x4,
        B = 0x5,
        C = 0x6,
        /// <summary>
        /// The Shift row is the base button plus 6 and the Ctrl row is the base button plus 12,
        /// both in the order New, Rew, Ff, A, B, C. For example, ShiftNew 7 = New 1 + 6, and CtrlA
        /// 16 = A 4 + 12.
        /// </summary>
        ShiftNew = 0x7,
        ShiftRew = 0x8,
        ShiftFf = 0x9,
        ShiftA = 0xA,
        ShiftB = 0xB,
        ShiftC = 0xC,
        CtrlNew = 0xD,
        CtrlRew = 0xE,
        CtrlFf = 0xF,
        CtrlA = 0x10,
        CtrlB = 0x11,
        CtrlC = 0x12
    }

    /// <summary>
    /// Only None is named, so any other function number cast to this enum is an unnamed value.
    /// </summary>
    public enum DeviceDRApplicationControlFunctionID   //実行する機能
    {
        None = 0x00
    }

    public enum DeviceAuthenticationTiming
    {
        PowerOn = 0x0000,			//電源ON
        PowerOnAndWakeup = 0x0001	//電源ON、スリープ解除
    }

    public enum DeviceDisplayItemRecording
    {
        LevelMeter = 0,			        //レベルメーター
        MemoryBar = 1,			        //メモリーバー
        RecordingTime = 2,		        //録音時間
        RemainingRecordingTime = 3,	    //録音可能時間
    }

    public enum DeviceDisplayItemStopPlay
    {
        PlaybackTime = 0,			//録音残量／再生時間
        SeekBar = 1,			    //シークバー
        FileLength = 2,		        //ファイル長
        FileName = 3,			    //ファイル名
        TagInfo = 4,			    //従来DSS形式タグ情報
        RecDate = 5, 			    //録音日付
        RecTime = 6,			    //録音開始時刻
        RecDateTime = 7,		    //録音日時
        Comment = 8,			    //コメント
        /// <summary>
        /// RemainingRecordingTime is 9 here but 3 in DeviceDisplayItemRecording, so the two members
        /// with that name cannot be cast from one enum to the other by number.
        /// </summary>
        RemainingRecordingTime = 9,	//録音可能時間
        Worktype = 10,			    //ワークタイプ
        Time = 11,			        //時刻
        AuthorID = 12			    //Author ID
    }


    public enum DeviceDSSMode
    {
        ClassicDSS = 0x00,		//クラシックDSS
        DSSPro = 0x01			//DSS Pro
    }

    public enum DeviceDSSRecordingMode
    {
        SP = 0x0,							//録音モード SP
        LP = 0x1,							//録音モード LP
        ASP = 0x4,							//録音モード ASP
        QP = 0x6							//録音モード QP
    }

    public enum DeviceEqualizer
    {
        Flat = 0x0000,		//フラット
        Rock = 0x0001,		//ロック
        Pop = 0x0002,		//ポップ
        Jazz = 0x0003,		//ジャズ
        User = 0x0004		//ユーザー
    }

    /// <summary>
    /// 9 to 12 are the same numbers as x1125 to x1500 in DeviceSpeedRate, so a cast from one enum
    /// to the other keeps the rate.
    /// </summary>
    public enum DeviceFastSpeed
    {
        X1125Rate = 9,		//1.12倍
        X1250Rate = 10,		//1.25倍
        X1375Rate = 11,		//1.37倍
        X1500Rate = 12,		//1.50倍
    }

    public enum DeviceFootPedalFunction
    {
        Forward = 0x0001,	// 早送り
        PalyPause = 0x0002,	// 再生／一時停止
        Rewind = 0x0003	//巻戻し
    }

    /// <summary>
    /// ContinuousPress is 0x1F (31) and ShortPress is 0x1E (30), the same numbers as
    /// ContinuousPress and ShortPress in DeviceHandsFreePushMode.
    /// </summary>
    public enum DeviceFootPedalOperation
    {
        ContinuousPress = 0x001F,	//連続押し
        ShortPress = 0x001E		//短押し繰り返し
    }

    public enum DeviceMicrophoneSensitivity
    {
        Dictation = 0x0000,		//ディクテーション
        Conferrence = 0x0001,	//カンファレンス
        Lecture = 0x0002			//レクチャー
    }

    public enum DevicePlaybackTimeCountMode
    {
        CountUp = 0x0000,//カウントアップ
        CountDown = 0x0001//カウントダウン
    }

    public enum DevicePlayMode
    {
        File = 0x0000,			//ファイル再生
        FileRepeat = 0x0001,	//ファイルの繰り返し再生
        Folder = 0x0002,		//フォルダー内全ファイル再生
        FolderRepeat = 0x0003,	//フォルダー内全ファイルの繰り返し再生
        All = 0x0004,			//全ファイル再生
        AllRepeat = 0x0005	    //全ファイルの繰り返し再生
    }

    /// <summary>
    /// SP 0 and QP 6 are the same numbers as SP and QP in DeviceDSSRecordingMode, so these two
    /// modes cast across unchanged. LP and ASP have no member here.
    /// </summary>
    public enum DeviceRecordingFormat
    {
        SP = 0x0,//録音モード SP
        QP = 0x6//録音モード QP
    }

    public enum DeviceRecordingFunction
    {
        Overwrite = 0x0000,//上書き
        Append = 0x0001,	 //追記
        Insert = 0x0002	 //挿入
    }

    public enum DeviceSaveFolder
    {
        FolderA = 0x0001,//フォルダーA
        FolderB = 0x0002,//フォルダーB
        FolderC = 0x0003,//フォルダーC
        FolderD = 0x0004,//フォルダーD
        FolderE = 0x0005//フォルダーE
    }

    public enum DeviceSchedule
    {
        EveryDay = 0x0000,				//毎日
        /// <summary>
        /// Monday to Saturday are 1 to 6, as in System.DayOfWeek, but Sunday is 7 here while
        /// DayOfWeek.Sunday is 0. A cast from DayOfWeek therefore turns Sunday into EveryDay.
        /// </summary>
        Monday = 0x0001,					//月曜日
        Tuseday = 0x0002,				//火曜日
        Wednesday = 0x0003,				//水曜日
        Thrsday = 0x0004,				//木曜日
        Friday = 0x0005,					//金曜日
        Saturday = 0x0006,				//土曜日
        Sunday = 0x0007,					//日曜日
        MondayFriday = 0x0008,			//月曜日から金曜日
        MondaySaturday = 0x0009,			//月曜日から土曜日
        Days = 0x000A,					//日付
        OnlyOnce = 0x000B				//1回だけ
    }

    public enum DeviceSlowSpeed
    {
        X0500Rate = 4,		//0.50倍
        X0625Rate = 5,		//0.62倍
        X0750Rate = 6,		//0.75倍
        X0875Rate = 7,		//0.87倍
    }

    public enum DeviceSpeedMode
    {
        Normal = 0x0000,						//再生速度表示 通常
        Slow = 0x0001,						//再生速度表示 スロー再生
        Fast = 0x0002						//再生速度表示 倍速再生
    }

    public enum DeviceSleepMode
    {
        Off = 0x0000,					//切
        time5minute = 0x0001,		//5分
        time10minute = 0x0002,		//10分
        time20minute = 0x0003,		//20分
        time30minute = 0x0004,		//30分
        time1hour = 0x0005,			//1時間
        time2hour = 0x0006,			//2時間
    }

    /// <summary>
    /// The members and numbers are the same as in DeviceSleepMode, from Off 0 to time2hour 6, so a
    /// cast between the two keeps the chosen time.
    /// </summary>
    public enum DevicePowerSave
    {
        Off = 0x0000,					//切
        time5minute = 0x0001,		//5分
        time10minute = 0x0002,		//10分
        time20minute = 0x0003,		//20分
        time30minute = 0x0004,		//30分
        time1hour = 0x0005,			//1時間
        time2hour = 0x0006,			//2時間
    }

    public enum DeviceSpeedRate
    {
        /// <summary>
        /// x0500 to x0875 are 4 to 7, matching DeviceSlowSpeed, and each rate has its own stored
        /// value.
        /// </summary>
        x0500 = 0x0004,
        x0625 = 0x0005,
        x0750 = 0x0006,
        x0875 = 0x0007,
        /// <summary>
        /// 8 is skipped between x0875 and x1125, so (DeviceSpeedRate)8 has no name.
        /// </summary>
        x1125 = 0x0009,
        x1250 = 0x000A,
        x1375 = 0x000B,
        x1500 = 0x000C,
    }

    public enum DeviceSplashMessage
    {
        TimeOfDayGreeting = 0x0000, //時間帯に合わせた挨拶
        Custom = 0x0001, //オリジナルメッセージ
    }

    public enum DeviceWMARecordingMode
    {
        HQ = 16,	//16:録音モード HQ
        StereoHQ = 17,	//17:録音モード Stereo HQ
        XQ = 18,	//18:録音モード XQ
        StereoXQ = 19,	//19:録音モード Stereo XQ
        LP = 20,	//20:録音モード LP
        StereoLP = 21,	//21:録音モード Stereo LP
        /// <summary>
        /// StereoSP 23 is declared before SP 22. The order of declaration does not change the
        /// values, and Enum.GetValues lists them by value, so SP comes before StereoSP.
        /// </summary>
        StereoSP = 23,	//23:録音モード Stereo SP
        SP = 22,	//22:録音モード SP
    };

    public enum DeviceWOW
    {
        SRS3D = 0x0000,
        TruBass = 0x0001,
        Focus = 0x0002,
    }

    public enum DeviceDisplayArea
    {
        FileName = 0x0000,			//録音ファイル名
        AuthorID = 0x0001,			//Author ID
        WorkType = 0x0002,			//ワークタイプ
        LevelMeter = 0x0003,			//レベルメーター
        RecordingTime = 0x0004			//録音日時
    }

    public enum DeviceEUPHONY
    {
        Off = 0,
        Natural = 1,
        Wide = 2,
        Power = 3
    }

    public enum DeviceClockFormat
    {
       time12hour = 0, //12時間表示
       time24hour = 1  //24時間表示
    }

    public enum DeviceWOWLevel
    {
        Off = 0x0000,
        Low = 0x0001,
        Middle = 0x0002,
        High = 0x0003
    }

    public enum DeviceDateFormat
    {
        YMD = 0x0000,//年月日 形式
        MDY = 0x0001,//月日年 形式
        DMY = 0x0002 //日月年 形式
    }

    /// <summary>
    /// DeviceDSSMode puts ClassicDSS at 0, while this enum puts On at 1 under the classic comment.
    /// A raw cast therefore turns DeviceDSSMode.ClassicDSS (0) into DssClassic.Off.
    /// </summary>
    public enum DssClassic
    {
        Off = 0x0000,//Pro
        On = 0x0001	 //クラシック
    }

    public enum OutgoingServerAuthentication
    {
        UseSameSetting = 0x0001,
        LogonUsing = 0x0002,
        BeforeSendingMail = 0x0003
    }

    public enum KeyboardCategory
    {
        PlaybackControl = 1,
        DirectRecording = 2,
        General = 3
    }

    /// <summary>
    /// Commands are numbered in hundreds: 101 to 128, 201 to 213 and 301 to 307. Command / 100
    /// gives 1, 2 or 3, the numbers of the KeyboardCategory members, and None 0 gives 0.
    /// </summary>
    public enum KeyboardCommand
    {
        //無効
        None = 0,

        //再生をコントロールする
        PlayStop = 101,
        Stop = 102,
        FastForward = 103,
        Rewind = 104,
        NextIndexMark = 105,
        PreviousIndexMark = 106,
        NextVerbalComment = 107,
        PreviousVerbalComment = 108,
        JumpToTop = 109,
        JumpToEnd = 110,
        VolumeUp = 111,
        VolumeDown = 112,
        SpeedUp = 113,
        SpeedDown = 114,
        ToneUp = 115,
        ToneDown = 116,
        NoiseCancellationLevel = 117,
        InsertIndexMark = 118,
        DeleteIndexMark = 119,
        DictationInstructionCommentMode = 120,
        SwitchPlaybackViewMode = 121,
        SwitchRemainLengthIndication = 122,
        BackToTheMainWindow = 123,  //ダイレクト録音メイン画面に戻る
        Finished = 124,  //編集完了 （TM実装により予約値）
        Pending = 125,  //保留 （TM実装により予約値）
        GoNextFile = 126, //次の未完了ファイル
        FinishedAndGoNextFile = 127,
        PendingAndGoNextFile = 128,

        //録音をコントロールする
        Record = 201,
        RecordVerbalComment = 202,
        SwitchBetweenHighAndNormalPriority = 203,
        SwitchBetweenConferenceAndDictation = 204,
        SwitchBetweenInsertAndOverwriteMode = 205,
        PendingDictation = 206,
        FinishDictation = 207,
        ChangeSavingFolder = 208,
        SendNotsendFinishedDictation = 209,
        DeleteInstructionComment = 210,
        Undo = 211,
        Redo = 212,

        //その他の機能をコントロールする
        NewDictation = 301,
        EditDictation = 302,
        StartVoiceRecognition = 303, //人への音声指示文は別コマンドで定義
        PropertyView = 304,
        HotkeysOnOff = 305,
        DownloadAll = 306,
        StartTranscription = 307
    }
}
