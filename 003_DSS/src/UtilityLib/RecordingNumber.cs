/*
 * Hands out sequential recording numbers kept in one data file under the common application data
 * folder. Each public static method opens that file through the private RecordingNumberFile inside
 * a using block. On open, the last used number is read from the file's first four bytes; on
 * Dispose, it is written back, so any change made inside the block is saved when the block ends.
 * The file is opened with no sharing and retried for about three seconds, so callers in other
 * processes wait their turn. Numbers run from 1 to 99999999 and wrap back to 1.
 */
using System;
using System.IO;
using System.Threading;

namespace DSS.UtilityLib
  {
    using ResultCode = DSS.FileOperationLib.ResultCode;
  /// <summary>
  /// 録音番号
  /// </summary>
  public class RecordingNumber
    {
    /// <summary>
    /// 録音番号ファイル
    /// </summary>
    private class RecordingNumberFile : IDisposable
      {
      /// <summary>録音番号 最小値</summary>
      public const uint MinRecordingNo = 1;
      /// <summary>録音番号 最大値</summary>
      public const uint MaxRecordingNo = 99999999;

      /// <summary>
      /// ファイルストリーム
      /// </summary>
      private FileStream stream;
      
      /// <summary>
      /// 最後に使用した録音番号
      /// </summary>
      private uint recNo;
      /// <summary>ファイルパス</summary>
      private string filePath = string.Empty;

      /// <summary>
      /// コンストラクタ(ファイルオープン)
      /// </summary>
      /// <param name="path"></param>
      public RecordingNumberFile( string path )
        {
        // A null or empty path leaves stream null, so IsOpened is false and recNo stays 0. GetPath
        // returns an empty string when it fails.
        if( path != null && path != string.Empty )
          {
          filePath = path;  
          this.OpenFile();
          }
        }

      /// <summary>
      /// デストラクタ
      /// </summary>
      public void Dispose()
        {
        // CloseFile writes recNo back to the file, which is the only point where increments and
        // SetLastRecordingNo reach the disk.
        this.CloseFile();
        }

      /// <summary>
      /// 録音番号を加算
      /// </summary>
      public void IncremanetRecordingNo()
        {
        // Changes only the in-memory value; nothing is saved until Dispose.
        this.recNo = this.NextNumber( this.recNo, MinRecordingNo, MaxRecordingNo );
        }

      /// <summary>
      /// 録音番号をセット
      /// </summary>
      /// <param name="recordingNo"></param>
      /// <returns></returns>
      public ResultCode SetLastRecordingNo( uint recordingNo )
        {
        ResultCode result;

        // Values outside 1 to 99999999 leave recNo unchanged.
        if( ( recordingNo >= MinRecordingNo ) && ( recordingNo <= MaxRecordingNo ) )
          {
          this.recNo = recordingNo;
          result = ResultCode.Success;
          }
        else
          {
          result = ResultCode.Failed_InvalidArgs;
          }

        return result;
        }

      /// <summary>録音番号</summary>
      public uint RecordingNo
        {
        get { return this.recNo; }
        }
      /// <summary>次の録音番号</summary>
      public uint NextRecordingNo
        {
        get { return this.NextNumber( this.recNo, MinRecordingNo, MaxRecordingNo ); }
        }
      /// <summary>ファイルオープン済みか</summary>
      public bool IsOpened
        {
        get { return this.stream != null; }
        }

      /// <summary>
      /// ファイルオープン
      /// </summary>
      private ResultCode OpenFile()
        {
        // OpenFile's result is not used by the constructor. Callers learn about failure only
        // through IsOpened.
        ResultCode result = ResultCode.Failed_Except; // 未オープン : 異常終了

        try
          {
          // Makes up to 31 attempts, pausing 100 ms between them. An IOException, such as another
          // holder of the exclusive lock, is swallowed on every attempt but the last. Any other
          // exception goes straight to the outer catch.
          for(int i=30; i >= 0 ; i-=1)
            {
            try
              {
              this.stream = File.Open( this.filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None );
              }
            catch( IOException )
              {
              // On the final attempt the error is rethrown into the outer catch, which leaves
              // stream null.
              if( i == 0 ) { throw; }
              }
            if (this.stream != null)
              {
              break;
              }
            Thread.Sleep(100);
            }

          if( this.stream != null )
            {
            // A newly created empty file gets 128 zero bytes, and recNo stays 0. The first
            // increment therefore yields 1.
            if( this.stream.Length == 0 ) // 初回作成時
              {
              Byte[] data = new Byte[128];
              this.stream.Write(
                data,
                0,
                data.Length );
              }
            else
              {
              Byte[] readBuff = new Byte[4];
              this.stream.Read(
                readBuff,
                0,
                readBuff.Length );
              // BitConverter uses the machine's byte order, matching what CloseFile writes.
              this.recNo = BitConverter.ToUInt32( readBuff, 0 );

              // A stored value above the maximum resets to 1, so the next number handed out is 2.
              if( this.recNo > MaxRecordingNo )
                {
                this.recNo = MinRecordingNo;
                }
              }
            result = ResultCode.Success;
            }
          }
        catch( Exception )
          {
          // Releasing and nulling the stream makes IsOpened false, so callers see the failure.
          if( this.stream != null )
            {
            this.stream.Dispose();
            this.stream = null;
            }
          }
      
        return result;
        }

      /// <summary>
      /// ファイルクローズ
      /// </summary>
      private ResultCode CloseFile()
        {
        ResultCode result = ResultCode.Failed_Except;

        try
          {
          if( this.stream != null )
            {
            // Only the first four bytes are overwritten; the rest of the block is left as it was.
            Byte[] data = BitConverter.GetBytes( this.recNo );
            this.stream.Seek( 0, System.IO.SeekOrigin.Begin);
            this.stream.Write( data, 0, data.Length );

            this.stream.Close();
            this.stream.Dispose();
            this.stream = null;
  
            result = ResultCode.Success;
            }
          }
        catch( Exception )
          {
          // If the write fails, the stream is still released, but the number is not saved. Dispose
          // ignores the Failed_Except result.
          if( this.stream != null )
            {
            this.stream.Dispose();
            this.stream = null;
            }
          }

        return result;
        }

      /// <summary>
      /// 値を循環加算して返す
      /// </summary>
      /// <returns></returns>
      private uint NextNumber( uint value, uint min, uint max )
        {
        // Example: NextNumber(99999999, 1, 99999999) returns 1, and NextNumber(0, 1, 99999999)
        // returns 1.
        value++;
        if( value > max ) { value = min; }
        return value;
        }
      }

    /// <summary>
    /// 指定した大きさの録音番号配列を取得する
    /// </summary>
    /// <param name="count">要求する要素数</param>
    /// <param name="recordingNo">録音番号</param>
    /// <returns>リザルトコード</returns>
    public static ResultCode GetNewNumber( out int[] recordingNo , int count )
      {
      // recordingNo is never null: on any failure it is an empty array.
      recordingNo = new Int32[0];
      if( count <= 0 )
        {
        return ResultCode.Failed_InvalidArgs;
        }

      recordingNo = new Int32[count];
      using( RecordingNumberFile rf = new RecordingNumberFile( GetPath() ) )
        {
        if( !rf.IsOpened )
          {
          recordingNo = new Int32[0];
          return ResultCode.Failed_Except;
          }
        // Each number follows the previous one, and only the last is saved. For example, with a
        // stored 5 and count 3 the result is 6, 7, 8 and 8 is saved. Near the top, the sequence
        // wraps: 99999998, 99999999, 1.
        for( int i = 0 ; i < count ; i++ )
          {
          rf.IncremanetRecordingNo();
          recordingNo[i] = (int)rf.RecordingNo;
          }
        }

      return ResultCode.Success;
      }


    /// <summary>
    /// 新しい録音番号を取得する
    /// </summary>
    /// <param name="recordingNo">録音番号</param>
    /// <returns>リザルトコード</returns>
    public static ResultCode GetNewNumber( out int recordingNo )
      {
      recordingNo = 0;
      // The file is locked only for the duration of this block, so two callers cannot receive the
      // same number.
      using( RecordingNumberFile rf = new RecordingNumberFile( GetPath() ) )
        {
        if( !rf.IsOpened )
          {
          return ResultCode.Failed_Except;
          }
        rf.IncremanetRecordingNo();
        recordingNo = (int)rf.RecordingNo;
        }

      return ResultCode.Success;
      }

    /// <summary>
    /// 現在の録音番号を取得する
    /// </summary>
    /// <param name="recordingNo">録音番号</param>
    /// <returns>リザルトコード</returns>
    public static ResultCode GetCurrentNumber( out int recordingNo )
      {
      recordingNo = 0;
      // No IsOpened check is made here. If the file cannot be opened, the result is 0 with
      // Success, and Dispose writes the unchanged value back.
      using( RecordingNumberFile rf = new RecordingNumberFile( GetPath() ) )
        {
        recordingNo = (int)rf.RecordingNo;
        }

      return ResultCode.Success;
      }

    /// <summary>
    /// 次の録音番号を取得する（ファイル自身は更新しない）
    /// </summary>
    /// <param name="recordingNo">次の録音番号</param>
    /// <returns>リザルトコード</returns>
    public static ResultCode GetNextNumber( out int recordingNo )
      {
      recordingNo = 0;
      using( RecordingNumberFile rf = new RecordingNumberFile( GetPath() ) )
        {
        // This is the stored number plus one, with wraparound; the stored value itself is
        // unchanged. If the file cannot be opened, the result is 1.
        recordingNo = (int)rf.NextRecordingNo;
        }

      return ResultCode.Success;
      }

    /// <summary>
    /// 現在の録音番号を更新する
    /// </summary>
    /// <param name="recordingNo">録音番号</param>
    /// <returns>リザルトコード</returns>
    public static ResultCode UpdateLastNumber( int recordingNo )
      {
      // The int is compared with the uint limits after both are widened to long, so negative
      // values are rejected before the cast to uint.
      if( recordingNo < RecordingNumberFile.MinRecordingNo 
       || recordingNo > RecordingNumberFile.MaxRecordingNo )
        {
        return ResultCode.Failed_InvalidArgs;
        }

      ResultCode result = ResultCode.Failed_Except;
      using( RecordingNumberFile rf = new RecordingNumberFile( GetPath() ) )
        {
        // The new value reaches the file when the using block disposes rf. If the file did not
        // open, Success is still returned but nothing is written.
        result = rf.SetLastRecordingNo( (uint)recordingNo );
        }

      return result;
      }

    /// <summary>
    /// 録音番号ファイル絶対パスを取得する
    /// </summary>
    /// <returns></returns>
    private static string GetPath()
      {
      string strPath = "";
      try
        {
        // The folder is shared by all user accounts, so they draw from one sequence.
        // CreateDirectory does nothing if the folder already exists. Any exception leaves the path
        // empty, so the file is never opened.
        string folder = Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData );
        folder = Path.Combine( folder, @"Minoza\DSSPlayerProR5" );
        System.IO.Directory.CreateDirectory( folder );
        strPath = Path.Combine( folder, @"DSSRecNo.Dat" );
        }
      catch( Exception )
        {
        }
      return strPath;
      }
    }
  }
