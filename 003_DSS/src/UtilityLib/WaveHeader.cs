/*
 * Reads the format fields of a WAV file's header once, at construction, and exposes them as
 * read-only properties. ReadHeader expects the RIFF, WAVE and "fmt " chunk IDs at the very start
 * of the file, in that order. Any mismatch or read error is swallowed, and fields not yet read
 * keep their initial values. Callers therefore cannot tell a missing file from a malformed one.
 */
using System;
using System.IO;
using System.Text;

namespace DSS.UtilityLib
  {
  /// <summary>
  /// DIGITAL VOICE RECORDER内のDRV8DNXXXX.WAVの
  /// ヘッダから情報を取得するクラス
  /// </summary>
  public class WaveHeader
    {
    /// <summary>
    /// WAVEチャンク内の"fmt "から始まる情報を保持
    /// </summary>
    private WAVEFORMATEX waveFormat;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public WaveHeader( string filepath )
      {
      this.waveFormat = new WAVEFORMATEX();
      this.ReadHeader( filepath );
      }

    /// <summary>
    /// デストラクタ
    /// </summary>
    ~WaveHeader()
      {
      }

    /// <summary>
    /// WAVエンコードのフォーマットID
    /// </summary>
    public uint FormatTag
      {
      get{ return this.waveFormat.wFormatTag; }
      }
    /// <summary>
    /// チャンネル数
    /// </summary>
    public uint Channels
      {
      get{ return this.waveFormat.nChannels; }
      }
    /// <summary>
    /// サンプリングレート
    /// </summary>
    public uint SamplesPerSec
      {
      get{ return this.waveFormat.nSamplesPerSec; }
      }
    /// <summary>
    /// ビットレート
    /// </summary>
    public uint AvgBytesPerSec
      {
      get{ return this.waveFormat.nAvgBytesPerSec; }
      }
    /// <summary>
    /// ブロックアライメント
    /// </summary>
    public uint BlockAlign
      {
      get{ return this.waveFormat.nBlockAlign; }
      }
    /// <summary>
    /// 量子化ビット
    /// </summary>
    public uint BitsPerSample
      {
      get{ return this.waveFormat.wBitsPerSample; }
      }

    /// <summary>
    /// WAVEのヘッダを読む
    /// </summary>
    private void ReadHeader( string filepath )
      {
      // A null path, an extension other than .wav (compared after ToLower, so .WAV passes) or a
      // missing file returns early without touching any field.
      if( filepath == null )
        {
        return;
        }

      // 拡張子の確認
      if( ( Path.GetExtension( filepath ).ToLower() ) != ".wav")
        {
        return;
        }

      // ファイルが存在するか
      if( ! File.Exists( filepath ) )
        {
        return;
        }

      // The file is opened outside the try, so an error while opening it escapes the constructor,
      // unlike header read errors.
      BinaryReader br = new BinaryReader( File.Open( filepath, FileMode.Open, FileAccess.Read, FileShare.Read ) );

      try
        {
        if( this.ReadChunk( br ) != "RIFF" )
          {
          throw new Exception();
          }
        // Skips the four-byte RIFF size that follows the RIFF ID.
        br.ReadInt32();

        if( this.ReadChunk( br ) != "WAVE" )
          {
          throw new Exception();
          }

        // The "fmt " chunk must come directly after WAVE; a file with any other chunk in between
        // is rejected.
        if( this.ReadChunk( br ) != "fmt " )
          {
          throw new Exception();
          }

        // The chunk size must cover the 16 bytes read below. Larger, extended sizes are accepted,
        // and their extra bytes are ignored.
        if( br.ReadInt32() < 16 )
          {
          throw new Exception();
          }

        // BinaryReader reads little-endian, in fmt order: format tag, channels, sample rate, byte
        // rate, block align, bits per sample.
        this.waveFormat.wFormatTag      = br.ReadUInt16();
        this.waveFormat.nChannels       = br.ReadUInt16();
        this.waveFormat.nSamplesPerSec  = br.ReadUInt32();
        this.waveFormat.nAvgBytesPerSec = br.ReadUInt32();
        this.waveFormat.nBlockAlign     = br.ReadUInt16();
        this.waveFormat.wBitsPerSample  = br.ReadUInt16();
        }
      catch( Exception )
        {
        }
      finally
        {
        br.Close();
        }

      return;
      }

    /// <summary>
    /// チャンクを読む
    /// </summary>
    private string ReadChunk( BinaryReader reader )
      {
      System.Byte[] ch = new System.Byte[ 4 ];
      // Near the end of the file Read may fill fewer than four bytes. The rest stay zero, so the
      // comparison with any chunk ID fails.
      reader.Read( ch, 0, ch.Length );

      string ret = System.Text.Encoding.ASCII.GetString( ch, 0, ch.Length );

      return ret;
      }
    }
  }
