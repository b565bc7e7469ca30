/*
 * Native-player vocabulary: open, play, convert and recognition states, file type and quality
 * codes, and HRESULT-style error codes. It also holds a converter file-info record, the
 * IAudioProcManager COM interface for default speaker, microphone, volume, level and
 * temporary-folder settings, and notification kinds with their event delegate. The uint and byte
 * backings let raw values from native calls be cast straight to these enums.
 */
using System;
using System.Runtime.InteropServices;
using DSS.DictationLib;

namespace DSS.PlayerLib
{
  internal enum ApOpenState:uint 
  {
    NotOpen = 0,
    Opening,
    Opend,
    Encrypt
  }

  /// <summary>
  /// Pause (3), Review (17) and Cue (33) all include the Play bit 1, so (state &amp;
  /// ApPlayState.Play) != 0 is true for them as well. Stop is 0, so HasFlag(Stop) is always true,
  /// and Stop must be tested with ==.
  /// </summary>
  [Flags]
  internal enum ApPlayState:uint
  {
    Stop = 0,
    Play = 1,
    Pause = 1<<1|1,
    Rec = 1<<3,
    Rewind = 1<<4,
    FastForward = 1<<5,
    Review = 1<<4|1,
    Cue = 1<<5|1
  }

  public enum DeviceType 
  {
    All = 0,
    Company,
    Other,
    // 001 の呼び名: PC のスピーカ = Other, 機器(USB)のスピーカ = Company, 指定なし(巡回) = All
    PC = Other,
    PCSpeaker = Other,
    DeviceType_PCSpeaker = Other,
    HandHeld = Company,
    DeviceType_USBSpeaker = Company,
    MinozaSpeaker = Company,
    None = All,
    DeviceType_NONE = All
  }
  /// <summary>
  /// LR is an alias of Off, and the next member continues from it, so Lch is 1, Rch 2 and Mono 3.
  /// </summary>
  public enum CSParam
  {
    Off = 0,
    LR = Off,
    Lch,
    Rch,
    Mono
  }
  public enum FastForwardAction
  {
    Auto = 0,
    FastForward,
    Cue
  }
  /// <summary>
  /// WAVE_PCM and DWOMergedFile share 7 with WAV, and None shares 0 with Unknown, so these pairs
  /// are indistinguishable once stored. AUDIO sits at the byte maximum of 255.
  /// </summary>
  internal enum FileType:byte
  {
    Unknown = 0,
    None = Unknown,
    DSS = 1,
    DS2 = 2,
    WMA_DSS = 3,
    WMA_DRM = 4,
    WMA = 5,
    MP3 = 6,
    WAV =7,
    WAVE_PCM = WAV,
    DWOMergedFile = WAV,
    Text = 8,
    OleDct = 9,
    Dr1 = 10,
    Dr3 = 11,
    Dr4 = 12,
    AUDIO = 255
  }
  /// <summary>
  /// Values are explicit and not contiguous: 5 is unused, and the WMA entries run from 16 to 23 out
  /// of declaration order. Code must not rely on declaration order or on the codes being
  /// consecutive.
  /// </summary>
  internal enum DssQuality:byte
  {
    SP      = 0,
    SP_SCVA = 1,
    LP      = 2,
    LP_SCVA = 3,
    ALP     = 4,
    QP      = 6,
    QP_SCVA = 7,

    WMA_LP  = 20,
    WMA_SP  = 22,
    WMA_HQ  = 16,
    WMA_XQ  = 18,
    WMA_SLP = 21,
    WMA_SSP = 23,
    WMA_SHQ = 17,
    WMA_SXQ = 19,
    Unknown = 255,
  }
  /// <summary>
  /// Interop methods return Int32, and every code from E_ABORT on has its top bit set, so each is
  /// negative as an Int32. Converting needs an unchecked cast through uint: E_FAIL arrives as
  /// -2147467259, and unchecked((ApErrorCode)(uint)hr) yields E_FAIL. S_FALSE is 1, so a test of hr
  /// &lt; 0 alone treats it as success.
  /// </summary>
  internal enum ApErrorCode:uint
  {
    S_OK                    = 0,
    S_FALSE                 = 1,
    E_ABORT                 = 0x80004004,
    E_ACCESSDENIED          = 0x80070005,
    E_FAIL                  = 0x80004005,
    E_HANDLE                = 0x80070006,
    E_INVALIDARG            = 0x80070057,
    E_NOINTERFACE           = 0x80004002,
    E_NOTIMPL               = 0x80004001,
    E_OUTOFMEMORY           = 0x8007000E,
    E_PENDING               = 0x8000000A,
    E_POINTER               = 0x80004003,
    E_UNEXPECTED            = 0x8000FFFF,
    AP_E_INVALID_PASSWORD   = 0xA0001001,
    AP_E_FILE_NOT_SUPPORT   = 0xA0001002,
    AP_E_FILE_NOT_FOUND     = 0xA0001003,
    AP_E_FILE_NOT_OPEN      = 0xA0001004,
    AP_E_FILE_OPENING       = 0xA0001005,
    AP_E_FILE_OPEN          = 0xA0001006,
    AP_E_FILE_BROKEN        = 0xA0001007,
    AP_E_FILE_READONLY      = 0xA0001008,
    AP_E_DISK_IO            = 0xA0001009,
    AP_E_SIZE_EXCEED        = 0xA000100A,
    AP_E_DEVICE_NOT_FOUND   = 0xA000100B,
    AP_E_AUDIO_DEVICE       = 0xA000100C,
    AP_E_NOT_SELECTION      = 0xA000100D,
    AP_E_NOT_DSSFILE        = 0xA000100E,
    AP_E_NOT_ENCRYPTED      = 0xA000100F,
    AP_E_TIMEOUT            = 0xA0001010,
    AP_E_PROCESSING         = 0xA0001011,
    AP_E_VIDEO_STREAM       = 0xA0001012,
    AP_E_FORMAT_NOT_SUPPORT = 0xA0001013,
    AP_E_FILTER_NOT_FOUND   = 0xA0001014,
    AP_E_NO_RECORD          = 0xA0001015,
    AP_E_ENCODE             = 0xA0001016,
    AP_E_DSS_LICENSE        = 0xA0001101,
    AP_E_SE_INITIALIZE      = 0xA0001102,
    AP_E_SE_ERROR           = 0xA0001103,
    AP_E_CONNECT            = 0xA0001201,
    AP_E_TSSINK_MUTEX       = 0xA0001202
  }

