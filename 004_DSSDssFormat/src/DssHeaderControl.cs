/*
 * Reads and writes the header fields of DSS/DSSpro dictation files through the DssFormatWrapper
 * entry points, one disposable instance per opened file. The static initialize and finalize calls,
 * each in a plain and a _VPN form, bracket all use of the wrapper, and GetHeaderControl is the
 * only way to build an instance: it fixes the mode, opens the file and returns null when opening
 * fails. Every header member follows the same path: check that the handle is nonzero, call the
 * plain or _VPN wrapper function chosen by the mode, convert the raw uint or struct into managed
 * types, store the result in lastErrorResult, and, for most members, pass it to
 * ThrowExceptionForHeaderResult. Whether that throws depends on the static EnableThrowException
 * flag, which all instances share. Dispose and the finalizer close the handle and clear the
 * per-file state, after which every member reports ErrorFail.
 */
using System;
using System.Text;

namespace DSS.DssFormat
{
    /// <summary>
    /// DSS/DSSproヘッダ操作クラス
    /// </summary>
    public sealed class DssHeaderControl : IDisposable
    {
        #region const

        /// <summary>作業者ID文字列の最大長</summary>
        public const int DssLengthAuthorID = 16;
        /// <summary>タイピスト文字列の最大長</summary>
        public const int DssLengthTypistID = 16;
        /// <summary>文書タイプ文字列の最大長</summary>
        public const int DssLengthWorktypeID = 16;
        /// <summary>オプションアイテム名文字列の最大長(DSS)</summary>
        public const int DssLengthOptionItemName = 8;
        /// <summary>オプションアイテム名文字列の最大長(DSSpro)</summary>
        public const int DssLengthOptionItemNamePro = 16;
        /// <summary>オプションアイテムID文字列の最大長</summary>
        public const int DssLengthOptionItemID = 20;
        /// <summary>備考文字列の最大長</summary>
        public const int DssLengthNotes = 100;

        /// <summary>インデックスマークの配列サイズ</summary>
        public const int DssSizeIndexMark = 32;
        /// <summary>音声コメントの配列サイズ</summary>
        public const int DssSizeVerbalComment = 32;
        /// <summary>オプションアイテム名、ID配列の要素数(DSS,DSSproは10、それ以外は!0が有効)</summary>
        public const int DssSizeOptionItem = 10;

        /// <summary>優先度の最小値</summary>
        public const int DssMinPriorityLevel = 0x0000;
        /// <summary>優先度の最大値</summary>
        public const int DssMaxPriorityLevel = 0x000F;

        /// <summary>ジョブ番号の最小値</summary>
        public const int DssMinJobNumber = 0x00000001;
        /// <summary>ジョブ番号の最大値</summary>
        public const int DssMaxJobNumber = 0x05F5E0FF;

        /// <summary>リトライ時の待ち時間（ミリ秒）</summary>
        private const int HEADER_RETRY_WAIT_TIME = 100;
        /// <summary>リトライの最大回数</summary>
        private const int HEADER_RETRY_MAX_COUNT = 5;

        #endregion

        #region field

        /// <summary>ファイルハンドル</summary>
        private uint handle;
        /// <summary>ファイルパス</summary>
        private string filePath;
        /// <summary>オプションアイテムの容量</summary>
        private int optionItemCapacity;
        /// <summary>インデックスマーク</summary>
        private DssHeaderIndexMarks indexmarks;
        /// <summary>音声コメント</summary>
        private DssHeaderVerbalComments verbalComments;
        /// <summary>最後の処理結果</summary>
        internal DssHeaderResult lastErrorResult;
        /// <summary>VPN用かどうか</summary>
        private readonly bool isVpnMode;

        #endregion

