/*
 * Wraps one request and response exchange in one of two modes, chosen by the last setup call.
 * Connect selects HTTP client mode: it prepares an HttpWebRequest, Write posts the body as
 * text/xml and Read fetches and decodes the response. Listen selects socket server mode: it blocks
 * until a TCP client is accepted, Read parses one HTTP message by its Content-Length, and Write
 * answers with an HTTP 200 message. The expected order is a setup call, then Write and Read in the
 * order the mode needs, then Close; _ConnTypeEnum records the mode.
 */
#region
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.IO;
#endregion

namespace UAService
{
    internal class HTTPMethod
    {
        /// <summary>
        /// Timeouts are in milliseconds; the read timeout applies both to accepted sockets and to
        /// the HTTP request, the write timeout to accepted sockets.
        /// </summary>
        private const int _cREAD_TIMEOUT = 10000;
        private const int _cWRITE_TIMEOUT = 10000;
        private const int _cCONNECT_TIMEOUT = 10000;
        /// <summary>
        /// A single socket read returns at most this many bytes, so longer socket-mode messages
        /// depend on the continuation loop in Read.
        /// </summary>
        private const int _cREAD_BUFFER_SIZE = 1024;
        private const int _cWRITE_BUFFER_SIZE = 1024;
        private const string _cENCODE_UTF8 = "utf-8";
        private const int _cLISTEN_CYCLE_TIME = 10;
        private const int _cCONNECT_CYCLE_TIME = 10;

        /// <summary>
        /// The blank line that ends HTTP headers; Read splits header from body at its position.
        /// </summary>
        private const string _cEndMark = "\r\n\r\n";
        private const string _cEndMarkDeim = "\r\n";
        private const string _cContenttLength = "Content-Length";
        /// <summary>
        /// Width of the colon after the Content-Length name, skipped before the number is parsed.
        /// </summary>
        private const int _cContenttLengthColonLength = 1;

        private TcpClient _clsSocket;
        private TcpListener _clsListener;
        private HttpWebRequest _clsWebRequest;
        private ConnectionType _ConnTypeEnum;
        private ManualResetEvent _clsListenerDone;
        /// <summary>
        /// Stateful decoder shared by all socket reads, so a UTF-8 character split across two reads
        /// is completed by the next call; Read resets it at the start of each message.
        /// </summary>
        private Decoder _clsDecoder = Encoding.UTF8.GetDecoder();

        #region --Helper--
        /// <summary>
        /// Runs on a thread-pool thread when BeginAcceptTcpClient completes. It stores the accepted
        /// client, applies the timeouts and signals Listen to stop waiting. If EndAcceptTcpClient
        /// throws ObjectDisposedException, the event is never set.
        /// </summary>
        private void ListenerCallBack(IAsyncResult callListener)
        {
            try
            {
                _clsListener = (TcpListener)callListener.AsyncState;

                _clsSocket = _clsListener.EndAcceptTcpClient(callListener);
                _clsSocket.SendTimeout = HTTPMethod._cWRITE_TIMEOUT;
                _clsSocket.ReceiveTimeout = HTTPMethod._cREAD_TIMEOUT;

                _clsListenerDone.Set();
            }
            catch (System.ObjectDisposedException)
            {
                /* nop */
            }
        }
        /// <summary>
        /// Makes one blocking read of up to 1024 bytes and decodes it. Returns null when no client
        /// socket exists, when the read fails or times out (IOException), or when the peer has
        /// closed the connection and zero bytes arrive. A partial UTF-8 sequence at the end is held
        /// in the decoder rather than returned.
        /// </summary>
        private string ReadSocket()
        {
            string strReturnValue = null;

            if (null != _clsSocket)
            {
                byte[] readByte = new byte[HTTPMethod._cREAD_BUFFER_SIZE];
                int readByteSize = 0;
                try
                {
                    NetworkStream networkStream = _clsSocket.GetStream();
                    readByteSize = networkStream.Read(readByte, 0, HTTPMethod._cREAD_BUFFER_SIZE);
                }
                catch (System.IO.IOException)
                {
                    /* nop */
                }
                catch (System.ObjectDisposedException)
                {
                    /* nop */
                }
                catch (System.InvalidOperationException)
                {
                    /* nop */
                }

                if (0 < readByteSize)
                {
                    // GetCharCount also counts the decoder's pending bytes, so the array exactly
                    // fits what GetChars produces.
                    char[] readChar = new char[_clsDecoder.GetCharCount(readByte, 0, readByteSize)];
                    int readCharSize = _clsDecoder.GetChars(readByte, 0, readByteSize, readChar, 0);
                    strReturnValue = new string(readChar, 0, readCharSize);
                }
            }

            return strReturnValue;
        }
        /// <summary>
        /// Encodes the text as UTF-8 and writes it in one call. Returns false when there is no
        /// socket or when the stream throws, including when the send timeout expires.
        /// </summary>
        private bool WriteSocket(string strSendData)
        {
            bool blnReturnValue = false;

            if (null != _clsSocket)
            {
                int writeByteSize = Encoding.UTF8.GetByteCount(strSendData);
                byte[] writeByte = new byte[writeByteSize];
                try
                {
                    NetworkStream networkStream = _clsSocket.GetStream();

                    // Re-encodes with the same UTF-8 encoding, so the array length equals
                    // writeByteSize.
                    writeByte = Encoding.GetEncoding(HTTPMethod._cENCODE_UTF8).GetBytes(strSendData);
                    networkStream.Write(writeByte, 0, writeByteSize);

                    blnReturnValue = true;
                }
                catch (System.IO.IOException)
                {
                    /* nop */
                }
                catch (System.ObjectDisposedException)
                {
                    /* nop */
                }
                catch (System.InvalidOperationException)
                {
                    /* nop */
                }
            }

            return blnReturnValue;
        }
        #endregion --Helper--

