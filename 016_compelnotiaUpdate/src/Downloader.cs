/*
 * Downloads a URL to a local file over HTTP GET and reports progress through four events: init
 * before the request, changed when the whole-number percentage moves, error on failure, and
 * finished at the end in every case. One DownloadEventArgs instance is created per call and passed
 * to every event, so handlers see its lengths, percentage and exception build up over time. Cancel
 * and Pause only set the shared _state field, which the read loop in Download polls between
 * chunks. They are therefore meant to be called from another thread while Download blocks.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace com.pelnotia.Update {
    public delegate void DownloadEventHandler(object sender, DownloadEventArgs args);

    /// <summary>
    /// Carries the state of one download; Download mutates this same object and hands it to every
    /// handler rather than creating a new one per event.
    /// </summary>
    public class DownloadEventArgs : EventArgs {
        private Uri _targetUri;
        private string _filePath;

        /// <summary>
        /// Bytes written so far; Download adds each chunk's size to it.
        /// </summary>
        private long _currentLength = 0;
        private long _maxLength = 0;

        /// <summary>
        /// Stays null unless Download fails or cannot delete a cancelled file; handlers can test it
        /// to tell failure from success in the finished event.
        /// </summary>
        private Exception _exception;

        /// <summary>
        /// Last reported whole percentage, used to suppress repeated progress events for the same
        /// value.
        /// </summary>
        private int _percentage = 0;

        public DownloadEventArgs(Uri uri, string filePath) {
            _targetUri = uri;
            _filePath = filePath;
        }

        #region Properties
        /// <summary>
        /// 다운로드를 수행하는 Uri를 얻습니다.
        /// </summary>
        public Uri TargetUri {
            get { return _targetUri; }
        }

        /// <summary>
        /// 다운로드 후 저장할 파일 경로를 얻습니다.
        /// </summary>
        public string FilePath {
            get { return _filePath; }
        }

        /// <summary>
        /// 현재 다운로드 받은 파일크기를 설정 또는 얻습니다.
        /// </summary>
        public long CurrentLength {
            get { return _currentLength; }
            set { _currentLength = value; }
        }

        /// <summary>
        /// 다운로드 받을 총 파일 크기를 설정 또는 얻습니다.
        /// </summary>
        public long MaxLength {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        /// <summary>
        /// 파일 다운로드시 예기치않는 에러가 발생하여 다운로드가 실패됐을 경우
        /// 이 값이 null이 아닌 경우 발생된 예외를 설정 또는 얻습니다.
        /// </summary>
        public Exception Exception {
            get { return _exception; }
            set { _exception = value; }
        }

        /// <summary>
        /// 다운로드 진행상황을 퍼센트 단위로 설정 또는 얻습니다.
        /// </summary>
        public int Percentage {
            get { return _percentage; }
            set { _percentage = value; }
        }
        #endregion
    }

    /// <summary>
    /// 보편적으로 사용되는 웹통신을 이용한 파일 다운로드 유틸리티 클래스 입니다.
    /// </summary>
    /// <remarks>
    /// 다운로드를 수행하기 전과 끝마친 후,
    /// 그리고 마지막으로 다운로드 진행상황의 이벤트를 핸들링해서 조건에 따라 하면 됩니다.
    /// </remarks>
    public class Downloader {
        /// <summary>
        /// Shared between Download and the Cancel/Pause callers; Download resets it to Normal when
        /// it ends, so a Cancel issued before a download starts ends that download at its first
        /// chunk.
        /// </summary>
        private enum DownloadState {
            Normal,
            Pause,
            Cancel
        }

        #region Event 관련
        /// <summary>
        /// 파일 다운로드 전 호출되는 이벤트
        /// </summary>
        private DownloadEventHandler _progressInitEvent;
        /// <summary>
        /// 파일다운로드 진행 중 호출되는 이벤트
        /// </summary>
        private DownloadEventHandler _progressChangedEvent;
        /// <summary>
        /// 파일 다운로드 후 호출되는 이벤트
        /// </summary>
        private DownloadEventHandler _progressFinishedEvent;
        /// <summary>
        /// 파일 다운로드 중 에러 발생시 호출되는 이벤트
        /// </summary>
        private DownloadEventHandler _downloadErrorEvent;
        #endregion

        private IWebProxy _proxy;
        private DownloadState _state;

        public event DownloadEventHandler ProgressInitEvent {
            add { _progressInitEvent += value; }
            remove { _progressInitEvent -= value; }
        }
        public event DownloadEventHandler ProgressChangedEvent {
            add { _progressChangedEvent += value; }
            remove { _progressChangedEvent -= value; }
        }
        public event DownloadEventHandler ProgressFinishedEvent {
            add { _progressFinishedEvent += value; }
            remove { _progressFinishedEvent -= value; }
        }
        public event DownloadEventHandler DownloadErrorEvent {
            add { _downloadErrorEvent += value; }
            remove { _downloadErrorEvent -= value; }
        }

        /// <summary>
        /// Base request timeout in milliseconds; each retry adds this amount again to the previous
        /// timeout.
        /// </summary>
        private int _timeout = 20000;
        /// <summary>
        /// Extra attempts allowed, and only after a timeout; zero means a single attempt.
        /// </summary>
        private int _retry = 1;

        public Downloader() {
            // Starts with the system default proxy; callers can replace it through Proxy before
            // calling Download.
            _proxy = WebRequest.DefaultWebProxy;
        }

        /// <summary>
        /// 파일을 다운로드합니다.
        /// </summary>
        /// <param name="requestUri">다운로드를 요청할 Uri</param>
        /// <param name="filePath">다운로드 받을 파일명 (풀네임)</param>
        public void Download(string requestUri, string filePath) {
            Uri uri = new Uri(requestUri);
            DownloadEventArgs args = new DownloadEventArgs(uri, filePath);
            WebRequest webReq = null;
            WebResponse webRes = null;
            Stream imageFile = null;
            Stream resStream = null;

            // Fired before any network work, so a handler sees only TargetUri and FilePath, with
            // zero lengths.
            if (_progressInitEvent != null) {
                _progressInitEvent(this, args);
            }

            try {
                int tryNum = 0;
                int workTimeout = this.Timeout;
                while (true) {
                    // A new request is built for each attempt with the enlarged timeout. Example
                    // with Timeout 20000 and Retry 1: the first attempt waits 20000 ms; on a
                    // timeout, the second waits 40000 ms; a second timeout is rethrown.
                    webReq = WebRequest.Create(requestUri);
                    webReq.Method = "GET";
                    webReq.Timeout = workTimeout;
                    webReq.Proxy = this.Proxy;
                    try {
                        webRes = webReq.GetResponse();
                        break;
                    } catch (WebException ex) {
                        // Only timeouts are retried; any other WebException, or a timeout once
                        // tryNum reaches Retry, leaves the loop through the outer catch.
                        if ((tryNum < this.Retry) && (ex.Status == WebExceptionStatus.Timeout)) {
                            tryNum++;
                            workTimeout += this.Timeout;
                            continue;
                        }
                        throw ex;
                    }
                }

                int readSize = 0;
                byte[] imageData = new byte[1024];

                resStream = webRes.GetResponseStream();

                // Total size taken from the response header and used as the divisor for the
                // percentage.
                args.MaxLength = webRes.ContentLength;

                // An existing file is removed first, and FileMode.Create would truncate it anyway;
                // FileShare.Read lets other readers open the file while it is being written.
                if (File.Exists(filePath)) {
                    File.Delete(filePath);
                }
                imageFile = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read);

                while ((readSize = resStream.Read(imageData, 0, imageData.Length)) > 0) {
                    // While paused, the loop sleeps in 500 ms steps while holding the chunk it has
                    // already read; Cancel also ends the pause, because the state is no longer
                    // Pause.
                    while (_state == DownloadState.Pause) {
                        Thread.Sleep(500);
                    }
                    // Cancel stops reading before the current chunk is written; the partial file
                    // is deleted in the finally block.
                    if (_state == DownloadState.Cancel) {
                        break;
                    }

                    imageFile.Write(imageData, 0, readSize);

                    args.CurrentLength += readSize;
                    // Example: after 512 of 2048 bytes, 512/2048*100 gives 25. The float result is
                    // truncated, so the event fires only when the integer value changes, at most
                    // about once per percent.
                    int percent = (int)(((float)args.CurrentLength / (float)args.MaxLength) * 100);
                    if (percent != args.Percentage) {
                        args.Percentage = percent;
                        if (_progressChangedEvent != null) {
                            _progressChangedEvent(this, args);
                        }
                    }
                }
            } catch (Exception e) {
                // Streams are closed here so that the partial file can be deleted; the finally
                // block closes them again.
                if (imageFile != null) { // 스트림 객체 소멸
                    imageFile.Close();
                }
                if (resStream != null) { // 스트림 객체 소멸
                    resStream.Close();
                }
                if (webRes != null) {
                    webRes.Close();
                }
                if (File.Exists(filePath)) { // 파일이 이미 만들어지고 오류가 발생하면 지운다.
                    File.Delete(filePath);
                }

                // With an error handler attached, the exception is reported instead of thrown;
                // without one, it is rethrown to the caller, but the finally block still runs and
                // fires the finished event first.
                if (_downloadErrorEvent != null) {
                    args.Exception = e;
                    _downloadErrorEvent(this, args);
                } else {
                    throw e;
                }
            } finally {
                if (imageFile != null) { // 스트림 객체 소멸
                    imageFile.Close();
                }
                if (resStream != null) { // 스트림 객체 소멸
                    resStream.Close();
                }
                if (webRes != null) {
                    webRes.Close();
                }
                // Cancelled downloads leave no partial file; a failure to delete it goes to the
                // error handler only and is not thrown.
                if (_state == DownloadState.Cancel) {
                    try {
                        if (File.Exists(filePath)) { // 파일이 이미 만들어지고 오류가 발생하면 지운다.
                            File.Delete(filePath);
                        }
                    } catch (Exception e) {
                        args.Exception = e;
                        if (_downloadErrorEvent != null) {
                            _downloadErrorEvent(this, args);
                        }
                    }
                }
                // Reset so that the next Download call starts unpaused and uncancelled.
                _state = DownloadState.Normal;

                // Always fired, after success, failure or cancel, with the same args object;
                // Exception tells the cases apart.
                if (_progressFinishedEvent != null) {
                    _progressFinishedEvent(this, args);
                }
            }
        }

        /// <summary>
        /// 진행중인 다운로드를 중지합니다.
        /// </summary>
        public void Cancel() {
            // Takes effect only at the next chunk boundary inside Download; a request still
            // waiting on GetResponse is not interrupted.
            _state = DownloadState.Cancel;
        }

        /// <summary>
        /// Pause 상태로 변경합니다.
        /// </summary>
        /// <param name="pause">true일 경우 일시정지 상태 그렇지 않으면 일시정지 상태 해제</param>
        public void Pause(bool pause) {
            // Pausing holds the read loop in place; resuming sets Normal, which also overwrites a
            // pending Cancel.
            if (pause) {
                _state = DownloadState.Pause;
            } else {
                _state = DownloadState.Normal;
            }
        }

        /// <summary>
        /// Timeout 인터벌을 얻거나 설정합니다.
        /// </summary>
        public int Timeout {
            set { _timeout = value; }
            get { return _timeout; }
        }

        /// <summary>
        /// 재다운로드 횟수를 얻거나 설정합니다.
        /// </summary>
        public int Retry {
            // Read once per failed attempt inside Download's retry loop, so changing it during a
            // download affects the remaining attempts.
            set { _retry = value; }
            get { return _retry; }
        }

        /// <summary>
        /// 프록시 정보를 설정 또는 얻습니다.
        /// </summary>
        public IWebProxy Proxy {
            get { return _proxy; }
            set { _proxy = value; }
        }
    }
}
