/*
 * Downloads one URI to a local file on a background thread, resuming from the file's current
 * length with HTTP range requests and retrying failed attempts up to a set count. BeginDownload
 * starts DownloadCore, which repeatedly calls TryDownloadBlock. Each attempt requests bytes from
 * the current downloaded size, reads Content-Length or Content-Range to learn the start offset and
 * full size, truncates the file to that offset and appends the response body while reporting
 * progress. The cancel event, fail counter and sizes are shared between callers and the worker
 * thread, so URI, Path and the options should be set before BeginDownload. When the worker ends it
 * clears _thread, checks the MD5 against CorrectHash if the file is complete, and raises a final
 * status with the end flag set.
 */
using System;
using System.Net;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Diagnostics;

namespace DSS.UpdateManagerLibrary {
    // The Downloader*EventHandler delegates are declared once, in EventHandlers.cs.

    // 파일을 다운로드하는 쓰레드
    public class Downloader: IDisposable {
        // 버퍼 기본 크기(Default: 1KB)
        private const int BUF_SIZE = 1024;

        // Content-Range 헤더 정규식
        private const string CONTENT_RANGE_MATCHING = @"bytes\s+(?:(?<first>\d*)-(?<last>\d*)|\*)/(?:(?<len>\d+)|\*)";

        // 다운로드 스레드
        private Thread _thread;

        // 이벤트 핸들러들
        private DownloaderStatusChangedEventHandler _downloaderStatusChangedEventHandler;
        private DownloaderInProgressEventHandler _downloaderInProgressEventHandler;
        private DownloaderErrorEventHandler _downloaderErrorEventHandler;

        // 취소 이벤트
        private ManualResetEvent _cancelEvent = new ManualResetEvent ( false );

        // 객체별 설정
        private int _failCount;
        /// <summary>
        /// CanContinueDownload compares the fail count with `&lt;=`, so 0 still allows one attempt;
        /// with 2, the loop stops only after the third failure.
        /// </summary>
        private int _retryCount;
        /// <summary>
        /// Milliseconds, passed to WaitOne, so a cancel ends the wait early.
        /// </summary>
        private int _retryDelay;
        /// <summary>
        /// Milliseconds (100 s and 300 s), copied onto HttpWebRequest.Timeout and ReadWriteTimeout
        /// for every attempt.
        /// </summary>
        private int _requestTimeout = 100 * 1000;
        private int _readWriteTimeout = 300 * 1000;
        private DownloaderStatus _status;
        private IWebProxy _proxy;
        private string _uri = string.Empty;
        private string _path = string.Empty;
        private long _downloadedSize;
        private byte[] _buffer = new byte[BUF_SIZE];
        /// <summary>
        /// Starts at long.MaxValue so the size check in CanContinueDownload passes until a response
        /// reports the real size; BeginDownload resets it for each run.
        /// </summary>
        private long _totalSize = long.MaxValue;
        private string _correctHash = string.Empty;
        private object _tag;

        // 실패 허용 횟수
        public int RetryCount {
            get {
                return _retryCount;
            }
            set {
                _retryCount = value;
            }
        }

        // 다시 시도할 때까지 걸리는 시간
        public int RetryDelay {
            get {
                return _retryDelay;
            }
            set {
                _retryDelay = value;
            }
        }

        // 요청 만료 시간
        public int RequestTimeout {
            get {
                return _requestTimeout;
            }
            set {
                _requestTimeout = value;
            }
        }

        // 쓰기 만료 시간
        public int ReadWriteTimeout {
            get {
                return _readWriteTimeout;
            }
            set {
                _readWriteTimeout = value;
            }
        }

        // 다운로드 상태
        public DownloaderStatus Status {
            get {
                return _status;
            }
        }

        // 프록시
        public IWebProxy Proxy {
            get {
                return _proxy;
            }
            set {
                _proxy = value;
            }
        }

        // 파일 주소
        public string URI {
            get {
                return _uri;
            }
            set {
                _uri = value;
            }
        }

        // 로컬 파일 경로
        public string Path {
            get {
                return _path;
            }
            set {
                _path = value;
            }
        }

        // 버퍼 크기(바이트 단위)
        public long BufferSize {
            get {
                return _buffer.Length;
            }
            set {
                // Each set allocates a fresh array of that length, and TransferStream reads into
                // whichever array is current.
                _buffer = new byte[value];
            }
        }

        // 다운로드 해야할 총 양
        public long TotalSize {
            get {
                return _totalSize;
            }
        }

        // 다운로드된 양
        public long DownloadedSize {
            get {
                return _downloadedSize;
            }
        }

