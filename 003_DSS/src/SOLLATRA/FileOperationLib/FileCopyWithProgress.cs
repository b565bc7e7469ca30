/*
 * Copies, moves and downloads single files with progress reporting, and returns a ResultCode
 * instead of throwing. Copy and Copy_Retry read the source into a newly created destination in
 * 131072-byte blocks. After each block they pass the running byte count and the source length to a
 * CopyCallback, and they stop early when it returns true; an incomplete destination is then
 * deleted and the destination drive is flushed. Copy_Retry also retries opening each stream, up to
 * six times and 500 ms apart. Move renames in place when both paths start with the same drive
 * letter, and otherwise falls back to Copy followed by deleting the source. The _DeviceVPN methods
 * run the same argument checks, hand the whole operation to ClientDeviceFile, and map its boolean
 * result to SUCCESS or USER_CANCELED.
 */
using DSS.FileOperationLib.Log;
using System;
using System.IO;
using DSS.CFAWrapperLib;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// コピー進捗管理クラス
    /// </summary>
    class FileCopyWithProgress
    {

        /// <summary>
        /// Passed as the class tag to every Logging call, so entries from each method here carry
        /// the same origin name.
        /// </summary>
        private const string className = "FileCopyWithProgress";

        /// <summary>
        /// ファイル名(旧Win32API表記)
        /// </summary>
        private const uint MAX_PATH = 259;

        /// <summary>
        /// 1ブロックの大きさ
        /// </summary>
        private const int CopyBlockSize = 131072;

        #region "デリゲート"

        /// <summary>
        /// コピー進捗コールバック
        /// </summary>
        internal delegate bool CopyCallback(long copySize, long totalSize);
        #endregion

        /// <summary>
        /// 進捗管理付きファイルコピー
        /// </summary>
        /// <param name="dest">コピー先</param>
        /// <param name="source">コピー元</param>
        /// <param name="callback">コールバック</param>
        /// <returns>処理結果</returns>
        internal static ResultCode Copy(String dest, String source, CopyCallback callback)
        {
            // Each method here starts with the same four checks in this order: null arguments, a
            // missing source, a source equal to the destination, and a destination longer than
            // MAX_PATH. Only the first two are logged. The null check must come first because the
            // later checks call ToUpper and Length on both strings.
            if (dest == null || source == null)
            {
                Logging.Error(className, "Copy", ((ResultCode)ResultCode.ARGUMENT_ERROR).ToString());
                return ResultCode.ARGUMENT_ERROR;
            }

            // ファイル存在チェック
            if (!File.Exists(source))
            {
                Logging.Error(className, "Copy", ((ResultCode)ResultCode.FILE_NOT_FOUND).ToString());
                return ResultCode.FILE_NOT_FOUND;
            }

            // 同じパス指定チェック
            // 半角全角はとりあえず無視し、大文字小文字のみ共通化して比較する。
            if (source.ToUpper().Equals(dest.ToUpper()))
            {
                // A destination that matches the source ignoring case is reported as SUCCESS
                // without opening either file, and no progress callback is made. Without this
                // check the destination would be opened for writing while the same file is open
                // for reading.
                return ResultCode.SUCCESS;
            }

            // 文字数チェック
            // 大文字小文字で同じファイルは全て上書きとする。重複チェック等しない。
            if (dest.Length > MAX_PATH)
            {
                // MAX_PATH is 259, so a destination of 259 characters passes and one of 260
                // returns FILE_PATH_TOO_LONG. Only dest is measured, and nothing is logged for
                // this case.
                return ResultCode.FILE_PATH_TOO_LONG;
            }

            // Both streams are declared outside try so that finally can close whichever ones were
            // opened. Later, a non-null writeStream tells the cleanup that this call created the
            // destination.
            FileStream readStream = null;
            FileStream writeStream = null;
            // OperationSuccess becomes true only when a short read marks the end of the file, and
            // cancelFlg holds the callback's last answer; either one ends the loop. Each path that
            // reaches the end replaces the STREAM_ERROR starting value of retcode.
            bool OperationSuccess = false;
            bool cancelFlg = false;

            // 戻り値を保存する変数。エラーにならなければ成功。
            ResultCode retcode = ResultCode.STREAM_ERROR;

            // The source is opened with FileShare.ReadWrite, so other handles may keep using it
            // during the copy. The destination uses FileMode.Create, which replaces any existing
            // file, and FileShare.None, which keeps other handles out until it is closed.
            try
            {
                // ファイルを開く
                readStream = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                if (readStream == null)
                {
                    return ResultCode.FILE_OPEN_ERROR;
                }
                // ファイルを新規作成
                writeStream = new FileStream(dest, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                if (writeStream == null)
                {
                    readStream.Close();
                    readStream.Dispose();
                    return ResultCode.FILE_OPEN_ERROR;
                }

                byte[] copyBuff;
                long copySize;
                long totalSize;
                int iSize;
                // CopyBlockSize is 131072 bytes, and one buffer of that size is reused for every
                // read. totalSize is taken once from the source length before the loop and is the
                // total reported to the callback throughout.
                copyBuff = new byte[CopyBlockSize];
                copySize = 0;
                totalSize = readStream.Length;

                // 書き込みループ
                while (!OperationSuccess && !cancelFlg)
                {
                    // バッファに読み込む
                    iSize = readStream.Read(copyBuff, 0, CopyBlockSize);

                    // ファイルが最後かどうか調べる
                    if (iSize < CopyBlockSize)
                    {
                        // 書き込む
                        writeStream.Write(copyBuff, 0, iSize);
                        // A read shorter than a full block is treated as the end of the file: the
                        // partial block is written and the loop ends without a callback for it.
                        // For a 300,000-byte file, the reads return 131072, 131072 and 37856
                        // bytes, so the callback sees 131072 and 262144 of 300000. A file whose
                        // length is an exact multiple of the block size ends with a zero-byte read
                        // and a zero-length write.
                        OperationSuccess = true;
                        break;
                    }

                    // 書き込む
                    writeStream.Write(copyBuff, 0, CopyBlockSize);
                    // Only full blocks reach this point, so iSize equals CopyBlockSize here and
                    // copySize grows by 131072 per pass.
                    copySize += iSize;

                    // コールバック
                    if (callback != null)
                    {
                        // The callback receives the bytes copied so far and the source length;
                        // returning true requests cancellation, and the loop condition then ends
                        // the copy before the next read. With a null callback the whole file is
                        // copied with no way to stop.
                        cancelFlg = callback.Invoke(copySize, totalSize);

                        // キャンセルされる
                        if (cancelFlg)
                        {
                            // USER_CANCELED is what the method returns, because OperationSuccess
                            // stays false and the code after finally deletes the partial
                            // destination without changing retcode.
                            retcode = ResultCode.USER_CANCELED;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Error(className, "Copy", string.Empty, e);
                // Any failure while opening, reading or writing ends the copy here.
                // OperationSuccess stays false, so cleanup below removes the destination if it was created.
                retcode = ResultCode.UNKNOWN_ERROR;
            }
            finally
            {
                // Both streams are closed here before the deletion below, which releases the
                // FileShare.None handle so that File.Delete on dest can proceed.
                if (writeStream != null)
                {
                    writeStream.Close();
                    writeStream.Dispose();
                }
                if (readStream != null)
                {
                    readStream.Close();
                    readStream.Dispose();
                }
            }

            // 最後まで書き込めなかった場合はファイル削除
            if (!OperationSuccess)
            {
                // Deletion happens only if writeStream was created, so a failure while opening the
                // source or creating the destination leaves any existing file at dest untouched.
                if (writeStream != null)
                {
                    try
                    {
                        File.Delete(dest);
                    }
                    catch (Exception e)
                    {
                        // A failed delete is only logged, and retcode keeps the cancel or error
                        // code already set.
                        Logging.Error(className, "Copy", "出力ファイルの削除に失敗", e);
                    }
                }
            }
            else if (!File.Exists(dest))
            {
                // After the loop completes, the destination is checked once more; if it is
                // missing, the result becomes UNKNOWN_ERROR with a warning instead of SUCCESS.
                Logging.Warn(className, "Copy", "writeStream.Writeで書き込めていない可能性あり。");
                retcode = ResultCode.UNKNOWN_ERROR;
            }
            else
            {
                retcode = ResultCode.SUCCESS;
            }

            // コピー先書込
            FileOperationUtilities.DeviceFlush(Path2.GetDrivePath(dest));

            // Before returning, the drive holding dest is flushed through
            // FileOperationUtilities.DeviceFlush. This happens on every path that reaches this
            // point, including cancel and failure.
            return retcode;
        }

        /// <summary>
        /// 進捗管理付きファイルコピー(DeviceVPN非アクセス可能)
        /// 外部フォルダにスポットでアクセスするときに使用してください。
        /// </summary>
        /// <param name="dest">コピー先</param>
        /// <param name="source">コピー元</param>
        /// <param name="callback">コールバック</param>
        /// <returns>処理結果</returns>
        internal static ResultCode Copy_DeviceVPN(String dest, String source, ClientFileAccesserWrapper.PROGRESSNOTIFYFUNC callback)
        {
            // Runs the same checks as Copy, with two differences: the source's existence is asked
            // of ClientDeviceFile rather than File, and the same-path test uses string.Compare
            // with ignoreCase true. The callback has ClientFileAccesserWrapper's
            // PROGRESSNOTIFYFUNC type, so a CopyCallback cannot be passed here.
            if (dest == null || source == null)
            {
                Logging.Error(className, "Copy_DeviceVPN", ((ResultCode)ResultCode.ARGUMENT_ERROR).ToString());
                return ResultCode.ARGUMENT_ERROR;
            }

            // ファイル存在チェック
            if (!ClientDeviceFile.Exists(source))
            {
                Logging.Error(className, "Copy_DeviceVPN", ((ResultCode)ResultCode.FILE_NOT_FOUND).ToString());
                return ResultCode.FILE_NOT_FOUND;
            }

            // 同じパス指定チェック
            // 半角全角はとりあえず無視し、大文字小文字のみ共通化して比較する。
            if (string.Compare(source, dest, true) == 0)
            {
                return ResultCode.SUCCESS;
            }

            // 文字数チェック
            // 大文字小文字で同じファイルは全て上書きとする。重複チェック等しない。
            if (dest.Length > MAX_PATH)
            {
                return ResultCode.FILE_PATH_TOO_LONG;
            }

            // 戻り値を保存する変数。エラーにならなければ成功。
            ResultCode retcode = ResultCode.STREAM_ERROR;

            try
            {
                // ClientDeviceFile.Copy performs the whole transfer, with the arguments true and 0
                // passed as they stand. A true result maps to SUCCESS and any false result to
                // USER_CANCELED, and this method does no partial-file deletion or drive flush of
                // its own.
                var ret = ClientDeviceFile.Copy(source, dest, true, callback, 0);
                if (ret == true)
                {
                    retcode = ResultCode.SUCCESS;
                }
                else
                {
                    retcode = ResultCode.USER_CANCELED;
                }
            }
            catch (Exception e)
            {
                // Exceptions from ClientDeviceFile are logged and turned into UNKNOWN_ERROR, so
                // this method never returns STREAM_ERROR.
                Logging.Error(className, "Copy_DeviceVPN", string.Empty, e);
                retcode = ResultCode.UNKNOWN_ERROR;
            }

            return retcode;
        }

        /// <summary>
        /// 進捗管理付きファイルコピー(リトライあり)
        /// 固定小数点変換端末でユーザー復元押下後に連続コピー行うとFile.Openでエラーになることがあったため追加。
        /// </summary>
        /// <param name="dest">コピー先</param>
        /// <param name="source">コピー元</param>
        /// <param name="callback">コールバック</param>
        /// <returns>処理結果</returns>
        internal static ResultCode Copy_Retry(String dest, String source, CopyCallback callback)
        {
            // Runs the same argument checks as Copy. The differences are that opening the source
            // and creating the destination are each retried, and the block loop writes exactly the
            // bytes read.
            if (dest == null || source == null)
            {
                Logging.Error(className, "Copy_Retry", ((ResultCode)ResultCode.ARGUMENT_ERROR).ToString());
                return ResultCode.ARGUMENT_ERROR;
            }

            // ファイル存在チェック
            if (!File.Exists(source))
            {
                Logging.Error(className, "Copy_Retry", ((ResultCode)ResultCode.FILE_NOT_FOUND).ToString());
                return ResultCode.FILE_NOT_FOUND;
            }

            // 同じパス指定チェック
            // 半角全角はとりあえず無視し、大文字小文字のみ共通化して比較する。
            if (source.ToUpper().Equals(dest.ToUpper()))
            {
                return ResultCode.SUCCESS;
            }

            // 文字数チェック
            // 大文字小文字で同じファイルは全て上書きとする。重複チェック等しない。
            if (dest.Length > MAX_PATH)
            {
                return ResultCode.FILE_PATH_TOO_LONG;
            }

            FileStream readStream = null;
            FileStream writeStream = null;
            bool OperationSuccess = false;
            bool cancelFlg = false;

            // 戻り値を保存する変数。エラーにならなければ成功。
            ResultCode retcode = ResultCode.STREAM_ERROR;

            // リトライ
            bool doContinue = false;
            // times counts failed attempts and is shared by both retry loops; it is reset to 0 on
            // success, so the destination loop gets its own budget. Each failure sleeps 500 ms and
            // the loop stops once times reaches 6, so each open is tried at most six times and
            // blocks about 3 seconds in the worst case.
            int times = 0;
            do
            {
                // Exceptions fall into two groups. Argument, unsupported-path, security,
                // missing-file, missing-directory and path-length errors are treated as not
                // retryable and return FILE_OPEN_ERROR at once. UnauthorizedAccessException,
                // IOException and anything else set FILE_OPEN_ERROR and let the loop try again.
                try
                {
                    // ファイルを開く
                    readStream = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    if (readStream == null)
                    {
                        retcode = ResultCode.FILE_OPEN_ERROR;
                    }
                    else
                    {
                        retcode = ResultCode.SUCCESS;
                    }
                }
                catch (ArgumentNullException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "ArgumentNullException", e);
                    // The catch order is required: ArgumentNullException derives from
                    // ArgumentException, and FileNotFoundException, DirectoryNotFoundException and
                    // PathTooLongException derive from IOException. C# rejects a derived clause
                    // placed after its base, so these must come first, or those errors would fall
                    // into the retried group.
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (ArgumentException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "ArgumentException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (NotSupportedException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "NotSupportedException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (FileNotFoundException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "FileNotFoundException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (System.Security.SecurityException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "SecurityException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (DirectoryNotFoundException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "DirectoryNotFoundException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (PathTooLongException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "PathTooLongException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (System.UnauthorizedAccessException e)
                {
                    // リトライの場合
                    Logging.Error(className, "Copy_Retry", "UnauthorizedAccessException", e);
                    // These retried cases include an IOException from a sharing violation while
                    // another handle still holds the file; the loop waits these out.
                    retcode = ResultCode.FILE_OPEN_ERROR;
                }
                catch (System.IO.IOException e)
                {
                    // リトライの場合
                    Logging.Error(className, "Copy_Retry", "IOException", e);
                    retcode = ResultCode.FILE_OPEN_ERROR;
                }
                catch (Exception e)
                {
                    // リトライの場合
                    Logging.Error(className, "Copy_Retry", "Exception", e);
                    retcode = ResultCode.FILE_OPEN_ERROR;
                }

                // 処理結果をみてリトライするかどうか判定する
                // Success以外はリトライする
                if (retcode == ResultCode.SUCCESS)
                {
                    doContinue = false;
                    // Success ends the loop and clears the failure count, which the next retry
                    // loop also uses.
                    times = 0;          //カウントクリア
                }
                else
                {
                    doContinue = true;
                    times += 1;
                    System.Threading.Thread.Sleep(500);
                }

            } while (doContinue && times < 6);

            // 最失敗してたら帰る
            if (retcode != ResultCode.SUCCESS)
            {
                // After the last failed attempt, retcode is FILE_OPEN_ERROR. No source stream was
                // opened, so nothing needs closing.
                return retcode;
            }

            // リトライ
            do 
            {
                // The destination is created under the same retry rules, and the source stream
                // opened above stays open through these attempts.
                try
                {
                    // ファイルを新規作成
                    writeStream = new FileStream(dest, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                    if (writeStream == null)
                    {
                        retcode = ResultCode.FILE_OPEN_ERROR;
                    }
                    else
                    {
                        retcode = ResultCode.SUCCESS;
                    }
                }
                catch (ArgumentNullException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "ArgumentNullException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (ArgumentException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "ArgumentException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (NotSupportedException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "NotSupportedException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (FileNotFoundException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "FileNotFoundException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (System.Security.SecurityException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "SecurityException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (DirectoryNotFoundException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "DirectoryNotFoundException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (PathTooLongException e)
                {
                    // リトライしない場合
                    Logging.Error(className, "Copy_Retry", "PathTooLongException", e);
                    return ResultCode.FILE_OPEN_ERROR;
                }
                catch (System.UnauthorizedAccessException e)
                {
                    // リトライの場合
                    Logging.Error(className, "Copy_Retry", "UnauthorizedAccessException", e);
                    retcode = ResultCode.FILE_OPEN_ERROR;
                }
                catch (System.IO.IOException e)
                {
                    // リトライの場合
                    Logging.Error(className, "Copy_Retry", "IOException", e);
                    retcode = ResultCode.FILE_OPEN_ERROR;
                }
                catch (Exception e)
                {
                    // リトライの場合
                    Logging.Error(className, "Copy_Retry", "Exception", e);
                    retcode = ResultCode.FILE_OPEN_ERROR;
                }

                // 処理結果をみてリトライするかどうか判定する
                // Success以外はリトライする
                if (retcode == ResultCode.SUCCESS)
                {
                    doContinue = false;
                    times = 0;          //カウントクリア
                }
                else
                {
                    doContinue = true;
                    times += 1;
                    System.Threading.Thread.Sleep(500);
                }

            } while (doContinue && times < 6);

            // 最失敗してたら帰る
            if (retcode != ResultCode.SUCCESS)
            {
                // ファイルを閉じる
                readStream.Close();
                // When every attempt to create the destination fails, the open source stream is
                // closed here, because this path never reaches the finally block below.
                readStream.Dispose();

                return retcode;
            }

            
            try
            {
                byte[] copyBuff;
                long copySize;
                long totalSize;
                int iSize;
                copyBuff = new byte[CopyBlockSize];
                copySize = 0;
                // Unlike Copy, this loop writes exactly iSize bytes and reports progress after
                // every non-empty read, including the last partial one. With a 300,000-byte file,
                // the callback sees 131072, 262144 and 300000 of 300000.
                totalSize = readStream.Length;

                // 書き込みループ
                while (!OperationSuccess && !cancelFlg)
                {
                    // バッファに読み込む
                    iSize = readStream.Read(copyBuff, 0, CopyBlockSize);

                    // ファイルが最後かどうか調べる
                    if (iSize < CopyBlockSize)
                    {
                        OperationSuccess = true;
                    }
                    // A zero-byte read means the file is empty or the previous block ended it.
                    // OperationSuccess is already true from the check above, so the loop ends with
                    // nothing left to write.
                    if (iSize == 0)
                    {
                        break;
                    }

                    // 書き込む
                    writeStream.Write(copyBuff, 0, iSize);
                    copySize += iSize;

                    // コールバック
                    if (callback != null)
                    {
                        cancelFlg = callback.Invoke(copySize, totalSize);

                        // キャンセルされる
                        if (cancelFlg)
                        {
                            // As in Copy, a cancel before the end of the file leaves
                            // OperationSuccess false, so the destination is deleted below and
                            // USER_CANCELED is returned.
                            retcode = ResultCode.USER_CANCELED;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Error(className, "Copy_Retry", "Exception", e);
                retcode = ResultCode.UNKNOWN_ERROR;
            }
            finally
            {
                if (writeStream != null)
                {
                    writeStream.Close();
                    writeStream.Dispose();
                }
                if (readStream != null)
                {
                    readStream.Close();
                    readStream.Dispose();
                }
            }

            // 最後まで書き込めなかった場合はファイル削除
            if (!OperationSuccess)
            {
                // The delete is not guarded on writeStream, because by this point the destination
                // stream is known to have been created.
                try
                {
                    File.Delete(dest);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "Copy_Retry", "出力ファイルの削除に失敗", e);
                }
            }
            else
            {
                // Once the end of the file has been reached, the result is set to SUCCESS without
                // rechecking that dest exists, replacing whatever retcode held.
                retcode = ResultCode.SUCCESS;
            }

            // コピー先書込
            FileOperationUtilities.DeviceFlush(Path2.GetDrivePath(dest));

            // As in Copy, the destination drive is flushed before returning, whether the loop
            // finished, was cancelled or failed.
            return retcode;
        }

        /// <summary>
        /// 進捗管理付きファイルDownload(DeviceVPN非アクセス可能)
        /// 外部フォルダにスポットでアクセスするときに使用してください。
        /// </summary>
        /// <param name="dest">コピー先</param>
        /// <param name="source">コピー元</param>
        /// <param name="callback">コールバック</param>
        /// <returns>処理結果</returns>
        internal static ResultCode Download_DeviceVPN(String dest, String source, ClientFileAccesserWrapper.PROGRESSNOTIFYFUNC callback)
        {
            // Mirrors Copy_DeviceVPN but uses ClientDeviceFile.Download for the transfer. The same
            // checks run first, the source's existence is asked of ClientDeviceFile, and MAX_PATH
            // is applied to dest.
            if (dest == null || source == null)
            {
                Logging.Error(className, "Download_DeviceVPN", ((ResultCode)ResultCode.ARGUMENT_ERROR).ToString());
                return ResultCode.ARGUMENT_ERROR;
            }

            // ファイル存在チェック
            if (!ClientDeviceFile.Exists(source))
            {
                Logging.Error(className, "Download_DeviceVPN", ((ResultCode)ResultCode.FILE_NOT_FOUND).ToString());
                return ResultCode.FILE_NOT_FOUND;
            }

            // 同じパス指定チェック
            // 半角全角はとりあえず無視し、大文字小文字のみ共通化して比較する。
            if (string.Compare(source, dest, true) == 0)
            {
                return ResultCode.SUCCESS;
            }

            // 文字数チェック
            // 大文字小文字で同じファイルは全て上書きとする。重複チェック等しない。
            if (dest.Length > MAX_PATH)
            {
                return ResultCode.FILE_PATH_TOO_LONG;
            }

            // 戻り値を保存する変数。エラーにならなければ成功。
            ResultCode retcode = ResultCode.STREAM_ERROR;

            try
            {
                // Uses the same mapping as Copy_DeviceVPN: true is SUCCESS, false is
                // USER_CANCELED, and an exception is logged and becomes UNKNOWN_ERROR. This method
                // neither deletes partial output nor flushes the drive.
                var ret = ClientDeviceFile.Download(source, dest, true, callback, 0);
                if (ret == true)
                {
                    retcode = ResultCode.SUCCESS;
                }
                else
                {
                    retcode = ResultCode.USER_CANCELED;
                }
            }
            catch (Exception e)
            {
                Logging.Error(className, "Download_DeviceVPN", string.Empty, e);
                retcode = ResultCode.UNKNOWN_ERROR;
            }

            return retcode;
        }

        /// <summary>
        /// 進捗管理付きファイル移動
        /// </summary>
        /// <param name="dest">コピー先</param>
        /// <param name="source">コピー元</param>
        /// <param name="callback">コールバック</param>
        /// <returns>処理結果</returns>
        internal static ResultCode Move(String dest, String source, CopyCallback callback)
        {
            // Runs the same checks as Copy; a case-insensitive match between source and dest
            // returns SUCCESS and leaves the file where it is.
            if (dest == null || source == null)
            {
                Logging.Error(className, "Move", ((ResultCode)ResultCode.ARGUMENT_ERROR).ToString());
                return ResultCode.ARGUMENT_ERROR;
            }

            // ファイル存在チェック
            if (!File.Exists(source))
            {
                Logging.Error(className, "Move", ((ResultCode)ResultCode.FILE_NOT_FOUND).ToString());
                return ResultCode.FILE_NOT_FOUND;
            }

            // 同じパス指定チェック
            // 半角全角はとりあえず無視し、大文字小文字のみ共通化して比較する。
            if (source.ToUpper().Equals(dest.ToUpper()))
            {
                return ResultCode.SUCCESS;
            }

            // 文字数チェック
            // 大文字小文字で同じファイルは全て上書きとする。重複チェック等しない。
            if (dest.Length > MAX_PATH)
            {
                return ResultCode.FILE_PATH_TOO_LONG;
            }

            // 戻り値を保存する変数。エラーにならなければ成功。
            ResultCode retcode = ResultCode.STREAM_ERROR;

            // 異なるドライブの可能性を排除する
            if (dest.Substring(0, 1).ToUpper().Equals(source.Substring(0, 1).ToUpper()))
            {
                // 同じドライブなので、超高速で移動
                try
                {
                    // The drive test compares only the first character of each path, ignoring
                    // case. For example, "C:\a.txt" and "c:\b\a.txt" take File.Move, while
                    // "C:\a.txt" and "D:\a.txt" take the copy-and-delete branch; two paths that
                    // both begin with a backslash also count as the same drive.
                    File.Move(source, dest);

                    if (callback != null)
                    {
                        var fi = new FileInfo(dest);
                        // File.Move gives no intermediate progress, so the callback is called once
                        // with the moved file's length as both values. Its return value is ignored
                        // because the move has already happened.
                        callback.Invoke(fi.Length, fi.Length);
                    }

                    retcode = ResultCode.SUCCESS;
                }
                catch (Exception e)
                {
                    // A failed File.Move, including one thrown because a file already exists at
                    // dest, is only logged. retcode stays STREAM_ERROR, and there is no fallback
                    // to copying.
                    Logging.Error(className, "Copy", string.Empty, e);
                }
            }
            else
            {
                // Across drives, Copy does the transfer with the same callback. The source is
                // deleted only when Copy returns SUCCESS, so a cancelled or failed copy leaves the
                // source in place.
                retcode = Copy(dest, source, callback);
                if (retcode == ResultCode.SUCCESS)
                {
                    // Whatever code DeleteFile returns becomes the result of the whole move.
                    retcode = FileOperationUtilities.DeleteFile(new FileInfo(source));
                }
            }

            // コピー先書込
            FileOperationUtilities.DeviceFlush(Path2.GetDrivePath(dest));

            // The destination drive is flushed on both branches, including after a failed
            // File.Move.
            return retcode;
        }

        /// <summary>
        /// 進捗管理付きファイル移動(DeviceVPN非対応)
        /// 外部フォルダにスポットでアクセスするときに使用してください。
        /// </summary>
        /// <param name="dest">コピー先</param>
        /// <param name="source">コピー元</param>
        /// <param name="callback">コールバック</param>
        /// <returns>処理結果</returns>
        internal static ResultCode Move_DeviceVPN(String dest, String source, ClientFileAccesserWrapper.PROGRESSNOTIFYFUNC callback)
        {
            // Runs the same checks as the other _DeviceVPN methods; when source and dest match
            // ignoring case, SUCCESS is returned and nothing is moved.
            if (dest == null || source == null)
            {
                Logging.Error(className, "Move_DeviceVPN", ((ResultCode)ResultCode.ARGUMENT_ERROR).ToString());
                return ResultCode.ARGUMENT_ERROR;
            }

            // ファイル存在チェック
            if (!ClientDeviceFile.Exists(source))
            {
                Logging.Error(className, "Move_DeviceVPN", ((ResultCode)ResultCode.FILE_NOT_FOUND).ToString());
                return ResultCode.FILE_NOT_FOUND;
            }

            // 同じパス指定チェック
            // 半角全角はとりあえず無視し、大文字小文字のみ共通化して比較する。
            if (string.Compare(source, dest, true) == 0)
            {
                return ResultCode.SUCCESS;
            }

            // 文字数チェック
            // 大文字小文字で同じファイルは全て上書きとする。重複チェック等しない。
            if (dest.Length > MAX_PATH)
            {
                return ResultCode.FILE_PATH_TOO_LONG;
            }

            // 戻り値を保存する変数。エラーにならなければ成功。
            ResultCode retcode = ResultCode.STREAM_ERROR;

            try
            {
                // ClientDeviceFile.Move performs the whole move with the given callback. As with
                // Copy_DeviceVPN, false becomes USER_CANCELED, an exception becomes UNKNOWN_ERROR,
                // and no drive flush follows.
                var ret = ClientDeviceFile.Move(source, dest, true, callback, 0);
                if (ret == true)
                {
                    retcode = ResultCode.SUCCESS;
                }
                else
                {
                    retcode = ResultCode.USER_CANCELED;
                }
            }
            catch (Exception e)
            {
                Logging.Error(className, "Move_DeviceVPN", string.Empty, e);
                retcode = ResultCode.UNKNOWN_ERROR;
            }

            return retcode;
        }
    }
}
