/*
 * Tracks progress for send and receive work, and provides a facade that forwards transfer
 * lifecycle calls to a TransferOperationExec instance it creates. At construction the facade
 * subscribes to the option manager's data-change event, so option edits reach the executor through
 * SetNewProperty. Initialize, start, stop and terminate calls pass straight through and return the
 * executor's TransferResult. IsProcessing combines the executor's send and receive flags. A static
 * helper maps the provider string returned for a MAPI profile to a MAPIProtocol value.
 */
using enumSystemType = DSS.FileOperationLib.SystemType;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 送受信時の進捗状況 
    /// </summary>
    public class SendReceiveStatus
    {
        /// <summary>送受信ファイルの合計数</summary>
        private int total = 0;
        /// <summary>処理が終了した送受信ファイル数</summary>
        private int procesing = 0;

        /// <summary>送受信の進捗情報</summary>
        private int progress = 0; // 進捗

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        public SendReceiveStatus()
        {
            total = 0;
            procesing = 0;
            progress = 0;
        }

        /// <summary>
        /// 各プロパティを初期化します。
        /// </summary>
        public void Clear()
        {
            total = 0;
            procesing = 0;
            progress = 0;
        }

        /// <summary>
        /// Processingを1つ増やした後に、Progressの再計算を行います。
        /// </summary>
        public void Increment()
        {
            // Processing is raised before the percentage is recomputed, so with Total 4, three
            // calls starting from zero give 75.
            procesing++;
            UpdateProgress();
        }

        #region Properties
        /// <summary> 
        /// 送受信ファイルの合計数を取得もしくは設定します。
        /// </summary>
        public int Total
        {
            get { return total; }
            // Setting Total or Processing does not refresh the cached progress; only Increment,
            // UpdateProgress or GetProgress recompute it.
            set { total = value; } 
        }
        /// <summary>
        /// 処理が終了した送受信ファイルの数を取得もしくは設定します。
        /// </summary>
        public int Processing
        {
            get { return procesing; }
            set { procesing = value; }
        }
        #endregion Properties       
        
        #region ProgressRelated
        /// <summary>
        /// 送受信の進捗情報を取得します
        /// </summary>
        /// <returns>送受信の進捗情報(0～100)</returns>
        public int GetProgress()
        {
            // Recalculation happens only while the cached value is below 100. Once it reaches 100,
            // by computation or by UpdateMaxProgress, later reads return 100 even if Total or
            // Processing change.
            if (progress < 100)
            {
                // A zero Total yields 0 instead of dividing by zero; otherwise integer division
                // truncates, so 2 of 3 gives 66.
                if (total != 0)
                    progress = (procesing * 100) / total;
                else
                    progress = 0;
            }
            // Clamps values above 100 to 100, such as Processing 5 of Total 4, which computes to
            // 125.
            progress = (100 < progress) ? 100 : progress;
            return progress;
        }

        /// <summary>
        /// 送受信の進捗状況を処理済み数と合計数をもとに計算して progress メンバに格納します。
        /// </summary>
        public void UpdateProgress()
        {
            // Unlike GetProgress, this always recomputes and does not clamp, so Processing above
            // Total leaves a value over 100 until GetProgress is called.
            if (total != 0)
                progress = (procesing * 100) / total;
            else
                progress = 0;
        }

        /// <summary>
        /// 送受信の進捗状況に100%を格納します。
        /// </summary>
        public void UpdateMaxProgress()
        {
            // Forces completion; GetProgress then skips recalculation and keeps returning 100
            // until Clear or UpdateProgress lowers the value.
            progress = 100;
        }
        #endregion ProgressRelated
    }

    /// <summary>
    /// 送受信処理の窓口
    /// </summary>
    public class TransferOperation
    {
        /// <summary>送受信処理の実体</summary>
        private TransferOperationExec m_TransferOperation;
        /// <summary>アドレス帳へのアクセス</summary>
        private AddressListAccess m_AddressListAccess;

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        public TransferOperation(OptionManagement.OptionManager optionManger)
        {
            m_TransferOperation = new TransferOperationExec();
            m_AddressListAccess = new AddressListAccess(optionManger);
            // Every data-change event raised by the option manager is passed to the executor
            // through CfgFdFolder.
            optionManger.evtDataChangeEvent += new OptionManagement.OptionManager.DataChangeEventHandler(CfgFdFolder);
        }

        /// <summary>
        /// 送受信処理を初期化します。
        /// </summary>
        public TransferResult Initialize(OptionManagement.ModuleType moduleType, enumSystemType systemType, OptionManagement.OptionManager optionManager, out TransferOperationExec transferopeInstance)
        {
            // The executor is also handed back through the out parameter, so callers can reach
            // TransferOperationExec directly as well as through this facade.
            return m_TransferOperation.Initialize(moduleType, systemType, optionManager, out transferopeInstance);
        }

        /// <summary>
        /// 送受信処理を終了します。
        /// </summary>
        public TransferResult Terminate(TransferMode mode)
        {
            return m_TransferOperation.Terminate(mode);
        }

        /// <summary>
        /// 送受信処理を開始します。
        /// </summary>
        public TransferResult StartTransferOperation(TransferMode mode)
        {
            return m_TransferOperation.StartTransferOperation(mode);
        }

        /// <summary>
        /// 送受信処理を停止します。
        /// </summary>
        public TransferResult StopTransferOperation(TransferMode mode)
        {
            return m_TransferOperation.StopTransferOperation(mode);
        }

        /// <summary>
        /// 送信中もしくは受信中であるかを取得します。
        /// </summary>
        public bool IsProcessing
        {
            get
            {
                bool processing = false;
                // True when either direction is active; both flags come from the executor.
                if (m_TransferOperation.IsSendStatus || m_TransferOperation.IsReceiveStatus)
                {
                    processing = true;
                }
                return processing;
            }
        }

        /// <summary>
        /// プロファイルの MAPI プロトコルを判別します。
        /// </summary>
        public static TransferResult DiscriminateMAPIProtocol(string profileName, out MAPIProtocol protocol)
        {
            DSSLogger.IDssLog log = DSSLogger.LogManager.GetFileLogger(DSSLogger.ComponentType.TransferOperation);
            TransferResult result = TransferResult.Success;
            protocol = MAPIProtocol.InitialValue;
            string mapiProtocol = string.Empty;

            // A null or empty profile name is logged and rejected before the provider lookup,
            // leaving protocol at InitialValue.
            if (string.IsNullOrEmpty(profileName))
            {
                log.Warn("TransferOperation", "DiscriminateMAPIProtocol", "Given parameter is null or empty.");
                return TransferResult.Error;
            }

            mapiProtocol = Mail.MapiProtocol.GetMapiProtocol(profileName);
            // An empty provider string returns Error without logging, and protocol stays at
            // InitialValue.
            if (string.IsNullOrEmpty(mapiProtocol))
            {
                result = TransferResult.Error;
            }
            else
            {
                // Provider strings are matched exactly and case-sensitively; two different strings
                // both map to InternetEmail.
                switch (mapiProtocol)
                {
                    case "MSEMS":
                        protocol = MAPIProtocol.ExchangeServer;
                        break;
                    case "MSUPST MS":
                        protocol = MAPIProtocol.InternetEmail;
                        break;
                    case "MSPST MS":
                        protocol = MAPIProtocol.InternetEmail;
                        break;
                    case "NOTES":
                        protocol = MAPIProtocol.Notes;
                        break;
                    case "GWMS":
                        protocol = MAPIProtocol.GroupWise;
                        break;
                    // Any other string is logged and yields ErrorValue, so callers can tell an
                    // unrecognised provider apart from an empty lookup or bad input.
                    default:
                        log.Warn("TransferOperation", "DiscriminateMAPIProtocol", "Unexpected Mapi-Protocol-type:" + mapiProtocol + " has returned.");
                        result = TransferResult.Error;
                        protocol = MAPIProtocol.ErrorValue;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// オプション変更時に新しい設定を反映します。
        /// </summary>
        public void CfgFdFolder(object sender, OptionManagement.OptionManagerEventArgs e)
        {
            // Public so that it can serve as the event handler registered in the constructor; the
            // arguments go to SetNewProperty unchanged.
            m_TransferOperation.SetNewProperty(e);
        }
    }
}
