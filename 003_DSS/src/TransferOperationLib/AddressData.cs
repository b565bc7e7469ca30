namespace DSS.TransferOperationLib
{
    /// <summary>
    /// AddressData
    /// </summary>
    public class AddressData
    {
        /// <summary>DispName</summary>
        private string dispName;

        /// <summary>EMailAddress</summary>
        private string eMailAddress;

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            // Display name, which may be null; it is set only through the property or the
            // two-argument constructor.
            get { return dispName; }
            set { dispName = value;}
        }

        /// <summary>
        /// Address
        /// </summary>
        public string Address
        {
            get { return eMailAddress; }
            set { eMailAddress = value; }
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public AddressData()
        {
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="mailAddress">メールアドレス</param>
        public AddressData(string mailAddress)
        {
            // Leaves the display name null.
            eMailAddress = mailAddress;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="mailAddress">メールアドレス</param>
        /// <param name="displayName">表示名</param>
        public AddressData(string mailAddress, string displayName)
        {
            eMailAddress = mailAddress;
            dispName = displayName;
        }
    }
}