        /// <summary>
        /// ＩＰアドレス、ポートを指定してサーバーとの接続を確立します。
        /// </summary>
        /// <param name="strIPAddress">ＩＰアドレス</param>
        /// <param name="intPort">ポート番号</param>
        /// <returns>Trueがセットされていれば正常、False：失敗</returns>
        public bool Listen(string strIPAddress, int intPort)
        {
            // Blocks the calling thread until a client connects; there is no overall timeout, and
            // the 10 ms WaitOne slices only repeat. Returns false, with mode NONE, for an
            // unparsable address (FormatException), an out-of-range port or a socket error.
            bool blnReturnValue = false;

            try
            {
                IPEndPoint ioEndPoint = new IPEndPoint(IPAddress.Parse(strIPAddress), intPort);

                // The event is created once and reset on later calls, so the signal from the
                // previous accept cannot end this wait early.
                if (null == _clsListenerDone)
                {
                    _clsListenerDone = new ManualResetEvent(false);
                }
                else
                {
                    _clsListenerDone.Reset();
                }

                //---------------------------
                //リッスンソケットインスタンス作成
                if (null == _clsListener)
                {
                    // The listener is built only on the first call and reused afterwards, so an
                    // address or port passed to a later call has no effect.
                    _clsListener = new TcpListener(ioEndPoint);
                }
                //---------------------------
                //クライアント通信するソケットインスタンス作成
                if (null != _clsSocket)
                {
                    // Drops the client of the previous exchange before accepting a new one.
                    _clsSocket.Close();
                    _clsSocket = null;
                }

                //---------------------------
                //リッスンと同期
                _clsListener.Start();
                // The listener is passed as state so the callback ends the accept on the same
                // instance.
                _clsListener.BeginAcceptTcpClient(new AsyncCallback(this.ListenerCallBack)
                    , _clsListener);
                do
                {
                    /* ListenerCallbackが実行され、_clsListenerDone.Set()が呼ばれるまで回る */
                } while (false == _clsListenerDone.WaitOne(_cLISTEN_CYCLE_TIME, true));

                blnReturnValue = true;
                _ConnTypeEnum = HTTPMethod.ConnectionType.SOCKET;
            }
            catch (System.Net.Sockets.SocketException)
            {
                _ConnTypeEnum = ConnectionType.NONE;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                _ConnTypeEnum = ConnectionType.NONE;
            }
            catch (System.FormatException)
            {
                _ConnTypeEnum = ConnectionType.NONE;
            }

            return blnReturnValue;
        }

