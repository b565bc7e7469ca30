/*
 * Keeps two string lists, comments and folder names, in step with the CommentList and
 * FolderNameList elements of an option document. Each getter rebuilds its cached ArrayList from
 * the current XML on every read. Each setter replaces the list element's children from the given
 * list and hands the node to setXmlNode. The same ArrayList instance is returned on every read, so
 * a reference a caller holds is emptied and refilled by the next get.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
    public class CfgDvElmtTemplate : CfgDvElement
    {
        #region Define

        //--------------------------------------------------
        // ノードのXPath
        //--------------------------------------------------
        /// <summary>[コメントリスト]ノード</summary>
        private const string strCommentListXPath = @"/Element/CommentList";
        /// <summary>[コメント]ノード</summary>
        private const string strCommentXPath = @"/Element/CommentList/Comment";
        /// <summary>[フォルダ名リスト]ノード</summary>
        private const string strFolderNameListXPath = @"/Element/FolderNameList";
        /// <summary>[フォルダ名]ノード</summary>
        private const string strFolderNameXPath = @"/Element/FolderNameList/FolderName";

        //--------------------------------------------------
        // ノードの属性ToXPath
        //--------------------------------------------------
        /// <summary>[コメント]ノード</summary>
        private const string strTagComment = @"Comment";
        /// <summary>[フォルダ名]ノード</summary>
        private const string strTagFolderName = "FolderName";

        #endregion
        #region Member

        /// <summary>
        /// Cache behind arrCommentList. A set replaces it with the caller's list, and each get
        /// clears and refills whatever object it holds at that moment.
        /// </summary>
        private ArrayList _arrCommentList = new ArrayList();
        private ArrayList _arrFolderNameList = new ArrayList();

        #endregion
        #region Property

        public ArrayList arrCommentList
        {
            get
            {
                // Clearing first keeps repeated reads from piling up duplicate entries.
                this._arrCommentList.Clear(); // ゼロリセット
                XmlNodeList nl = getXmlNodes(strCommentXPath);
                foreach (XmlNode n in nl)
                {
                    string strItem = String.Empty;
                    // Comment elements with empty text are skipped, so writing ["a", ""] and
                    // reading it back gives ["a"].
                    if (!String.IsNullOrEmpty(n.InnerText))
                    {
                        strItem = n.InnerText;
                        this._arrCommentList.Add(strItem);
                    }
                }
                return this._arrCommentList;
            }
            set
            {
                this._arrCommentList = value;

                XmlElement xeItem;

                // OwnerDocument is read before removeChild, which takes the node by ref and so may
                // reassign the variable.
                XmlNode newDoc = getXmlNode(strCommentListXPath);
                XmlDocument ownerDoc = newDoc.OwnerDocument;
                removeChild(ref newDoc);
                // The foreach casts every item to string, so a list holding other types throws
                // InvalidCastException. New elements are created by ownerDoc because AppendChild
                // rejects nodes created by a different document.
                foreach (string strItem in this._arrCommentList)
                {
                    xeItem = ownerDoc.CreateElement(strTagComment);
                    xeItem.InnerText = strItem;
                    newDoc.AppendChild(xeItem);
                }
                setXmlNode(strCommentListXPath, newDoc);
            }
        }

        public ArrayList arrFolderNameList
        {
            get
            {
                // Same rebuild as the comment getter, applied to FolderName elements.
                this._arrFolderNameList.Clear(); // ゼロリセット
                XmlNodeList nl = getXmlNodes(strFolderNameXPath);
                foreach (XmlNode n in nl)
                {
                    string strItem = String.Empty;
                    // Empty folder names are dropped on read, just as empty comments are.
                    if (!String.IsNullOrEmpty(n.InnerText))
                    {
                        strItem = n.InnerText;
                        this._arrFolderNameList.Add(strItem);
                    }
                }
                return this._arrFolderNameList;
            }
            set
            {
                this._arrFolderNameList = value;

                XmlElement xeItem;

                // Same rewrite as the comment setter, writing FolderName elements under
                // FolderNameList.
                XmlNode newDoc = getXmlNode(strFolderNameListXPath);
                XmlDocument ownerDoc = newDoc.OwnerDocument;
                removeChild(ref newDoc);
                foreach (string strItem in this._arrFolderNameList)
                {
                    xeItem = ownerDoc.CreateElement(strTagFolderName);
                    xeItem.InnerText = strItem;
                    newDoc.AppendChild(xeItem);
                }
                setXmlNode(strFolderNameListXPath, newDoc);
            }
        }

        #endregion

        #region Constructor/Destructor

        public CfgDvElmtTemplate(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        #endregion

    }
}
