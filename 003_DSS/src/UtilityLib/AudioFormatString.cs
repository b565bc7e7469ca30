/*
 * Converts between an audio file format plus quality details and a comma-separated text of six
 * integers: format, quality, channels, samples per second, bits per second and bits per sample.
 * GetString writes that text and GetValue parses it back.
 */
using System;

using DSS.DssFormat;

namespace DSS.UtilityLib
{
    /// <summary>音声形式文字列クラス</summary>
    public class AudioFormatString
    {
        #region Public static メソッド

        /// <summary>音声形式の文字列から音声形式と音質を取得します。</summary>
        public static void GetValue(string value, out DssFileFormat fileFormat, out DssQualityDetail qualityDetail)
        {
            // 文字列形式 = "ファイル形式,音質,チャンネル数,サンプリング周波数,音声速度,サンプルビット"
            string strAudioFormat = value;
            // 文字列分割
            string[] strArray = strAudioFormat.Split(',');
            // The outputs are set first to zero and a new detail object, so text with fewer than
            // six fields, or a parse error, still returns defined values; if parsing fails
            // partway, the fields already read are kept.
            fileFormat = 0;
            qualityDetail = new DssQualityDetail();
            // 最低でも6つなければいけない
            if (strArray.Length < 6)
            {
                return;
            }
            try
            {
                // ファイル音声フォーマット
                fileFormat = (DssFileFormat)Convert.ToInt32(strArray[0]);
                // 音質
                qualityDetail.Quality = (DssQuality)Convert.ToInt32(strArray[1]);
                // チャンネル数
                qualityDetail.Channels = Convert.ToInt32(strArray[2]);
                // サンプリング周波数
                qualityDetail.SamplesPerSec = Convert.ToInt32(strArray[3]);
                // ビットレート（音声速度）
                qualityDetail.BitsPerSec = Convert.ToInt32(strArray[4]);
                // ビット分解能（サンプルビット）
                qualityDetail.BitsPerSample = Convert.ToInt32(strArray[5]);
            }
            catch (Exception)
            {
                //無視
            }
        }

        /// <summary>音声形式と音質からの文字列を作り返します。</summary>
        public static string GetString(DssFileFormat fileFormat, DssQualityDetail detail)
        {
            //音声形式、音質、チャンネル数、サンプリング周波数(1khz=1000)、
            // ビットレート (音声速度)(1kbps=1000)、ビット分解能 (サンプルビット)(16ビットなら16)
            string formatString = "{0},{1},{2},{3},{4},{5}";
            string strAudioFormat;
            // Enums are written as integers so that GetValue can read them back with
            // Convert.ToInt32; for example format 1, quality 2, one channel, 44100 Hz, 64000 bps
            // and 16 bits give "1,2,1,44100,64000,16".
            strAudioFormat = string.Format(formatString,
                (int)fileFormat,
                (int)detail.Quality,
                detail.Channels,
                detail.SamplesPerSec,
                detail.BitsPerSec,
                detail.BitsPerSample);
            return strAudioFormat;
        }

        #endregion
    }
}
