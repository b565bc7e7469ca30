using System;
using DSS.PlayerLib;

namespace DSS.UtilityLib
  {
  /// <summary>
  /// UpdateDSProcessの通知イベント
  /// </summary>
  public class UpdateDSProcessEventArgs : EventArgs
    {
    private DragonSpeechState currentState;
    private string currentFile = string.Empty;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UpdateDSProcessEventArgs()
      {
      }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="state"></param>
    /// <param name="file"></param>
    public UpdateDSProcessEventArgs( DragonSpeechState state, string file )
    {
    currentState = state;
    // A null file is stored as an empty string, so FilePath is never null.
    currentFile = null != file ? file : string.Empty;
    }

    /// <summary>
    /// 処理
    /// </summary>
    public DragonSpeechState State
      {
      get{ return this.currentState; }
      }

    /// <summary>
    /// ファイルパス
    /// </summary>
    public string FilePath
      {
      get{ return this.currentFile; }
      }
    }

  /// <summary>
  /// DSインターフェース
  /// </summary>
  internal class DnsNotification : IVoiceRecognitionNotificationCB
    {
    /// <summary>
    /// 登録イベント
    /// </summary>
    public event UpdateDSProcessEventHandler Notification;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DnsNotification()
    {
    }

    /// <summary>
    /// 音声処理時に呼び出されます
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    virtual public int OnConfirmProcess( string path )
      {
      int result = 0;
      if (null != Notification)
        {
        UpdateDSProcessEventArgs e = new UpdateDSProcessEventArgs(DragonSpeechState.Processing, path);
        // A false from the handler becomes -1 for the caller. With several subscribers only the
        // last one's return value counts, and no subscriber gives 0.
        if (false == Notification(this, e))
          {
          result = -1;
          }
        }
      return result;
      }

    /// <summary>
    /// 状態更新時に呼び出されます
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    virtual public int OnUpdateState( DSS.PlayerLib.ApRecognitionState state )
      {
      if (null != Notification)
        {
        // The cast assumes ApRecognitionState and DragonSpeechState share numeric values. The
        // handler's return value is ignored here.
        UpdateDSProcessEventArgs e = new UpdateDSProcessEventArgs( (DragonSpeechState)state, String.Empty);
        Notification(this, e);
        }
      return 0;
      }
      
    }
  }
