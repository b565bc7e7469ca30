/*
 * Keeps AddressData entries in a typed list built on CollectionBase. Both Add overloads append to
 * the inner list and return the new index, and the indexer casts entries back to AddressData.
 */
using System.Collections;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// AddressListクラス
    /// </summary>
    public class AddressList : System.Collections.CollectionBase
    {
        /// <summary>
        /// 処理結果を追加する
        /// </summary>
        /// <param name="addressData">addressData</param>
        /// <returns>要素を追加した位置を返す</returns>
        public int Add(AddressData addressData)
        {
            return base.List.Add(addressData);
        }

        /// <summary>
        /// メールアドレスから　addressDataを作成し　Listに追加する
        /// </summary>
        /// <param name="mailaddrsstr">メールアドレス</param>
        /// <returns>要素を追加した位置を返す</returns>
        public int Add(string mailaddrsstr)
        {
            // The string overload wraps only the address, so the new entry's Name stays null.
            AddressData tmpAddr = new AddressData(mailaddrsstr);
            return base.List.Add(tmpAddr);
        }

        public AddressData this[int index]
        {
            // The cast throws InvalidCastException if another type was stored through the untyped
            // IList that CollectionBase exposes.
            get { return (AddressData)base.List[index]; }
            set { base.List[index] = value; }
        }
    }
}