        /// <summary>
        /// ＩＰアドレス、ポートを指定してサーバーとの接続を確立します。
        /// </summary>
        /// <param name="strIPAddress">ＩＰアドレス</param>
        /// <param name="intPort">ポート番号</param>
        /// <returns>Trueがセットされていれば正常、False：失敗</returns>
        public bool Connect(string strIPAddress, int intPort)
        {
            // Creates the request object only. No network traffic happens until Write or Read, so
            // a true result does not mean the server is reachable.
            bool blnReturnValue = false;
            string strURLAddress;

            //---------------------------
            //httpから始まっていたらそのままURLにする
            if (strIPAddress.StartsWith("http://") || strIPAddress.StartsWith("https://"))
            {
                strURLAddress = strIPAddress + ":" + intPort.ToString();
            }
            else
            {
                strURLAddress = "http://" + strIPAddress + ":" + intPort.ToString();
            }

            //---------------------------
            //リクエストインスタンス作成
            try
            {
                _clsWebRequest = (HttpWebRequest)WebRequest.Create(strURLAddress);
                // With KeepAlive off, the request asks for the connection to be closed after this
                // single exchange.
                _clsWebRequest.KeepAlive = false;
                _ConnTypeEnum = HTTPMethod.ConnectionType.HTTP;
                blnReturnValue = true;
            }
            catch (UriFormatException)
            {
                _ConnTypeEnum = ConnectionType.NONE;
                ApplicationLog.Info("Access Check", "http.Connect UriFormatException.");
            }

            return blnReturnValue;
        }