        // 다운로드 여부
        public bool IsRunning {
            get {
                bool ret = false;

                lock ( this ) {
                    // Join(0) returns immediately, and true only once the thread has ended, so
                    // this is true only while a worker exists and is still alive.
                    ret = _thread != null && !_thread.Join ( 0 );
                }

                return ret;
            }
        }

        // 다운로드 맞는 해쉬값
        public string CorrectHash {
            get {
                return _correctHash;
            }
            set {
                _correctHash = value;
            }
        }
        
        // 객체 별 꼬리표
        public object Tag {
            get {
                return _tag;
            }
            set {
                _tag = value;
            }
        }

        // 상태 변화할 때 주는 핸들러
        public event DownloaderStatusChangedEventHandler DownloaderStatusChanged {
            add {
                _downloaderStatusChangedEventHandler += value;
            }

            remove {
                _downloaderStatusChangedEventHandler -= value;
            }
        }

        // 다운로드 진행 정도에 따른 핸들러
        public event DownloaderInProgressEventHandler DownloaderInProgress {
            add {
                _downloaderInProgressEventHandler += value;
            }

            remove {
                _downloaderInProgressEventHandler -= value;
            }
        }

        // 다운로드 실패시 주는 핸들러
        public event DownloaderErrorEventHandler DownloaderError {
            add {
                _downloaderErrorEventHandler += value;
            }

            remove {
                _downloaderErrorEventHandler -= value;
            }
        }

        // 계속 다운로드 해야하는가
        private bool CanContinueDownload {
            get {
                // The loop goes on only while bytes are missing, failures have not exceeded
                // RetryCount, and no cancel has been signalled; the zero timeout makes the cancel
                // check non-blocking.
                return _downloadedSize < _totalSize && _failCount <= _retryCount &&
                    !_cancelEvent.WaitOne ( 0, false );
            }
        }

        // 생성자
        public Downloader () {
            try {
                // If reading the default proxy throws, requests are made with a null Proxy
                // instead.
                _proxy = WebRequest.DefaultWebProxy;
            } catch {
                _proxy = null;
            }
        }

        // 소멸자
        public void Dispose () {
            // Signals cancel, waits for the worker to stop, and only then closes the event,
            // because the worker still calls WaitOne on it until it exits.
            CancelDownload ();

            if ( _thread != null ) {
                _thread.Join ();
            }

            _cancelEvent.Close ();
        }

        // 다운로드 시작
        public void BeginDownload () {
            lock ( this ) {
                // Only one worker at a time; a call while one is running is ignored. Resetting the
                // event keeps an earlier cancel from stopping the new run.
                if ( _thread == null ) {
                    _cancelEvent.Reset ();

                    _totalSize = long.MaxValue;

                    _thread = new Thread ( new ThreadStart ( DownloadCore ) );
                    _thread.Name = "Downloader - DownloadCore";
                    _thread.Start ();
                }
            }
        }

        // 다운로드 취소
        public void CancelDownload () {
            lock ( this ) {
                if ( _thread != null ) {
                    // Only signals; the worker notices at its next check in TransferStream, the
                    // retry wait or the loop condition. Use Join to wait for it to stop.
                    _cancelEvent.Set ();
                }
            }
        }

        // 다운로드 쓰레드가 종료될 때까지 대기
        public bool Join ( int timeout ) {
            Thread t = null;

            lock ( this ) {
                t = _thread;
            }

            // The thread is copied under the lock because the worker sets _thread to null when it
            // ends; no worker means there is nothing to wait for, so this returns true. A timeout
            // of -1 waits forever.
            return (t == null || t.Join ( timeout ));
        }

        // 다운로드 쓰레드가 종료될 때까지 대기
        public bool Join () {
            return Join ( -1 );
        }
        #region DownloaderCore

