/*
 * Keeps two yes-or-no folder attributes, Encryption and Ownership, in a small XML file named
 * FolderAttr.xml inside a given folder. The constructor fixes the file path. Load clears both
 * flags and sets each one whose element it finds under /root/attribute. The properties change the
 * flags in memory only; Save writes them back through SaveXML as empty child elements. Delete
 * removes the file, and IsExist reports whether it is there.
 */
#region Using
using System;
using System.IO;
using System.Xml;

using System.Text;
#endregion

namespace DSS.FolderXMLLib
{
    public class FolderAttributeXml
    {
        protected const string xnameRoot = "root";
        protected const string xnameAttribute = "attribute";
        #region Attribute
        protected const string xnameEncrypt = "cryptical";
        protected const string xnameOwnership = "confidential";
        #endregion

        protected const string xpathAttribute = "/root/attribute";
        /// <summary>
        /// Number of write attempts in SaveXML; only an UnauthorizedAccessException leads to
        /// another attempt.
        /// </summary>
        protected const int maxRetry = 3;
        protected const string filename = "FolderAttr.xml";

        protected bool attrEncrypt;
        protected bool attrOwnership;
        protected string xmlPath = string.Empty;
        protected string xmlComment = "DssPlayer FolderAttributeXML";
        
        /// <summary>
        /// Trims whitespace and any trailing directory separators before appending the file name,
        /// so "Jobs\ " and "Jobs" both give Jobs\FolderAttr.xml on Windows. A null or empty path
        /// leaves xmlPath empty. IsExist is then false, Save returns false, Delete returns true,
        /// and Load returns true with both flags false.
        /// </summary>
        public FolderAttributeXml(string folderPath)
        {
            if (!string.IsNullOrEmpty(folderPath))
            {
                this.xmlPath = folderPath.Trim().TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + FolderAttributeXml.filename;
            }
        }
        #region Public Method
        public bool Load()
        {
            // Both flags are cleared before reading. A missing file therefore leaves both false,
            // and Load still returns true; an unreadable file makes Load return false.
            this.attrEncrypt = false;
            this.attrOwnership = false;

            if (this.IsExist)
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    // Without a resolver the loader does not fetch any DTD or other external
                    // resource the file refers to.
                    document.XmlResolver = null;
                    document.Load(this.xmlPath);

                    XmlNode attributeNode;
                    attributeNode = document.SelectSingleNode(FolderAttributeXml.xpathAttribute);

                    // Only element names count. Text and attributes are ignored, names are
                    // compared after lowercasing, and a repeated or unknown element changes
                    // nothing more.
                    if (attributeNode != null && attributeNode.ChildNodes != null)
                    {
                        int count = attributeNode.ChildNodes.Count;
                        for (int i = 0; i < count; ++i)
                        {
                            XmlNode node = attributeNode.ChildNodes.Item(i);
                            if (node != null)
                            {
                                if (node.Name.ToLower() == FolderAttributeXml.xnameEncrypt)
                                {
                                    this.attrEncrypt = true;
                                }
                                else if (node.Name.ToLower() == FolderAttributeXml.xnameOwnership)
                                {
                                    this.attrOwnership = true;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // A parse or read failure returns false; each flag keeps what was set before
                    // the failure, which is false for any not yet found.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a new document from the current flags on every call, so a cleared flag has no
        /// element in the written file. Returns false for an empty path or for any exception while
        /// building or writing.
        /// </summary>
        public bool Save()
        {
            bool rc = false;
            if (string.IsNullOrEmpty(this.xmlPath)) return false;

            try
            {
                XmlDocument document = new XmlDocument();
                XmlDeclaration declare = document.CreateXmlDeclaration("1.0", null, null);
                document.AppendChild(declare);
                
                XmlComment xmlComment = document.CreateComment(this.xmlComment);
                document.AppendChild(xmlComment);

                XmlElement root = document.CreateElement(FolderAttributeXml.xnameRoot);
                document.AppendChild(root);

                XmlElement attributeNode = document.CreateElement(FolderAttributeXml.xnameAttribute);
                root.AppendChild(attributeNode);

                if (this.attrEncrypt)
                {
                    XmlElement attributeChild = document.CreateElement(FolderAttributeXml.xnameEncrypt);
                    attributeNode.AppendChild(attributeChild);
                }

                if (this.attrOwnership)
                {
                    XmlElement attributeChild = document.CreateElement(FolderAttributeXml.xnameOwnership);
                    attributeNode.AppendChild(attributeChild);
                }

                rc = this.SaveXML(document, this.xmlPath);
            }
            catch (Exception)
            {
            }
            return rc;
        }

        public bool Delete()
        {
            // A file that is already missing counts as deleted.
            if (!this.IsExist) return true;

            bool rc = false;
            try
            {
                File.Delete(this.xmlPath);
                rc = true;
            }
            catch (Exception)
            {
            }
            return rc;
        }
        #endregion

        #region Properties
        public bool Encryption
        {
            get { return this.attrEncrypt; }
            set
            {
                this.attrEncrypt = value;
            }
        }
        public bool Ownership
        {
            get { return this.attrOwnership; }
            set
            {
                this.attrOwnership = value;
            }
        }

        /// <summary>
        /// Any exception during the check is swallowed and reads as false.
        /// </summary>
        public bool IsExist
        {
            get
            {
            bool rc = false;
                try
                {
                    if (!string.IsNullOrEmpty(this.xmlPath))
                    {
                        rc = File.Exists(this.xmlPath);
                    }
                }
                catch (Exception)
                {
                }
                return rc;
            }
        }
        #endregion

        /// <summary>
        /// Writes the document to path as indented UTF-8, with two spaces per level.
        /// </summary>
        protected bool SaveXML(XmlDocument document, string path)
        {
            if (document == null || string.IsNullOrEmpty(path)) return false;

            XmlTextWriter stream = null;
            bool rc = false;

            for (int retry = 0; retry < FolderAttributeXml.maxRetry; ++retry)
            {
                try
                {
                    string text = document.InnerXml;
                    // When the markup ends with '>', a CRLF whitespace node is appended to the
                    // document before writing. Save always supplies at least the declaration, so
                    // the text is never empty here.
                    if (text[text.Length - 1] == '>')
                    {
                        XmlWhitespace whitespace = document.CreateWhitespace("\r\n");
                        document.AppendChild(whitespace);
                    }
                    
                    stream = new XmlTextWriter(path, Encoding.UTF8);
                    stream.Formatting = Formatting.Indented;
                    stream.IndentChar = ' ';
                    stream.Indentation = 2;
                    document.WriteTo(stream);

                    rc = true;
                }
                catch (UnauthorizedAccessException)
                {
                    // On access denied the loop waits 25 ms and tries again, up to maxRetry
                    // attempts in all. Any other exception ends the loop with false; success ends
                    // it at the break.
                    System.Threading.Thread.Sleep(25);
                    continue;
                }
                catch (Exception)
                {
                }
                break;
            }

            // The writer is closed once after the loop, which flushes the written XML to the file.
            if (stream != null)
            {
                stream.Close();
            }

            return rc;
        }
    }
}
