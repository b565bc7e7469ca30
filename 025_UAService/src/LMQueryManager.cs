/*
 * Answers outside account-status queries over HTTP in an endless loop, one request per pass. Each
 * pass listens, reads one request, parses it with OutsideXMLMethod, looks the account up in the
 * shared AccountTable, writes a query response and then closes the connection. An unregistered
 * account is answered as logged out rather than rejected. A failed read or parse gets a
 * bad-request reply instead.
 */
namespace UAService
{
    using System.Threading;

    /// <summary>
    /// LM問い合わせ制御クラス
    /// </summary>
    internal class LMQueryManager
    {
        /// <summary>
        /// アカウンタ情報管理表
        /// </summary>
        private AccountTable _clsAccountTable;

        /// <summary>
        /// スレッドサイクルタイム
        /// </summary>
        private int _intThreadCycleTime = UAService.LMQueryManagerCycleTime;

        /// <summary>
        /// 外系XML制御クラス
        /// </summary>
        private OutsideXMLMethod _clsOsXMLMethod = new OutsideXMLMethod();

        /// <summary>
        /// HTTP通信制御クラス
        /// </summary>
        private HTTPMethod _clsHTTPMethod = new HTTPMethod();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="clsAccTable">アカウント情報管理表クラス</param>
        public LMQueryManager(AccountTable clsAccTable)
        {
            // The table is supplied by the caller and may be shared. This class only reads it,
            // through its indexer.
            this._clsAccountTable = clsAccTable;
        }

        /// <summary>
        /// メインスレッド
        /// </summary>
        public void ThreadMain()
        {
            // 送信用文字列
            string strSend = null;

            // 受信用文字列
            string strRead = null;

            // リクエストデータ
            AccountInfoStruct ReqData = new AccountInfoStruct(null);

            // 検索結果データ
            AccountInfoStruct SearchData = new AccountInfoStruct(null);

            // メインループ
            while (true)
            {
                // HTTPサーバー起動を試みるが、失敗する場合はスレッドをSleepして再試行
                if (!_clsHTTPMethod.Listen(UAService.IPAddress, UAService.Port))
                {
                    // A failed Listen is logged and retried after one cycle time, with no limit on
                    // the number of attempts.
                    ApplicationLog.Error(this.ToString(), "Listener error");
                    Thread.Sleep(this._intThreadCycleTime);
                    continue;
                }

                strRead = _clsHTTPMethod.Read();
                if (strRead == null)
                {
                    // リクエスト受信失敗
                    _clsHTTPMethod.BadRequestSend();
                    _clsHTTPMethod.Close();
                    continue;
                }

                // 受信メッセージを解析
                ReqData = _clsOsXMLMethod.AnalyzeQueryRequest(strRead);
                // AnalyzeQueryRequest returns a null AccountName on any parse failure, and that is
                // the only failure test made here.
                if (ReqData.AccountName == null)
                {
                    // 解析失敗
                    _clsHTTPMethod.BadRequestSend();
                    _clsHTTPMethod.Close();
                    continue;
                }

                // 表を検索
                SearchData = this._clsAccountTable[ReqData];
                // A null AccountName from the table indexer is taken to mean the account is not
                // registered.
                if (SearchData.AccountName == null)
                {
                    // アカウント未登録
                    // アカウント名とモジュール名を外系から取得したものに置き換える
                    SearchData.AccountName = ReqData.AccountName;
                    SearchData.ModuleName = ReqData.ModuleName;
                    SearchData.Status = "10";   // ログアウト状態とする
                }

                // レスポンスを作成
                strSend = this._clsOsXMLMethod.MakeQueryResponse(SearchData);

                // 送信
                if (!_clsHTTPMethod.Write(strSend))
                {
                    ApplicationLog.Error(this.ToString(), "Send error");
                }

                // Close runs on every path except a failed Listen, so each pass serves exactly one
                // request.
                _clsHTTPMethod.Close();
            }
        }
    }
}