        /// <summary>
        /// サーバーからデータを取得します。
        /// </summary>
        public string Read()
        {
            // Stays null on any failure; a null or empty result is logged at the end.
            string strReturnValue = null;

            switch (_ConnTypeEnum)
            {
                case HTTPMethod.ConnectionType.SOCKET:                //TCP接続の場合
                    int intBodyStartIndex = 0;
                    int intContentLength = 0;

                    string[] strSeparator = { _cEndMarkDeim };

                    // Clears decoder state left by an earlier message, so stray partial bytes do
                    // not prefix this one.
                    _clsDecoder.Reset();
                    string strReceive = ReadSocket();

                    if (null != strReceive)
                    {
                        //1.ヘッダのエンドマーカ位置を求める//
                        intBodyStartIndex = strReceive.IndexOf(_cEndMark);

                        // The whole header must arrive in the first read; if the blank line is not
                        // in it, the method returns null.
                        if (0 <= intBodyStartIndex)                 //---検索成功
                        {
                            //2-1.ヘッダ部の文字列を切り出す//
                            string strHeader = strReceive.Substring(0, intBodyStartIndex);

                            //2-2."\r\n"で切り出したヘッダ部の文字列を配列にセットする//
                            string[] sockStrList = strHeader.Split(strSeparator, StringSplitOptions.RemoveEmptyEntries);

                            foreach (string sRecTmp in sockStrList)
                            {
                                // The header name is matched by case-sensitive prefix, so only a
                                // line starting with exactly "Content-Length" is used.
                                if (sRecTmp.Length >= HTTPMethod._cContenttLength.Length
                                        && sRecTmp.Substring(0, HTTPMethod._cContenttLength.Length) == HTTPMethod._cContenttLength)
                                {
                                    //更にContent-length:の:の位置を求める
                                    int intColonPosWork = sRecTmp.IndexOf(":") + _cContenttLengthColonLength;
                                    string clen = sRecTmp.Substring(intColonPosWork);
                                    // TryParse accepts the space after the colon. A missing,
                                    // unparsable or zero length leaves intContentLength at 0, and
                                    // the result stays null.
                                    int.TryParse(clen, out intContentLength);
                                    break;
                                }
                            }

                            //3.Content-Lengthの解析処理//
                            if (intContentLength > 0)
                            {
                                //切り出したヘッダの後ろから切り出して返却する//
                                strReturnValue = strReceive.Substring(intBodyStartIndex + _cEndMarkDeim.Length + _cEndMarkDeim.Length);

                                // Length is counted in UTF-8 bytes to match the header. Example:
                                // Content-Length 1500 with a 1024-byte first read, whose header
                                // takes 100 bytes including the blank line, leaves 924 body bytes.
                                // One more read follows, and any bytes past the stated length are
                                // kept rather than trimmed.
                                while (Encoding.UTF8.GetByteCount(strReturnValue) < intContentLength)
                                {
                                    strReceive = ReadSocket();

                                    if (strReceive == null)
                                    {
                                        //続きのデータが読み込めない場合は、返却値をクリアする
                                        strReturnValue = null;
                                        break;
                                    }

                                    //続きのデータを返却値に結合させる
                                    strReturnValue = strReturnValue + strReceive;
                                }
                            }
                        }
                    }//null != strReceive
                    break;
                case HTTPMethod.ConnectionType.HTTP:            //HTTP接続の場合

                    if (null != _clsWebRequest)
                    {
                        HttpWebResponse httpWebResponse;
                        Stream stmResStream;
                        int intReadCount;
                        byte[] readByte = new byte[HTTPMethod._cREAD_BUFFER_SIZE];

                        // The timeout covers GetResponse; a server that does not answer within 10
                        // seconds causes a WebException.
                        _clsWebRequest.Timeout = HTTPMethod._cREAD_TIMEOUT;

                        try
                        {
                            try
                            {
                                // GetResponse also throws WebException for error status codes such
                                // as 404 or 500, so those replies also yield null.
                                httpWebResponse = (HttpWebResponse)_clsWebRequest.GetResponse();
                            }
                            catch (WebException webEEx)
                            {
                                ApplicationLog.Info("Access Check", string.Format(
                                    "clsWebRequest.GetResponse()" + "\t" +
                                    "Message:{0}" + "\t" +
                                    "StackTrace:{1}" + "\t" +
                                    "Status:{2}",
                                    webEEx.Message,
                                    webEEx.StackTrace,
                                    webEEx.Status
                                    ));
                                // This break leaves the switch and skips the remaining steps, with
                                // strReturnValue still null.
                                break;
                            }

                            try
                            {
                                stmResStream = httpWebResponse.GetResponseStream();
                            }
                            catch (WebException webEEx)
                            {
                                ApplicationLog.Info("Access Check", string.Format(
                                    "Res.GetResponseStream()" + "\t" +
                                    "Message:{0}" + "\t" +
                                    "StackTrace:{1}" + "\t" +
                                    "Status:{2}",
                                    webEEx.Message,
                                    webEEx.StackTrace,
                                    webEEx.Status
                                    ));
                                break;
                            }

                            try
                            {
                                MemoryStream stmBody = new MemoryStream();
                                // Reads until the stream reports the end of the body, so the whole
                                // response is collected whatever its size.
                                while (0 < (intReadCount = stmResStream.Read(readByte, 0, HTTPMethod._cREAD_BUFFER_SIZE)))
                                {
                                    stmBody.Write(readByte, 0, intReadCount);
                                }
                                // From here readByte holds the full body rather than the 1024-byte
                                // buffer, and intReadCount holds its length.
                                readByte = stmBody.ToArray();
                                intReadCount = readByte.Length;
                            }
                            catch (Exception EEx)
                            {
                                ApplicationLog.Info("Access Check", string.Format(
                                    "Strm.Read()" + "\t" +
                                    "Message:{0}" + "\t" +
                                    "StackTrace:{1}",
                                    EEx.Message,
                                    EEx.StackTrace
                                    ));
                                break;
                            }

                            // The text is set before the close steps, so a failure while closing
                            // still returns the body.
                            strReturnValue = Encoding.UTF8.GetString(readByte, 0, intReadCount);

                            try
                            {
                                stmResStream.Close();
                            }
                            catch (Exception EEx)
                            {
                                ApplicationLog.Info("Access Check", string.Format(
                                    "Strm.Close()" + "\t" +
                                    "Message:{0}" + "\t" +
                                    "StackTrace:{1}",
                                    EEx.Message,
                                    EEx.StackTrace
                                    ));
                                break;
                            }

                            try
                            {
                                httpWebResponse.Close();
                            }
                            catch(WebException webEEx)
                            {
                                ApplicationLog.Info("Access Check", string.Format(
                                    "Res.Close()" + "\t" +
                                    "Message:{0}" + "\t" +
                                    "StackTrace:{1}" + "\t" +
                                    "Status:{2}",
                                    webEEx.Message,
                                    webEEx.StackTrace,
                                    webEEx.Status
                                    ));
                                break;
                            }
                        }
                        catch (WebException)
                        {
                            ApplicationLog.Info("Access Check", "http.Read  WebException occurred.");
                        }
                        catch (Exception)
                        {
                            ApplicationLog.Info("Access Check", "http.Read Exception occurred.");
                        }
                    }
                    break;
            }

            if (string.IsNullOrEmpty(strReturnValue))
            {
                ApplicationLog.Info("Access Check", "http.Read strReturnValue is NullOrEmpty.");
            }

            return strReturnValue;
        }
        /// <summary>
        /// サーバーへデータを送信します。
        /// </summary>
        /// <param name="strSendData">送信するデータ</param>
        /// <returns>Trueがセットされていれば正常、False：失敗</returns>
        public bool Write(string strSendData)
        {
            // Returns false for null data and, because neither case matches, when no setup call
            // has succeeded and the mode is NONE.
            bool blnReturnValue = false;

            if (null == strSendData)
            {
                return blnReturnValue;
            }

            string strHeader;

            switch (_ConnTypeEnum)
            {
                case HTTPMethod.ConnectionType.SOCKET:                //TCP接続の場合
                    //---------------------------
                    //HTTPヘッダー作成
                    strHeader = "HTTP/1.1 200 OK\r\n" +
                                "Content-Length: " + Encoding.UTF8.GetByteCount(strSendData) + "\r\n" +
                                "Content-Type: text/xml\r\n\r\n";

                    // In socket mode the reply to the client is an HTTP response whose
                    // Content-Length is the UTF-8 byte count, so the peer's length check matches.
                    // Example: a 10-character ASCII body gives "Content-Length: 10".
                    blnReturnValue = WriteSocket(strHeader + strSendData);
                    break;
                case HTTPMethod.ConnectionType.HTTP:            //HTTP接続の場合
                    if (null != _clsWebRequest)
                    {
                        // These must be set before GetRequestStream, which starts sending the
                        // request; the reply is then fetched by Read.
                        _clsWebRequest.ContentType = "text/xml";
                        _clsWebRequest.Method = "POST";

                        try
                        {
                            Stream StreamObj = _clsWebRequest.GetRequestStream();
                            string strReqXML = strSendData;
                            byte[] EncodedBuf = Encoding.UTF8.GetBytes(strReqXML);
                            StreamObj.Write(EncodedBuf, 0, EncodedBuf.Length);
                            StreamObj.Close();

                            blnReturnValue = true;
                        }
                        catch (WebException)
                        {
                            ApplicationLog.Info("Access Check", "http.Write WebException.");
                        }
                        catch (IOException)
                        {
                            ApplicationLog.Info("Access Check", "http.Write IOException.");
                        }
                        catch (System.ObjectDisposedException)
                        {
                            ApplicationLog.Info("Access Check", "http.Write ObjectDisposedException.");
                        }
                        catch (System.InvalidOperationException)
                        {
                            ApplicationLog.Info("Access Check", "http.Write InvalidOperationException.");
                        }
                        catch (Exception)
                        {
                            ApplicationLog.Info("Access Check", "http.Write Exception.");
                        }
                    }
                    break;
            }

            return blnReturnValue;
        }

        /// <summary>
        /// サーバーとの接続を消します。
        /// </summary>
        public void Close()
        {
            // Leaves the listener running and the mode unchanged. A later Listen reuses the
            // listener, and Read or Write after Close finds no socket or request and fails.
            if (null != _clsSocket)
            {
                _clsSocket.Close();
                _clsSocket = null;
            }

            if (null != _clsWebRequest)
            {
                // Abort cancels any request or response still pending on the web request.
                _clsWebRequest.Abort();
                _clsWebRequest = null;
            }
        }

        public void BadRequestSend()
        {
            // Acts only in socket mode. The 400 status line is sent without a body, and write
            // errors are ignored.
            if (_ConnTypeEnum == HTTPMethod.ConnectionType.SOCKET)
            {
                string strHeader = "HTTP/1.1 400 Bad Request\r\n\r\n";
                WriteSocket(strHeader);
            }
        }

        #region --Enum--
        /// <summary>
        /// NONE is the default value, so a new object fails Read and Write until Connect or Listen
        /// succeeds.
        /// </summary>
        private enum ConnectionType
        {
            NONE = 0,
            HTTP = 1,
            SOCKET = 2
        }
        #endregion
    }
}
