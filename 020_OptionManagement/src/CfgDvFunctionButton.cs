namespace OptionManagement
{
    //機能ボタン設定情報
    public class CfgDvFunctionButton
    {
        /// <summary>
        /// 機能ボタン F1, F2, F3
        /// </summary>
        public enum FuncBtn
        {
            /// <summary>
            /// Numbering starts at 1, so a default FuncBtn of 0 matches no named button.
            /// </summary>
            F1 = 1,
            F2,
            F3
        };

		/// <summary>
		/// 機能ボタン Class Param
		/// </summary>
		private FuncBtn _emButton;

		/// <summary>
		/// 機能ボタン F1, F2, F3
		/// </summary>
		public FuncBtn emButton
		{
			get { return _emButton; }
		}

		/// <summary>
		/// NEW (00 - FFFF)
		/// </summary>
		private uint _uiNew;

		/// <summary>
		/// NEW (00 - FFFF)
		/// </summary>
		public uint uiNew
		{
			get { return _uiNew; }
			set { _uiNew = value; }
		}

		/// <summary>
		/// Each command value has its own TransferValue; setting one never updates the other.
		/// </summary>
		private uint _uiNewTransferValue;

		public uint uiNewTransferValue
		{
			get { return _uiNewTransferValue; }
			set { _uiNewTransferValue = value; }
		}

		/// <summary>
		/// STOP (00 - FFFF)
		/// </summary>
		private uint _uiStop;

		/// <summary>
		/// STOP (00 - FFFF)
		/// </summary>
		public uint uiStop
		{
			get { return _uiStop; }
			set { _uiStop = value; }
		}

		private uint _uiStopTransferValue;

		public uint uiStopTransferValue
		{
			get { return _uiStopTransferValue; }
			set { _uiStopTransferValue = value; }
		}


		/// <summary>
		/// REC (00 - FFFF)
		/// </summary>
		private uint _uiRec;

		/// <summary>
		/// REC (00 - FFFF)
		/// </summary>
		public uint uiRec
		{
			get { return _uiRec; }
			set { _uiRec = value; }
		}

		private uint _uiRecTransferValue;

		public uint uiRecTransferValue
		{
			get { return _uiRecTransferValue; }
			set { _uiRecTransferValue = value; }
		}

		/// <summary>
		/// PLAY (00 - FFFF)
		/// </summary>
		private uint _uiPlay;

		/// <summary>
		/// PLAY (00 - FFFF)
		/// </summary>
		public uint uiPlay
		{
			get { return _uiPlay; }
			set { _uiPlay = value; }
		}

		private uint _uiPlayTransferValue;

		public uint uiPlayTransferValue
		{
			get { return _uiPlayTransferValue; }
			set { _uiPlayTransferValue = value; }
		}

        /// <summary>
        /// Any FuncBtn value is stored as given, including ones outside F1 to F3.
        /// </summary>
        public CfgDvFunctionButton(FuncBtn emButton)
        {
            _emButton = emButton;
        }
    }
}