  /// <summary>
  /// Shares the numbering 0 to 3 with ConverterStatus, so a direct cast maps Processing, Complete
  /// and Interruption one to one.
  /// </summary>
  internal enum ApConvertState:uint
  {
    Unprocessing = 0,
    Processing,
    Complete,
    Interruption
  }

  internal enum ApRecognitionState:uint
  {
    Unprocessing = 0,
    Preparing,
    Processing,
    Processed,
    Skip,
    Complete,
    Interruption
  }

  /// <summary>
  /// All five fields are null when the struct is default-initialized, and copies carry the password
  /// string along with the paths.
  /// </summary>
  internal struct ConverterFileInfo
  {
    internal DictationReference SourceDictation;
    internal string SourcePath;
    internal string DestPath;
    internal string TempPath;
    internal string Password;
  }

  /// <summary>
  /// Every method is PreserveSig, so failures come back as Int32 HRESULTs instead of exceptions.
  /// Out strings marked LPWStr are allocated on the native side and freed by the marshaler after
  /// being copied into managed strings.
  /// </summary>
  [ Guid("74933957-B5C5-4dba-A5DC-886F08CC2D8E"),
  ComImport,
  InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  internal interface IAudioProcManager
  {
    [ PreserveSig ]
    Int32 GetDefaultSpeaker( [MarshalAs(UnmanagedType.LPWStr)]out string deviceName);
    [ PreserveSig ]
    Int32 SetDefaultSpeaker( [In, MarshalAs(UnmanagedType.LPWStr)]string deviceName);
    [ PreserveSig ]
    Int32 GetDefaultMicrophone( [MarshalAs(UnmanagedType.LPWStr)]out string deviceName);
    [ PreserveSig ]
    Int32 SetDefaultMicrophone( [In, MarshalAs(UnmanagedType.LPWStr)]string deviceName );

    [ PreserveSig ]
    Int32 GetDefaultVolume( [MarshalAs(UnmanagedType.I4)]out int volume );
    [ PreserveSig ]
    Int32 SetDefaultVolume( [In, MarshalAs(UnmanagedType.I4)]int volume );
    [ PreserveSig ]
    Int32 GetDefaultMicrophoneLevel( [MarshalAs(UnmanagedType.I4)]out int volume );
    [ PreserveSig ]
    Int32 SetDefaultMicrophoneLevel( [In, MarshalAs(UnmanagedType.I4)]int volume );


    [ PreserveSig ]
    Int32 GetTemporaryFolderPath( [MarshalAs(UnmanagedType.LPWStr)]out string folderPath );
    [ PreserveSig ]
    Int32 SetTemporaryFolderPath( [In, MarshalAs(UnmanagedType.LPWStr)]string folderPath );

    [ PreserveSig ]
    Int32 RegisterNotification( [In] IApNotificationCB notification );
    [ PreserveSig ]
    Int32 UnregisterNotification( [In] IApNotificationCB notification );

    [ PreserveSig ]
    Int32 AsyncRelease( [In, MarshalAs(UnmanagedType.IUnknown)]object instance );
  }

  /// <summary>
  /// Values run from 0 in declaration order, so NotifyConvertProgress is 12 and
  /// NotifyConvertStopped is 13; inserting a member shifts every later value.
  /// </summary>
  public enum ApNotifyType:int
  {
    NotifyOpenProgress = 0, // param1: position(in millisec), param2: end(in millisec)
    NotifySaveProgress, // param1: position(in millisec), param2: end(in millisec)
    NotifyOpenProcessEnded,
    NotifyPlayStoped,
    NotifyVolumeChanged, // param1: volume(0 ~ 65535)
    NotifyMicrophoneLevelChanged, // param1: audio level(0 ~ 65535)
    NotifySpeakerAdded,// param1: name
    NotifySpeakerRemoved,// param1: name
    NotifySpeakerChanged,// param1: name
    NotifyMicrophoneAdded,// param1: name
    NotifyMicrophoneRemoved,// param1: name
    NotifyMicrophoneChanged,// param1: name
    NotifyConvertProgress,
    NotifyConvertStopped
  }


  public delegate void ApNotifyEventHandler( object sender, ApNotifyEventArgs e );
}
