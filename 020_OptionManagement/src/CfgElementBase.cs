using System;
using System.Collections;
using System.Xml;

namespace OptionManagement
{
    /// <summary>
    /// グループ一括適用できる設定クラスの基底
    /// </summary>
    public class CfgElementBase : XmlData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CfgElementBase(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        /// <summary>
        /// 適用対象のプロパティ名と画面コントロール名の対応表
        /// 基底は空（適用対象なし）
        /// </summary>
        protected virtual Hashtable GetApplyItems()
        {
            return new Hashtable();
        }

        /// <summary>
        /// 適用元の値のうち、masterKey で選ばれた項目を反映する
        /// </summary>
        /// <param name="oSrc">適用元</param>
        /// <param name="masterKey">選択されたコントロール名</param>
        /// <returns>成否</returns>
        public virtual bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            return PropertysAccess.Merge(this, oSrc, masterKey, GetApplyItems());
        }
    }
}