        // 다운로드 코어
        private void DownloadCore () {
            bool isFailed = false;

            try {
                _failCount = 0;
                ModifyDownloaderStatus ( DownloaderStatus.Downloading, _failCount, false );
                // FileStream을 만든다.
                using ( FileStream fs = new FileStream ( _path, FileMode.OpenOrCreate, FileAccess.Write ) ) {
                    // 파일의 크기를 다운로드된 크기로 지정
                    _downloadedSize = fs.Length;

                    // 블록 단위로 다운로드하며 횟수 검사
                    Exception error = null;
                    // Each pass is one attempt. OpenOrCreate keeps existing file content and its
                    // length counts as already received, so a partial file from an earlier run
                    // resumes where it stopped.
                    do {
                        // 모두 다운로드 했는가?
                        bool _isSucceed = true;

                        // Before a retry it waits RetryDelay, cut short by cancel, then raises
                        // Downloading again with the new fail count.
                        try {
                            // 처음이 아닐 경우
                            if ( _failCount != 0 ) {
                                // 다시 시도 전 대기 
                                _cancelEvent.WaitOne ( _retryDelay, false );
                                
                                // 상태 변경 주기
                                ModifyDownloaderStatus ( DownloaderStatus.Downloading, _failCount, false );
                            }
                            

                            // 블록 단위 다운로드 시도
                            TryDownloadBlock ( fs );
                        } catch ( WebException e ) {
                            _isSucceed = false;

                            if ( e.Response is HttpWebResponse ) {
                                HttpWebResponse res = (HttpWebResponse)e.Response;
                                HttpStatusCode statCode = (HttpStatusCode)res.StatusCode;

                                // 웹 서버가 올바르지 않아 더 이상 진행할 수 없을 경우
                                if ( statCode == HttpStatusCode.RequestedRangeNotSatisfiable ) {
                                    // 416 means the requested start is at or past the end of the
                                    // resource. For example, with 5000 bytes on disk and a
                                    // 5000-byte object, the request for 5000- gets 416, the total
                                    // becomes 5000, the loop ends and the hash check follows.
                                    _totalSize = _downloadedSize;

                                    _isSucceed = true;
                                }
                            }

                            error = e;
                        } catch ( Exception e ) {
                            _isSucceed = false;
                            error = e;
                        }

                        // Log newly received data
                        _downloadedSize = fs.Length;

                        // check for error
                        if ( !_isSucceed ) {
                            // Each failed attempt raises the error handler with the running count
                            // and that attempt's exception; the file length was just re-read, so
                            // the next attempt resumes after whatever bytes arrived.
                            ++_failCount;
                            if ( _downloaderErrorEventHandler != null ) {
                                _downloaderErrorEventHandler ( this, _failCount, error );
                            }
                        }

                    } while ( CanContinueDownload );
                }
            } catch ( Exception e ) {
                // Catches what happens outside an attempt, such as failing to open the file or an
                // exception thrown from an error handler.
                isFailed = true;

                if ( _downloaderErrorEventHandler != null ) {
                    _downloaderErrorEventHandler ( this, _failCount, e );
                }
            } finally {
                lock ( this ) {
                    // Cleared before the final status so a handler receiving it sees IsRunning
                    // false, and a BeginDownload call from there starts a new worker.
                    _thread = null;
                }
                Trace.WriteLine ( "--- Downloaded ---" );

                // The order decides the result: an outer failure, then a complete file (judged by
                // its hash), then cancel, and otherwise retries ran out. A cancel that arrives
                // after the last byte is still reported as Finished or HashError.
                if ( isFailed ) {
                    ModifyDownloaderStatus ( DownloaderStatus.Failed, _failCount, true );
                } else if ( _totalSize == _downloadedSize ) {
                    if ( !IsValidHash () ) {
                        ModifyDownloaderStatus ( DownloaderStatus.HashError, _failCount, true );
                        Trace.WriteLine ( "--- HashError ---" );
                    } else {
                        ModifyDownloaderStatus ( DownloaderStatus.Finished, _failCount, true );
                        Trace.WriteLine ( "--- Finished ---" );
                    }
                } else if ( _cancelEvent.WaitOne ( 0, false ) ) {
                    ModifyDownloaderStatus ( DownloaderStatus.Canceled, _failCount, true );
                    Trace.WriteLine ( "--- Canceled ---" );
                } else {
                    ModifyDownloaderStatus ( DownloaderStatus.Failed, _failCount, true);
                    Trace.WriteLine ( "--- Failed ---" );
                }
            }
        }

        // 특정 블록을 다운로드한다. 실패할 수 있다.
        private void TryDownloadBlock ( FileStream fs ) {
            // 1. 요청
            WebRequest req = WebRequest.Create ( _uri );
            // Asks for the range starting at the size already on disk.
            InitHttpRequest ( req, _downloadedSize );

            // 2. 응답
            using ( WebResponse res = req.GetResponse () ) {
                // 끝 오프셋 저장
                long begin = 0;
                // Overwrites _totalSize with the size from this response, which
                // CanContinueDownload and the final status use.
                GetResponseSize ( res, out begin, out _totalSize );

                // 다운로드 시작 부분으로 이동시키고 셋팅
                fs.SetLength ( begin );
                // Truncating to the server's start offset makes the file hold exactly the prefix
                // the body continues. A 200 reply gives offset 0, so the file is rewritten from
                // the start.
                fs.Position = begin;

                // 3. 스트림 변환
                TransferStream ( res.GetResponseStream (), fs, ref begin );
            }

            // Flushed before DownloadCore re-reads fs.Length as the downloaded size.
            fs.Flush ();
        }