        #region constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private DssHeaderControl(bool isVpn)
        {
            // The mode is readonly, so every wrapper call made through this instance, from open to
            // close, uses the same plain or _VPN family, and a handle is always closed by the
            // family that opened it.
            this.isVpnMode = isVpn;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~DssHeaderControl()
        {
            // Dispose goes through CloseFile, which only calls the wrapper while the handle is
            // nonzero. Dispose does not suppress finalization, so this runs even after an explicit
            // Dispose, but by then the handle is already zero and the wrapper is not called again.
            Dispose();
        }

        #endregion

        #region static

        /// <summary>例外をスローするかどうか</summary>
        private static bool enableThrowException = false;

        /// <summary>
        /// DSSヘッダコントロールを初期化します
        /// </summary>
        /// <returns>DssHeaderResult</returns>
        public static DssHeaderResult DssHeaderInitialize()
        {
            // ErrorFail is what the caller gets when the wrapper call throws. The exception is
            // swallowed here and ThrowExceptionForHeaderResult is not called, so this method
            // returns a result code and never throws, whatever EnableThrowException is set to.
            DssHeaderResult ret = DssHeaderResult.ErrorFail;
            try
            {
                ret = DssFormatWrapper.DssHeaderInitialize();
            }
            catch (Exception)
            {
                // dll read error
            }
            return ret;
        }

        /// <summary>
        /// DSSヘッダコントロールを初期化します
        /// </summary>
        /// <remarks>
        /// VPN用
        /// </remarks>
        /// <returns>DssHeaderResult</returns>
        public static DssHeaderResult DssHeaderInitialize_VPN()
        {
            // Same pattern as the plain initializer: an exception from the _VPN wrapper call
            // leaves ErrorFail as the result, and no DssHeaderException is raised.
            DssHeaderResult ret = DssHeaderResult.ErrorFail;
            try
            {
                ret = DssFormatWrapper.DssHeaderInitialize_VPN();
            }
            catch (Exception)
            {
                // dll read error
            }
            return ret;
        }
        
        /// <summary>
        /// DSSヘッダコントロールを終了します
        /// </summary>
        /// <remarks>
        /// DssHeaderInitialize()メソッドで初期化したリソースは、アプリケーションのメモリを解放する前か、パフォーマンスの問題でコードから直接コントロールをfinalizeするタイミングで呼び出してください
        /// nullを入れるなどfinalizeの時点でメモリ解放していた場合はアクセスエラーになります
        /// </remarks>
        /// <returns>DssHeaderResult</returns>
        public static DssHeaderResult DssHeaderFinalize()
        {
            // A wrapper exception is swallowed and reported as ErrorFail. As with initialization,
            // this static call never goes through ThrowExceptionForHeaderResult.
            DssHeaderResult ret = DssHeaderResult.ErrorFail;
            try
            {
                ret = DssFormatWrapper.DssHeaderFinalize();
            }
            catch (Exception)
            {
                // dll read error
            }
            return ret;
        }

        /// <summary>
        /// DSSヘッダコントロールを終了します
        /// </summary>
        /// <remarks>
        /// VPN用
        /// </remarks>
        /// <returns>DssHeaderResult</returns>
        public static DssHeaderResult DssHeaderFinalize_VPN()
        {
            // _VPN counterpart of DssHeaderFinalize: any exception becomes ErrorFail, and nothing
            // is thrown to the caller.
            DssHeaderResult ret = DssHeaderResult.ErrorFail;
            try
            {
                ret = DssFormatWrapper.DssHeaderFinalize_VPN();
            }
            catch (Exception)
            {
                // dll read error
            }
            return ret;
        }

        /// <summary>
        /// 例外をDssHeaderExceptionとしてスローするかどうか
        /// </summary>
        public static bool EnableThrowException
        {
            // The flag is static, so one setting applies to every instance at once. It only takes
            // effect in members that call ThrowExceptionForHeaderResult; the Get/Set*Info methods,
            // HasHeader and the static initialize and finalize calls never throw through it.
            get { return DssHeaderControl.enableThrowException; }
            // Changing the flag also changes the behavior of instances that are already open, from
            // their next property access on.
            set { DssHeaderControl.enableThrowException = value; }
        }

        #endregion

        #region public

        /// <summary>
        /// The constructor is private, so this factory is the only way to get an instance. It
        /// returns an open control on success. On failure it returns null, or it throws
        /// DssHeaderException when EnableThrowException is on. For example, a path that the wrapper
        /// cannot open makes OpenFile return a non-Success code, the control is disposed, and the
        /// caller gets null or the exception.
        /// </summary>
        public static DssHeaderControl GetHeaderControl(string path, bool isVPN)
        {
            DssHeaderResult headerResult = DssHeaderResult.ErrorFail;

            // The mode chosen here is fixed for the life of the instance and decides which wrapper
            // family OpenFile and every later member use.
            DssHeaderControl control = new DssHeaderControl(isVPN);
            // OpenFile stores the handle only on Success, so a failed open leaves the handle at
            // zero.
            headerResult = control.OpenFile(path);
            if (headerResult != DssHeaderResult.Success)
            {
                // With the handle still zero, Dispose only resets fields and makes no wrapper
                // call. Clearing the reference ensures the caller never gets a half-opened object.
                control.Dispose();
                control = null;
            }

            // The call comes after disposal, so when it throws no open handle is left behind. With
            // exceptions off, or on success, it does nothing.
            ThrowExceptionForHeaderResult(headerResult);

            return control;
        }

        /// <summary>
        /// DSS/DSSproファイルのヘッダ情報を取得します
        /// </summary>
        /// <param name="info">[out]available if returns Success</param>
        /// <returns></returns>
        /// <remarks>settable only immediately after open file</remarks>
        public DssHeaderResult GetHeaderInfo(out DssHeaderInfo info)
        {
            // Starts as ErrorFail so a closed instance returns a failure without ever calling the
            // wrapper.
            DssHeaderResult ret = DssHeaderResult.ErrorFail;
            // The out parameter is assigned before any early exit. On failure every field holds
            // its default and IndexMarks is null.
            info=default(DssHeaderInfo);

            // A zero handle means the file was never opened or has been closed. The method skips
            // the wrapper but still records ErrorFail below.
            if (handle != 0)
            {
                try
                {
                    DssFormatWrapper.DSSHEADERINFO rawInfo;
                    // The instance mode selects the plain or _VPN wrapper call for the same raw
                    // struct.
                    if (this.isVpnMode == false)
                    {
                        ret = DssFormatWrapper.DssGetHeaderInfo(this.handle, out rawInfo);
                    }
                    else
                    {
                        ret = DssFormatWrapper.DssGetHeaderInfo_VPN(this.handle, out rawInfo);
                    }
                    // Fields are copied only after a Success. Any other code leaves info at its
                    // defaults.
                    if (ret == DssHeaderResult.Success)
                    {
                        info.LicenseID             = (DssLicenseID)rawInfo.LicenseID;
                        info.AuthorID              = rawInfo.AuthorID;
                        info.JobNumber             = (int)rawInfo.JobNumber;
                        info.ObjectWord            = (DssObjectWord)rawInfo.ObjectWord;
                        info.ProcessWord           = (DssProcessWord)rawInfo.ProcessWord;
                        info.StatusWord            = (DssStatusWord)rawInfo.StatusWord;
                        // The DateTime constructor throws when the raw year, month, day or time
                        // fields do not form a valid date. That exception is absorbed by the catch
                        // below, and the fields after this point are then not copied.
                        info.RecStartDateTime      = new DateTime(rawInfo.RecStartDateTime.Year,
                                                                                       rawInfo.RecStartDateTime.Month,
                                                                                       rawInfo.RecStartDateTime.Day,
                                                                                       rawInfo.RecStartDateTime.Hour,
                                                                                       rawInfo.RecStartDateTime.Minute,
                                                                                       rawInfo.RecStartDateTime.Second);
                        info.RecEndDateTime        = new DateTime(rawInfo.RecEndDateTime.Year,
                                                                                       rawInfo.RecEndDateTime.Month,
                                                                                       rawInfo.RecEndDateTime.Day,
                                                                                       rawInfo.RecEndDateTime.Hour,
                                                                                       rawInfo.RecEndDateTime.Minute,
                                                                                       rawInfo.RecEndDateTime.Second);
                        // This cast and the other uint-to-int casts here follow the project's
                        // checked or unchecked setting. A checked overflow lands in the same
                        // catch.
                        info.RecTimeLength         = (int)rawInfo.RecTimeLength;
                        info.AttributeFlag         = (DssAttributeFlag)rawInfo.AttributeFlag;
                        info.PriorityLevel         = (int)rawInfo.PriorityLevel;
                        info.TypistID              = rawInfo.TypistID;
                        // The capacity is copied as the wrapper reports it, even though the mark
                        // list below may be shorter.
                        info.IndexMarkCapacity        = (int)rawInfo.IndexMarkCapacity;
                        int i;
                        // arraySize counts the leading used slots. Example: with capacity 32 and
                        // raw marks {1000, 5000, uint.MaxValue, ...}, the loop stops at index 2,
                        // so arraySize is 2.
                        int arraySize=0;
                        for (i = 0; i < rawInfo.IndexMarkCapacity; i++)
                        {
                            // uint.MaxValue marks the end of the used slots. SetHeaderInfo fills
                            // unused slots with the same value, so the two methods round-trip.
                            if (rawInfo.IndexMarks[i] == uint.MaxValue) break;
                            arraySize++;
                        }
                        // The array is sized to the used count. It is empty, not null, when the
                        // first slot already holds the sentinel.
                        info.IndexMarks        = new int[arraySize];
                        for (i = 0; i < arraySize; i++)
                        {
                            // In the example above this yields {1000, 5000}. Values above
                            // int.MaxValue become negative under an unchecked cast.
                            info.IndexMarks[i] = (int)rawInfo.IndexMarks[i];
                        }
                    }
                }
                catch (Exception)
                {
                    // cast error
                }
            }

            // The result is recorded on every path, including the no-handle case and an exception
            // caught after the wrapper returned.
            this.lastErrorResult = ret;

            return ret;
        }

        /// <summary>
        /// 内部共有用にポジションするプロパティ
        /// </summary>
        internal bool IsVpnMode
        {
            // Internal accessors for the mode and handle. The helper objects built in OpenFile
            // receive this instance.
            get { return isVpnMode; }
        }
        /// <summary>
        /// Handle reads as zero before a successful open and after CloseFile.
        /// </summary>
        internal uint Handle
        {
            get { return this.handle; }
        }

        /// <summary>
        /// This holds only the outcome of the most recent member call on this instance. Every
        /// getter, setter and Get/Set*Info call overwrites it, with no locking between threads.
        /// </summary>
        public DssHeaderResult LastError
        {
           get { return this.lastErrorResult; }
        }

        /// <summary>
        /// DSS/DSSproファイルのヘッダ情報を書き込みます
        /// </summary>
        /// <remarks>settable only immediately after open file</remarks>
        public DssHeaderResult SetHeaderInfo(DssHeaderInfo info)
        {
            // Stays ErrorFail when the handle is zero or when an exception is caught before the
            // wrapper call returns.
            DssHeaderResult ret = DssHeaderResult.ErrorFail;

            if (handle != 0)
            {
                try
                {
                    // The struct starts from its defaults. Of the two recording times only the end
                    // date and time are filled in below, so the raw start time keeps its default
                    // value.
                    DssFormatWrapper.DSSHEADERINFO rawInfo=new DssFormatWrapper.DSSHEADERINFO();
                    rawInfo.LicenseID             = (uint)info.LicenseID;
                    // LeftString cuts the ID to 16 characters and turns null into an empty string.
                    // Example: a 20-character author ID is sent as its first 16 characters.
                    rawInfo.AuthorID              = LeftString(info.AuthorID, DssLengthAuthorID);
                    // No range check against DssMinJobNumber or DssMaxJobNumber is made here; the
                    // value is passed on as cast to uint.
                    rawInfo.JobNumber             = (uint)info.JobNumber;
                    rawInfo.ObjectWord            = (uint)info.ObjectWord;
                    rawInfo.ProcessWord           = (uint)info.ProcessWord;
                    rawInfo.StatusWord            = (uint)info.StatusWord;
                    // DateTime components always fit in ushort (the year is at most 9999).
                    // Milliseconds are dropped because the raw time has no field for them.
                    rawInfo.RecEndDateTime.Year   = (ushort)info.RecEndDateTime.Year;
                    rawInfo.RecEndDateTime.Month  = (ushort)info.RecEndDateTime.Month;
                    rawInfo.RecEndDateTime.Day    = (ushort)info.RecEndDateTime.Day;
                    rawInfo.RecEndDateTime.Hour   = (ushort)info.RecEndDateTime.Hour;
                    rawInfo.RecEndDateTime.Minute = (ushort)info.RecEndDateTime.Minute;
                    rawInfo.RecEndDateTime.Second = (ushort)info.RecEndDateTime.Second;
                    rawInfo.RecTimeLength         = (uint)info.RecTimeLength;
                    rawInfo.AttributeFlag         = (uint)info.AttributeFlag;
                    // Like JobNumber, the priority is cast without being checked against the 0 to
                    // 15 constants.
                    rawInfo.PriorityLevel         = (uint)info.PriorityLevel;
                    rawInfo.TypistID              = LeftString(info.TypistID, DssLengthTypistID);
                    // The mark array always has exactly DssSizeIndexMark slots, whatever length
                    // the caller supplied.
                    rawInfo.IndexMarks            = new uint[DssSizeIndexMark];
                    for (int i = 0; i < DssSizeIndexMark; i++)
                    {
                        // Every slot starts as the uint.MaxValue end marker, so slots the caller
                        // does not fill read back as the end of the list in GetHeaderInfo.
                        rawInfo.IndexMarks[i]      = uint.MaxValue;
                    }
                    if (info.IndexMarks != null)
                    {
                        // Copies at most 32 marks. Example: 3 marks fill slots 0 to 2 and leave 29
                        // sentinels; 40 marks keep only the first 32.
                        for (int i = 0; i < DssSizeIndexMark && i < info.IndexMarks.GetLength(0); i++)
                        {
                            // A negative int becomes a large uint under an unchecked cast. A value
                            // of -1 becomes uint.MaxValue and so reads back as the end marker.
                            rawInfo.IndexMarks[i] = (uint)info.IndexMarks[i];
                        }
                    }

                    // Mode dispatch. The struct is passed by ref to whichever wrapper function
                    // matches the handle.
                    if (this.isVpnMode == false)
                    {
                        ret = DssFormatWrapper.DssSetHeaderInfo(this.handle, ref rawInfo);
                    }
                    else
                    {
                        ret = DssFormatWrapper.DssSetHeaderInfo_VPN(this.handle, ref rawInfo);
                    }
                }
                catch (Exception)
                {
                    // cast error
                }
            }

            // A caught conversion exception leaves ret at ErrorFail, and that is what gets
            // recorded here.
            this.lastErrorResult = ret;

            return ret;
        }

        /// <summary>
        /// DSS/DSSproファイルの拡張ヘッダ情報を取得します
        /// </summary>
        /// <param name="optional">[out]available if returns Success</param>
        /// <returns></returns>
        /// <remarks>settable only immediately after open file</remarks>
        public DssHeaderResult GetOptionalHeaderInfo(out DssOptionalInfo optional)
        {
            // ErrorFail is the answer for a closed instance or a caught exception.
            DssHeaderResult ret = DssHeaderResult.ErrorFail;
            // Defaults are assigned first, so on failure OptionItems, VerbalComments, WorkTypeID
            // and Notes are null.
            optional=default(DssOptionalInfo);

            if (handle != 0)
            {
                try
                {

                    DssFormatWrapper.DSSOPTIONALINFO rawOptional;
                    if (this.isVpnMode == false)
                    {
                        // The plain and _VPN calls fill the same raw optional-header struct.
                        ret = DssFormatWrapper.DssGetOptionalHeaderInfo(this.handle, out rawOptional);
                    }
                    else
                    {
                        ret = DssFormatWrapper.DssGetOptionalHeaderInfo_VPN(this.handle, out rawOptional);
                    }
                    if (ret == DssHeaderResult.Success)
                    {
                        optional.PlaybackPosition = (int)rawOptional.PlaybackPosition;
                        optional.Quality = (DssQuality)rawOptional.Quality;
                        optional.DssStatus = (DssStatus)rawOptional.DssStatus;
                        optional.PriorityStatus = (DssPriorityStatus)rawOptional.PriorityStatus;
                        optional.WorkTypeID = rawOptional.WorkTypeID;
                        // The reported capacity sets the size of the managed option-item array.
                        optional.OptionItemCapacitiy = (int)rawOptional.OptionItemCapacitiy;
                        // Unlike verbal comments, option items are not trimmed at a sentinel:
                        // every slot up to the capacity is copied, empty ones included.
                        optional.OptionItems = new DssOptionItem[optional.OptionItemCapacitiy];
                        int i;
                        for (i = 0; i < optional.OptionItemCapacitiy; i++)
                        {
                            // Name and Id are copied as given, without trimming to
                            // DssLengthOptionItemName or DssLengthOptionItemNamePro.
                            optional.OptionItems[i].Name = rawOptional.OptionItems[i].Name;
                            optional.OptionItems[i].Id = rawOptional.OptionItems[i].Id;
                        }
                        optional.VerbalCommentCapacitiy = (int)rawOptional.VerbalCommentCapacitiy;
                        // arraySize counts verbal comments up to the first slot whose StartTime is
                        // uint.MaxValue, bounded by the reported capacity.
                        int arraySize = 0;
                        for (i = 0; i < rawOptional.VerbalCommentCapacitiy; i++)
                        {
                            // Only StartTime is tested for the end marker. Example: raw start
                            // times {0, 8000, uint.MaxValue} give two comments.
                            if (rawOptional.VerbalComments[i].StartTime == uint.MaxValue) break;
                            arraySize++;
                        }
                        // The array is empty, not null, when the first comment slot already holds
                        // the sentinel.
                        optional.VerbalComments = new DssVerbalComment[arraySize];
                        for (i = 0; i < arraySize; i++)
                        {
                            // Both times go through the same uint-to-int cast as the other fields.
                            optional.VerbalComments[i].StartTime = (int)rawOptional.VerbalComments[i].StartTime;
                            optional.VerbalComments[i].EndTime = (int)rawOptional.VerbalComments[i].EndTime;
                        }
                        // Notes is copied without the 100-character cut that SetOptionalHeaderInfo
                        // applies when writing.
                        optional.Notes = rawOptional.Notes;
                    }
                }
                catch (Exception)
                {
                    // cast error
                }
            }

            this.lastErrorResult = ret;

            return ret;
        }

        /// <summary>
        /// DSS/DSSproファイルの拡張ヘッダ情報を書き込みます
        /// </summary>
        /// <remarks>settable only immediately after open file</remarks>
        public DssHeaderResult SetOptionalHeaderInfo(DssOptionalInfo optional)
        {
            // Stays ErrorFail for a closed instance or an exception before the wrapper returns.
            DssHeaderResult ret = DssHeaderResult.ErrorFail;

            if (handle != 0)
            {
                try
                {
                    // Quality is not assigned below, so the raw struct carries its default for
                    // that field.
                    DssFormatWrapper.DSSOPTIONALINFO rawOptional=new DssFormatWrapper.DSSOPTIONALINFO();
                    // A negative position becomes a large uint under an unchecked cast.
                    rawOptional.PlaybackPosition = (uint)optional.PlaybackPosition;
                    rawOptional.DssStatus = (uint)optional.DssStatus;
                    rawOptional.PriorityStatus = (uint)optional.PriorityStatus;
                    // WorkTypeID is cut to 16 characters. A null value is sent as an empty string.
                    rawOptional.WorkTypeID = LeftString(optional.WorkTypeID,DssLengthWorktypeID);
                    // The option-item array always has DssSizeOptionItem (10) slots.
                    rawOptional.OptionItems = new DssFormatWrapper.DSSOPTIONITEM[DssSizeOptionItem];
                    for (int i = 0; i < DssSizeOptionItem; i++)
                    {
                        // Unused slots hold empty strings rather than null, so every slot the
                        // wrapper reads has a string.
                        rawOptional.OptionItems[i].Name = "";
                        rawOptional.OptionItems[i].Id = "";
                    }
                    if (optional.OptionItems != null)
                    {
                        // Copies at most 10 items. Names are cut to the 16-character DSSpro
                        // length, not the 8-character DSS length, whatever the file format.
                        for (int i = 0; i < DssSizeOptionItem && i < optional.OptionItems.GetLength(0); i++)
                        {
                            rawOptional.OptionItems[i].Name = LeftString(optional.OptionItems[i].Name, DssLengthOptionItemNamePro);
                            // IDs are cut to 20 characters. Example: a 25-character ID keeps its
                            // first 20.
                            rawOptional.OptionItems[i].Id = LeftString(optional.OptionItems[i].Id, DssLengthOptionItemID);
                        }
                    }
                    // The verbal-comment array always has DssSizeVerbalComment (32) slots.
                    rawOptional.VerbalComments = new DssFormatWrapper.DSSVERBALCOMMENT[DssSizeVerbalComment];
                    for (int i = 0; i < DssSizeVerbalComment; i++)
                    {
                        // Both times of an unused slot are set to uint.MaxValue.
                        // GetOptionalHeaderInfo stops at the first StartTime with that value.
                        rawOptional.VerbalComments[i].StartTime = uint.MaxValue;
                        rawOptional.VerbalComments[i].EndTime = uint.MaxValue;
                    }
                    if (optional.VerbalComments != null)
                    {
                        // Copies at most 32 comments. Example: 5 comments fill slots 0 to 4 and
                        // leave 27 sentinel slots.
                        for (int i = 0; i < DssSizeVerbalComment && i < optional.VerbalComments.GetLength(0); i++)
                        {
                            rawOptional.VerbalComments[i].StartTime = (uint)optional.VerbalComments[i].StartTime;
                            rawOptional.VerbalComments[i].EndTime = (uint)optional.VerbalComments[i].EndTime;
                        }
                    }
                    // Notes are cut to DssLengthNotes (100) characters. Null becomes an empty
                    // string.
                    rawOptional.Notes = LeftString(optional.Notes, DssLengthNotes);

                    // Mode dispatch for the write. The struct goes by ref.
                    if (this.isVpnMode == false)
                    {
                        ret = DssFormatWrapper.DssSetOptionalHeaderInfo(this.handle, ref rawOptional);
                    }
                    else
                    {
                        ret = DssFormatWrapper.DssSetOptionalHeaderInfo_VPN(this.handle, ref rawOptional);
                    }

                }
                catch (Exception)
                {
                    // cast error
                }
            }

            // Recorded on all paths. This method does not call ThrowExceptionForHeaderResult.
            this.lastErrorResult = ret;

            return ret;
        }

        /// <summary>ファイルパス</summary>
        /// <remarks>settable only immediately after open file</remarks>
        public string FilePath
        {
            // Set only by a successful OpenFile. CloseFile does not clear it, so after Dispose it
            // still returns the last opened path.
            get { return this.filePath; }
        }

        /// <summary>ファイルフォーマット</summary>
        /// <remarks>settable only immediately after open file</remarks>
        public DssFileFormat FileFormat
        {
            get
            {
                // result stays ErrorFail for a closed instance, so the throw check below fires
                // when exceptions are enabled.
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // Unknown is returned on any failure, so callers must check LastError to tell a
                // failure from a genuinely unknown format.
                DssFileFormat format = DssFileFormat.Unknown;

                if (this.handle != 0)
                {

                    uint       tmp = 0;
                    if (this.isVpnMode == false)
                    {
                        // This getter has no try/catch, so an exception from the wrapper reaches
                        // the caller directly.
                        result = DssFormatWrapper.DssGetFileFormat(this.handle, out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetFileFormat_VPN(this.handle, out tmp);
                    }
                    if (result == DssHeaderResult.Success)
                    {
                        format = (DssFileFormat)tmp;
                    }
                }

                this.lastErrorResult = result;

                // Called after LastError has been updated, so the recorded code matches the thrown
                // one.
                ThrowExceptionForHeaderResult(result);

                return format;
            }
        }

        /// <summary>
        /// 暗号化の状態
        /// </summary>
        /// <remarks>settable only immediately after open file</remarks>
        public DssEncryptStatus EncryptionStatus
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // NotEncrypted is also the failure default. A failed query cannot be told apart
                // from an unencrypted file without checking LastError.
                DssEncryptStatus status = DssEncryptStatus.NotEncrypted;

                if (this.handle != 0)
                {
                    uint tmp = 0;

                    if (this.isVpnMode == false)
                    {
                        // As in FileFormat, wrapper exceptions are not caught here.
                        result = DssFormatWrapper.DssGetEncryptStatus(this.handle, out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetEncryptStatus_VPN(this.handle, out tmp);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        status = (DssEncryptStatus)tmp;
                    }
                }

                this.lastErrorResult = result;

                // When exceptions are enabled, a failed query throws instead of returning
                // NotEncrypted.
                ThrowExceptionForHeaderResult(result);

                return status;
            }
        }
        
        /// <summary>
        /// 指定したフィアルはDSS/DSSproのヘッダ情報を持っているかどう確認
        /// </summary>
        /// <remarks>settable only immediately after open file</remarks>
        public bool HasHeader
        {
            get
            {
                // This property never calls ThrowExceptionForHeaderResult. Failures, a closed
                // handle and caught exceptions all give false, with the code left in LastError.
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                bool flag = false;

                // Unlike FileFormat, the same wrapper call is wrapped in a try block here.
                try
                {
                    if (this.handle != 0)
                    {
                        uint tmp = 0;
                        if (this.isVpnMode == false)
                        {
                            result = DssFormatWrapper.DssGetFileFormat(this.handle, out tmp);
                        }
                        else
                        {
                            result = DssFormatWrapper.DssGetFileFormat_VPN(this.handle, out tmp);
                        }
                        if (result == DssHeaderResult.Success)
                        {
                            // Only Dss, DssPro, WmaDss and Wav count as having a header. Any other
                            // value, Unknown included, leaves flag false.
                            switch ((DssFileFormat)tmp)
                            {
                                case DssFileFormat.Dss:
                                case DssFileFormat.DssPro:
                                case DssFileFormat.WmaDss:
                                case DssFileFormat.Wav:
                                    flag = true;
                                    break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // cast error
                }

                // Recorded even when an exception was caught, in which case result is whatever the
                // wrapper last returned or ErrorFail.
                this.lastErrorResult = result;

                return flag;
            }
        }
        
        /// <summary>作成者のライセンスID</summary>
        public DssLicenseID LicenseID
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // Unknown doubles as the failure value. LastError tells the two cases apart.
                DssLicenseID licenseID = DssLicenseID.Unknown;

                if (this.handle != 0)
                {
                    uint   tmp = 0;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetLicenseID(this.handle, out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetLicenseID_VPN(this.handle, out tmp);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        licenseID = (DssLicenseID)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return licenseID;
            }
        }

        /// <summary>作業者ID</summary>
        /// <remarks>最大16文字</remarks>
        public string AuthorID
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // The empty string is returned on failure or when the handle is zero.
                string          strAuthorID = "";

                if (this.handle != 0)
                {
                    // The 32-character buffer is twice DssLengthAuthorID.
                    StringBuilder sb = new StringBuilder(32);
                    // Setting Length to Capacity gives the builder 32 characters of content before
                    // it is handed to the wrapper to fill.
                    sb.Length = sb.Capacity;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetAuthorID(this.handle, sb);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetAuthorID_VPN(this.handle, sb);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        // The text is read from the builder only after a Success.
                        strAuthorID = sb.ToString();
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return strAuthorID;
            }
            set
            {
                DssHeaderResult result=DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.isVpnMode == false)
                    {
                        // The value is passed as given, null included, without the 16-character
                        // cut that SetHeaderInfo applies.
                        result = DssFormatWrapper.DssSetAuthorID(this.handle, value);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetAuthorID_VPN(this.handle, value);
                    }
                }

                this.lastErrorResult = result;

                // A setter that fails throws here when exceptions are enabled; otherwise the
                // failure is visible only through LastError.
                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>タイピストID</summary>
        /// <remarks>最大16文字</remarks>
        public string TypistID
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                string          strTypistID = "";

                if (this.handle != 0)
                {
                    // Same 32-character buffer setup as AuthorID.
                    StringBuilder sb = new StringBuilder(32);
                    sb.Length = sb.Capacity;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetTypistID(this.handle, sb);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetTypistID_VPN(this.handle, sb);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        strTypistID = sb.ToString();
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return strTypistID;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.isVpnMode == false)
                    {
                        // Up to HEADER_RETRY_MAX_COUNT (5) attempts in plain mode. Example:
                        // ErrorFileIO on every try gives 5 calls and 5 waits of 100 ms each, about
                        // 500 ms, ending with ErrorFileIO as the result.
                        for (int i = 0; i < HEADER_RETRY_MAX_COUNT; i++)
                        {
                            result = DssFormatWrapper.DssSetTypistID(this.handle, value);
                            // Success, and any code NeedRetry does not list, ends the loop at
                            // once. Success on the first call costs no wait.
                            if (!NeedRetry(result))
                            {
                                break;
                            }
                            // The wait also runs after the fifth failing attempt, before the loop
                            // ends.
                            System.Threading.Thread.Sleep(HEADER_RETRY_WAIT_TIME);
                        }
                    }
                    else
                    {
                        // The _VPN path makes a single attempt with no retry.
                        result = DssFormatWrapper.DssSetTypistID_VPN(this.handle, value);
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }
        
        /// <summary>ジョブ番号</summary>
        public int JobNumber
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // Zero is the failure value. It lies below DssMinJobNumber, so it does not collide
                // with a valid job number.
                int             jobNumber = 0;

                if (this.handle != 0)
                {
                    uint tmp = 0;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetJobNumber(this.handle,out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetJobNumber_VPN(this.handle, out tmp);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        jobNumber = (int)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return jobNumber;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.isVpnMode == false)
                    {
                        // No check against DssMinJobNumber or DssMaxJobNumber is made here. A
                        // negative int becomes a large uint under an unchecked cast.
                        result = DssFormatWrapper.DssSetJobNumber(this.handle,(uint)value);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetJobNumber_VPN(this.handle, (uint)value);

                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>オブジェクトワード</summary>
        public DssObjectWord ObjectWord
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // Unknown is the failure value, separate from any value the wrapper may return.
                DssObjectWord   objectWord = DssObjectWord.Unknown;

                if (this.handle != 0)
                {
                    uint tmp = 0;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetObjectWord(this.handle,out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetObjectWord_VPN(this.handle, out tmp);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        objectWord = (DssObjectWord)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return objectWord;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.isVpnMode == false)
                    {
                        // The enum is cast to its uint form with no retry, unlike ProcessWord and
                        // StatusWord.
                        result = DssFormatWrapper.DssSetObjectWord(this.handle, (uint)value);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetObjectWord_VPN(this.handle, (uint)value);
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>プロセスワード</summary>
        public DssProcessWord ProcessWord
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // None is the failure value, so LastError is needed to tell a failure from a
                // header with no process flags.
                DssProcessWord  processWord = DssProcessWord.None;

                if (this.handle != 0)
                {
                    uint tmp = 0;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetProcessWord(this.handle,out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetProcessWord_VPN(this.handle, out tmp);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        processWord = (DssProcessWord)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return processWord;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.isVpnMode == false)
                    {
                        // Same retry scheme as TypistID: up to 5 plain-mode attempts, 100 ms
                        // apart, only for the codes NeedRetry accepts.
                        for (int i = 0; i < HEADER_RETRY_MAX_COUNT; i++)
                        {
                            result = DssFormatWrapper.DssSetProcessWord(this.handle, (uint)value);
                            if (!NeedRetry(result))
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(HEADER_RETRY_WAIT_TIME);
                        }
                    }
                    else
                    {
                        // The _VPN write is attempted once.
                        result = DssFormatWrapper.DssSetProcessWord_VPN(this.handle, (uint)value);
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>ステータスワード</summary>
        public DssStatusWord StatusWord
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // None also serves as the failure value.
                DssStatusWord   statusWord = DssStatusWord.None;

                if (this.handle != 0)
                {
                    UInt32 tmp = 0;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetStatusWord(this.handle,out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetStatusWord_VPN(this.handle, out tmp);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        statusWord = (DssStatusWord)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return statusWord;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.isVpnMode == false)
                    {
                        // Plain-mode writes retry on the transient codes NeedRetry lists.
                        // Read-only, locked-file and disk-full errors stop at the first attempt.
                        for (int i = 0; i < HEADER_RETRY_MAX_COUNT; i++)
                        {
                            result = DssFormatWrapper.DssSetStatusWord(this.handle, (uint)value);
                            if (!NeedRetry(result))
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(HEADER_RETRY_WAIT_TIME);
                        }
                    }
                    else
                    {
                        // Single _VPN attempt, no retry.
                        result = DssFormatWrapper.DssSetStatusWord_VPN(this.handle, (uint)value);
                    }
                }
                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>優先度</summary>
        /// <remarks>0（低）～15（高）</remarks>
        public int PriorityLevel
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // Zero is a valid priority as well as the failure value, so LastError is the only
                // way to tell them apart.
                int             level = 0;

                if (this.handle != 0)
                {
                    UInt32 tmp = 0;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetPriorityLevel(this.handle,out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetPriorityLevel_VPN(this.handle, out tmp);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        level = (int)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return level;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.isVpnMode == false)
                    {
                        // The 0 to 15 range from DssMinPriorityLevel and DssMaxPriorityLevel is
                        // not enforced here.
                        result = DssFormatWrapper.DssSetPriorityLevel(this.handle, (uint)value);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetPriorityLevel_VPN(this.handle, (uint)value);
                    }
                }
                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>録音開始日時</summary>
        public DateTime RecStartDateTime
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // The failure value is the default DateTime, which equals DateTime.MinValue. This
                // property has a getter only.
                DateTime        startTime = new DateTime();

                if (this.handle != 0)
                {

                    DssFormatWrapper.DSSTIME tmp;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetRecStartDateTime(this.handle, out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetRecStartDateTime_VPN(this.handle, out tmp);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        // Invalid raw date fields make this constructor throw. There is no try
                        // block here, so the exception reaches the caller.
                        startTime = new DateTime(tmp.Year, tmp.Month, tmp.Day, tmp.Hour, tmp.Minute, tmp.Second);
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return startTime;
            }
        }

        /// <summary>録音終了日時</summary>
        public DateTime RecEndDateTime
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // Same failure default as RecStartDateTime.
                DateTime        endTime = new DateTime();

                if (this.handle != 0)
                {
                    DssFormatWrapper.DSSTIME tmp;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetRecEndDateTime(this.handle, out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetRecEndDateTime_VPN(this.handle, out tmp);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        // As in the start-time getter, an invalid raw date throws straight to the
                        // caller.
                        endTime = new DateTime(tmp.Year, tmp.Month, tmp.Day, tmp.Hour, tmp.Minute, tmp.Second);
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return endTime;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    // Every field of the struct local is assigned before it is passed by ref, as
                    // the compiler requires for an unassigned struct. Milliseconds are dropped.
                    DssFormatWrapper.DSSTIME time;
                    time.Year   = (ushort)value.Year;
                    time.Month  = (ushort)value.Month;
                    time.Day    = (ushort)value.Day;
                    time.Hour   = (ushort)value.Hour;
                    time.Minute = (ushort)value.Minute;
                    time.Second = (ushort)value.Second;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssSetRecEndDateTime(this.handle, ref time);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetRecEndDateTime_VPN(this.handle, ref time);
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>録音時間（秒）</summary>
        public int RecTimeLength
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // Zero is both a possible length and the failure value.
                int             len = 0;

                if (this.handle != 0)
                {
                    UInt32 tmp = 0;
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetRecTimeLength(this.handle,out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetRecTimeLength_VPN(this.handle, out tmp);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        len = (int)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return len;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.isVpnMode == false)
                    {
                        // A negative length becomes a large uint under an unchecked cast.
                        result = DssFormatWrapper.DssSetRecTimeLength(this.handle, (uint)value);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetRecTimeLength_VPN(this.handle, (uint)value);
                    }
                }
                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>インデックスマーク</summary>
        public DssHeaderIndexMarks IndexMarks
        {
            get
            {
                // Returns the helper built by OpenFile. It is null before a successful open and
                // after CloseFile.
                return this.indexmarks;
            }
        }

        /// <summary>属性フラグ</summary>
        public DssAttributeFlag AttributeFlag
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // WriteEnable is returned on failure, so a failed read looks like a writable file
                // unless LastError is checked.
                DssAttributeFlag attributeFlag = DssAttributeFlag.WriteEnable;

                if (this.handle != 0)
                {
                    uint tmp = 0;
                    if (this.IsVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetAttributeFlag(this.handle, out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetAttributeFlag_VPN(this.handle, out tmp);
                    }
                    if (result == DssHeaderResult.Success)
                    {
                        attributeFlag = (DssAttributeFlag)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return attributeFlag;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.IsVpnMode == false)
                    {
                        // Attribute writes retry like TypistID: at most 5 plain-mode attempts, 100
                        // ms apart.
                        for (int i = 0; i < HEADER_RETRY_MAX_COUNT; i++)
                        {
                            result = DssFormatWrapper.DssSetAttributeFlag(this.handle, (uint)value);
                            if (!NeedRetry(result))
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(HEADER_RETRY_WAIT_TIME);
                        }
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetAttributeFlag_VPN(this.handle, (uint)value);
                    }
                }
                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>文書タイプ</summary>
        /// <remarks>DSSproフォーマット専用、DSS/mp3フォーマットは0x00FF</remarks>
        public string WorkTypeID
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                string          worktypeID = "";

                if (this.handle != 0)
                {
                    // 32-character buffer, twice DssLengthWorktypeID, prepared the same way as
                    // AuthorID.
                    StringBuilder sb=new StringBuilder(32);
                    sb.Length = sb.Capacity;
                    if (this.IsVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetWorkTypeID(this.handle, sb);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetWorkTypeID_VPN(this.handle, sb);
                    }

                    if (result == DssHeaderResult.Success)
                    {
                        worktypeID = sb.ToString();
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return worktypeID;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.IsVpnMode == false)
                    {
                        // Sent as given, without the 16-character cut that SetOptionalHeaderInfo
                        // applies.
                        result = DssFormatWrapper.DssSetWorkTypeID(this.handle, value);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetWorkTypeID_VPN(this.handle, value);
                    }
                }
                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>録音品質</summary>
        /// <remarks>DSSproフォーマット専用、DSS/mp3フォーマットはUnknown</remarks>
        public DssQuality Quality
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // Unknown is the failure value. This property has a getter only.
                DssQuality      quality = DssQuality.Unknown;

                if (this.handle != 0)
                {
                    uint tmp = 0;
                    if (this.IsVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetQuality(this.handle, out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetQuality_VPN(this.handle, out tmp);
                    }
                    if (result == DssHeaderResult.Success)
                    {
                        quality = (DssQuality)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return quality;
            }
        }

        /// <summary>録音品質詳細</summary>
        /// <remarks>DSSproフォーマット専用、DSS/MP3フォーマットはQualityDetailInvalid</remarks>
        public DssQualityDetail QualityDetail
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                DssQualityDetail quality;
                // A default struct, so every field is zero or default when the read fails or the
                // handle is zero.
                quality=new DssQualityDetail();
                
                if (this.handle != 0)
                {
                    DssFormatWrapper.DSSQUALITYDETAIL tmp;
                    if (this.IsVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetQualityDetail(this.handle, out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetQualityDetail_VPN(this.handle, out tmp);
                    }
                    if (result == DssHeaderResult.Success)
                    {
                        // Channels and BitsPerSample are assigned directly, while sample and bit
                        // rates are cast from uint to int.
                        quality.Quality = (DssQuality)tmp.Quality;
                        quality.Channels = tmp.Channels;
                        quality.SamplesPerSec = (int)tmp.SamplesPerSec;
                        quality.BitsPerSample = tmp.BitsPerSample;
                        quality.BitsPerSec = (int)tmp.BitsPerSec;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return quality;
            }
        }

        /// <summary>DSS/DSSproファイルの状態の取得／設定</summary>
        /// <remarks>DSSproフォーマット専用、DSS/mp3フォーマットはNone</remarks>
        public DssStatus DssStatus
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // None is both the failure value and the documented value for DSS and MP3 files.
                DssStatus       status = DssStatus.None;

                if (this.handle != 0)
                {
                    uint tmp = 0;
                    if (this.IsVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetDssStatus(this.handle, out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetDssStatus_VPN(this.handle, out tmp);
                    }
                    if (result == DssHeaderResult.Success)
                    {
                        status = (DssStatus)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return status;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.IsVpnMode == false)
                    {
                        // One attempt, with no retry in either mode.
                        result = DssFormatWrapper.DssSetDssStatus(this.handle, (uint)value);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetDssStatus_VPN(this.handle, (uint)value);
                    }
                }
                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>優先度（キー）の取得／設定</summary>
        /// <remarks>DSSproフォーマット専用、DSS/MP3フォーマットはNone</remarks>
        public DssPriorityStatus PriorityStatus
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // Normal is returned on failure, which looks like an ordinary priority unless
                // LastError is checked.
                DssPriorityStatus priorityStatus = DssPriorityStatus.Normal;

                if (this.handle != 0)
                {
                    UInt32 tmp = 0;
                    if (this.IsVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetPriorityStatus(this.handle, out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetPriorityStatus_VPN(this.handle, out tmp);
                    }
                    if (result == DssHeaderResult.Success)
                    {
                        priorityStatus = (DssPriorityStatus)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return priorityStatus;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.IsVpnMode == false)
                    {
                        result = DssFormatWrapper.DssSetPriorityStatus(this.handle, (uint)value);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetPriorityStatus_VPN(this.handle, (uint)value);
                    }
                }
                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>DSSファイルのチェック位置（時刻）の取得／設定</summary>
        /// <remarks>DSSproフォーマット専用、チェック位置（時刻）（msec）,DSS/MP3フォーマットは0x00000000（未設定値） ※</remarks>
        public int PlaybackPosition
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // Zero is both the failure value and the documented "not set" value for DSS and
                // MP3 files.
                int             pos = 0;

                if (this.handle != 0)
                {
                    uint tmp = 0;
                    if (this.IsVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetPlaybackPosition(this.handle, out tmp);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetPlaybackPosition_VPN(this.handle, out tmp);
                    }
                    if (result == DssHeaderResult.Success)
                    {
                        pos = (int)tmp;
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return pos;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    if (this.IsVpnMode == false)
                    {
                        // A negative position becomes a large uint under an unchecked cast.
                        result = DssFormatWrapper.DssSetPlaybackPosition(this.handle, (uint)value);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetPlaybackPosition_VPN(this.handle, (uint)value);
                    }
                }
                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>備考の取得／設定</summary>
        /// <remarks>DSSproフォーマット専用、DSS/MP3フォーマットは0x00</remarks>
        public string Notes
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                string          notes = "";

                if (this.handle != 0)
                {
                    // The 200-character buffer is twice DssLengthNotes. Length is set to Capacity
                    // so the wrapper has all of it to fill.
                    StringBuilder sb = new StringBuilder(200);
                    sb.Length = sb.Capacity;
                    if (this.IsVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetNotes(this.handle, sb);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetNotes_VPN(this.handle, sb);
                    }
                    if (result == DssHeaderResult.Success)
                    {
                        notes = sb.ToString();
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return notes;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                if (this.handle != 0)
                {
                    if (this.IsVpnMode == false)
                    {
                        // Sent as given, without the 100-character cut that SetOptionalHeaderInfo
                        // applies.
                        result = DssFormatWrapper.DssSetNotes(this.handle, value);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssSetNotes_VPN(this.handle, value);
                    }
                }
                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>オプションアイテム</summary>
        public DssOptionItem[] OptionItems
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;
                // The result is never null. An empty array stands for failure, a closed handle or
                // zero items.
                DssOptionItem[] optionItems = new DssOptionItem[0];

                if (this.handle != 0)
                {
                    // Fixed 10-slot buffer whose size is passed to the wrapper as the maximum
                    // count. The wrapper reports the used count in actualLength.
                    DssFormatWrapper.DSSOPTIONITEM[] rawItems = new DssFormatWrapper.DSSOPTIONITEM[DssSizeOptionItem];
                    uint actualLength = 0;

                    if (this.IsVpnMode == false)
                    {
                        result = DssFormatWrapper.DssGetOptionItems(this.handle, rawItems, out actualLength, (uint)DssSizeOptionItem);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssGetOptionItems_VPN(this.handle, rawItems, out actualLength, (uint)DssSizeOptionItem);
                    }
                    // Items are copied only after a Success with at least one item. Example:
                    // actualLength 3 gives a three-element array.
                    if (result == DssHeaderResult.Success && actualLength > 0)
                    {
                        optionItems = new DssOptionItem[actualLength];
                        // Only the first actualLength raw slots are read; the rest of the buffer
                        // is ignored.
                        for (int i = 0; i < actualLength; i++)
                        {
                            optionItems[i].Name = rawItems[i].Name;
                            optionItems[i].Id = rawItems[i].Id;
                        }
                    }
                }

                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);

                return optionItems;
            }

            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (this.handle != 0)
                {
                    // Placeholder for the case where value is null.
                    DssFormatWrapper.DSSOPTIONITEM[] items = new DssFormatWrapper.DSSOPTIONITEM[0];

                    // A null value skips the wrapper entirely. result stays ErrorFail, which is
                    // recorded and thrown when exceptions are enabled.
                    if (value != null)
                    {
                        // The whole input array is converted with no cap at DssSizeOptionItem, so
                        // the count sent to the wrapper is value.Length.
                        items = new DssFormatWrapper.DSSOPTIONITEM[value.Length];
                        for (int i = 0; i < value.Length; i++)
                        {
                            // Names are cut to 16 and IDs to 20 characters. Example: a
                            // 12-character name passes unchanged.
                            items[i].Name = LeftString(value[i].Name, DssLengthOptionItemNamePro);
                            items[i].Id   = LeftString(value[i].Id, DssLengthOptionItemID);
                        }

                        if (this.IsVpnMode == false)
                        {
                            result = DssFormatWrapper.DssSetOptionItems(this.handle, items, (uint)items.Length);
                        }
                        else
                        {
                            result = DssFormatWrapper.DssSetOptionItems_VPN(this.handle, items, (uint)items.Length);
                        }
                    }
                }
                this.lastErrorResult = result;

                ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>音声コメント</summary>
        public DssHeaderVerbalComments VerbalComments
        {
            get
            {
                // Returns the helper built by OpenFile, or null when no file is open.
                return this.verbalComments;
            }
        }

        #endregion

        #region IDisposable メンバ

        /// <summary>
        /// リソースの破棄
        /// </summary>
        public void Dispose()
        {
            // Safe to call again: once the handle is zero, CloseFile only resets fields.
            CloseFile();
        }

        #endregion

        #region private

        /// <summary>
        /// ファイルを開く
        /// </summary>
        private DssHeaderResult OpenFile(string path)
        {
            DssHeaderResult result;

            result = DssHeaderResult.ErrorFail;
            // Releases any previously opened handle first, so reopening never leaves the earlier
            // one open.
            CloseFile();

            try
            {
                // The handle comes back in a local and is stored in the field only on Success, so
                // a failed open leaves the instance closed.
                UInt32 tmpHandle = 0;
                if (this.isVpnMode == false)
                {
                    result = DssFormatWrapper.DssOpenFileW(out tmpHandle, path);
                }
                else
                {
                    result = DssFormatWrapper.DssOpenFileW_VPN(out tmpHandle, path);
                }

                if (result == DssHeaderResult.Success)
                {
                    // The handle must be set before the helpers are built, because they are given
                    // this instance.
                    this.handle = tmpHandle;
                    this.filePath = path;
                    this.indexmarks = new DssHeaderIndexMarks(this);
                    this.verbalComments = new DssHeaderVerbalComments(this);

                    uint tmp = 0;
                    // The capacity query does not affect the returned result. If it fails,
                    // optionItemCapacity keeps the zero that CloseFile set.
                    DssHeaderResult capacityResult = DssHeaderResult.ErrorFail;
                    if (this.IsVpnMode == false)
                    {
                        capacityResult = DssFormatWrapper.DssGetOptionItemCapacity(this.handle, out tmp);
                    }
                    else
                    {
                        capacityResult = DssFormatWrapper.DssGetOptionItemCapacity_VPN(this.handle, out tmp);
                    }
                    if (capacityResult == DssHeaderResult.Success)
                    {
                        optionItemCapacity = (int)tmp;
                    }
                }
            }
            catch (Exception)
            {
                // open error
            }

            // An exception from the open call leaves result at ErrorFail.
            return result;
        }

        /// <summary>
        /// ファイルを閉じる
        /// </summary>
        private DssHeaderResult CloseFile()
        {
            // A closed instance returns ErrorFail, which Dispose ignores.
            DssHeaderResult result = DssHeaderResult.ErrorFail;
            if (this.handle != 0)
            {
                try
                {
                    if (this.isVpnMode == false)
                    {
                        result = DssFormatWrapper.DssCloseFile(this.handle);
                    }
                    else
                    {
                        result = DssFormatWrapper.DssCloseFile_VPN(this.handle);
                    }
                }
                catch (Exception)
                {
                    // close error
                }
            }

            // The fields are reset whether the close succeeded, failed or threw, so the instance
            // is always closed afterwards and every member reports ErrorFail. filePath is left as
            // it was.
            this.handle             = 0;
            this.indexmarks         = null;
            this.verbalComments     = null;
            this.optionItemCapacity = 0;

            return result;
        }

        /// <summary>
        /// 指定した文字列の先頭から指定した長さまでを取り出す
        /// </summary>
        private string LeftString(string text, int length)
        {
            // Null text or a length of zero or less gives an empty string. Example:
            // "ABCDEFGHIJKLMNOPQRS" (19 characters) with length 16 gives "ABCDEFGHIJKLMNOP"; a
            // 5-character text is returned unchanged.
            string output = "";

            if (text != null && length > 0)
            {
                if (text.Length > length)
                {
                    output = text.Substring(0, length);
                }
                else
                {
                    output = text;
                }
            }

            return output;
        }
            /// <summary>
        /// 指定した結果でリトライ対象かどうかを判定する
        /// </summary>
        private bool NeedRetry(DssHeaderResult result)
        {
            // Only the five listed codes return true. Success, the three explicitly excluded codes
            // and any unlisted code return false, which ends the setter retry loops.
            bool ret = false;
            switch (result)
            {
                // 以下はリトライ対象
                case DssHeaderResult.ErrorFail:
                // Open, read, write, general I/O and generic failures are retried by the
                // plain-mode setters for TypistID, ProcessWord, StatusWord and AttributeFlag.
                case DssHeaderResult.ErrorFileOpenFailed:
                case DssHeaderResult.ErrorWriteFault:
                case DssHeaderResult.ErrorReadFault:
                case DssHeaderResult.ErrorFileIO:
                    ret = true;
                    break;
                // 以下はリトライ対象としない
                case DssHeaderResult.ErrorReadOnly:
                // Read-only, locked-file and disk-full errors are not retried. They fall through
                // to false like the default case.
                case DssHeaderResult.ErrorLockedFile:
                case DssHeaderResult.ErrorNoDiskSpace:
                    break;
                default:
                    break;
            }
            return ret;
        }

        #endregion

        #region internal

        internal static void ThrowExceptionForHeaderResult(DssHeaderResult headerResult)
        {
            // Throws only when the shared flag is on and the code is not Success. With the flag
            // off, this never throws.
            if (enableThrowException && headerResult != DssHeaderResult.Success)
            {
                // The exception carries the same result code that was just stored in
                // lastErrorResult.
                throw new DssHeaderException(headerResult);
            }
        }

        #endregion
    }
}