        // HttpWebRequest 초기화
        private void InitHttpRequest ( WebRequest req, long begin ) {
            if ( req is HttpWebRequest ) {
                HttpWebRequest hreq = (HttpWebRequest)req;
                hreq.Timeout = _requestTimeout;
                hreq.ReadWriteTimeout = _readWriteTimeout;
                hreq.Proxy = _proxy;
                // These headers ask intermediate caches not to answer from stored copies.
                hreq.Headers.Add ( "Pragma", "no-cache" );
                hreq.Headers.Add ( "Cache-Control", "no-cache" );
                hreq.AddRange ( begin );     // 범위 지정(중단된 곳부터 다운로드하기 위함)
                // The connection is closed after each response, so every attempt opens a new one.
                hreq.KeepAlive = false;
            }
        }

        // WebResponse로부터 다운로드 받을 스트림의 크기를 알아낸다.
        private static void GetResponseSize ( WebResponse res, out long begin, out long total ) {
            // 전체 크기는 Content-Length 헤더에 정의되어 있음
            total = res.ContentLength;
            // Without a 206 reply the body is the whole resource: writing starts at 0 and
            // Content-Length is the full size.
            begin = 0;
          
            // HttpWebResponse 
            if ( res is HttpWebResponse ) {
                HttpWebResponse hres = (HttpWebResponse)res;
                // 상태가 Partial Content 인 경우
                if ( hres.StatusCode == HttpStatusCode.PartialContent ) {
                    // Content-Range: bytes 1023-100000000000000/100000000000001

                    string cr = hres.GetResponseHeader ( "Content-Range" );

                    // 정규식으로 매칭
                    Match m = Regex.Match ( cr, CONTENT_RANGE_MATCHING );

                    // 다운로드할 오프셋
                    if ( m.Groups["first"].Length > 0 ) {
                        begin = long.Parse ( m.Groups["first"].Value );
                    }

                    // 다운로드할 범위
                    if ( m.Groups["len"].Length > 0 ) {
                        // In a 206 reply Content-Length covers only the part sent, so the length
                        // after the slash replaces it as the full size.
                        total = long.Parse ( m.Groups["len"].Value );
                    }
                }
            }
        }

        // 스트림 교환
        private void TransferStream ( Stream src, Stream dest, ref long size ) {
            int readed = 0;

            // Cancel is checked before every read, and Read returning 0 marks the end of the body.
            // size is the absolute file offset, not the count for this attempt: from 1024 with a
            // 1024-byte read, progress reports 2048 of the total.
            while ( !_cancelEvent.WaitOne ( 0, false ) && ( readed = src.Read ( _buffer, 0, _buffer.Length ) ) != 0 ) {
                dest.Write ( _buffer, 0, readed );
                size += readed;

                if ( _downloaderInProgressEventHandler != null ) {
                    _downloaderInProgressEventHandler ( this, size, _totalSize );
                }
            }
        }

        // 상태 변경시키기 
        private void ModifyDownloaderStatus ( DownloaderStatus status, int failCount, bool end ) {
            // Status is stored before the handler runs. Handlers run on the worker thread, since
            // only DownloadCore calls this.
            _status = status;

            if ( _downloaderStatusChangedEventHandler != null ) {
                _downloaderStatusChangedEventHandler ( this, status, failCount, end );
            }
        }
        #endregion
        // 올바른 해쉬값 체크
        private bool IsValidHash () {
            // An empty CorrectHash skips the check and counts as valid.
            if ( _correctHash.Length == 0 ) {
                return true;
            }

            using ( FileStream fs = new FileStream ( _path, FileMode.Open, FileAccess.Read ) ) {
                fs.Position = 0;

                MD5 md5 = MD5.Create ();
                // MD5 of the whole file is compared with CorrectHash as uppercase hex, two digits
                // per byte.
                byte[] hash = md5.ComputeHash ( fs );

                StringBuilder hex = new StringBuilder ();

                foreach ( byte result in hash ) {
                    // "X" gives no leading zero, so 0x0A would become "A" without this; with it,
                    // it is "0A".
                    if ( result < 16 ) {
                        hex.Append ( "0" );
                    }
                    
                    
                    hex.Append ( result.ToString ( "X" ) );
                }

                // Only the expected value is uppercased, so case is ignored but any other
                // difference, such as surrounding spaces, fails.
                if ( _correctHash.ToUpper ().Equals ( hex.ToString () ) == false ) {
                    return false;
                }
            }

            return true;
        }
    }
}
