/*
 * Wraps an XmlDocument for XPath-based reads and writes. getValue and the numeric getters return a
 * node's text or a fallback, setValue changes only nodes that already exist, and initNode creates
 * a missing element path one level at a time. The numeric getters build on getValue, so a missing
 * node, empty text and an unconvertible value all give the caller's default.
 */
using System;
using System.Xml;
using System.Text.RegularExpressions;

namespace DSS.UpdateManagerLibrary
{
	/// <summary>
	/// XML 파일을 다룸
	/// </summary>
	public class XMLDataReader
	{
		private XmlDocument _xml;			// XML 파일
		public XmlDocument XML 
		{
			get
			{
				return _xml;
			}
			set
			{
				_xml = value;
			}
		}
        public XMLDataReader(XmlDocument xml)
		{
            _xml = xml;
		}
        // 특정 경로의 값 받기
        public string getValue(string strTarget)
        {
            // Takes the first match; a missing node returns an empty string, the same as an empty
            // one.
            XmlNode xml = _xml.SelectSingleNode(strTarget);
            if (xml == null)
            {
                return string.Empty;
            }
            return xml.InnerText;
        }

		// 특정 경로의 노드들 받기
		public XmlNodeList getXmlNodes(string strTarget) 
		{
			return  _xml.SelectNodes(strTarget);
		}
		#region 새로추가
		public void setValue(string xpath, string value)
        {
            try
            {
                XmlNode xml = _xml.SelectSingleNode(xpath);
                // Missing nodes are left alone, and an exception such as one from an invalid XPath
                // is swallowed; call initNode first to create the path.
                if (xml != null)
                    xml.InnerText = value;
            }
            catch (Exception e) { }
        }

        public static XmlNode initNode(XmlDocument xmlDoc, string xpath)
        {
            // Returns the new element only when the path was missing; an existing path returns
            // null, as does a path whose element could not be created.
            if (xmlDoc.SelectSingleNode(xpath) == null)
            {
                string parent;
                string child;

                XPathToParentAndChild(xpath, out parent, out child);

                XmlNode childNode = null;
                XmlNode parentNode = null;

                if (parent.Length > 0)
                {
                    parentNode = xmlDoc.SelectSingleNode(parent);
                }
                else
                {
                    parentNode = xmlDoc;
                }

                if (parentNode == null && parent.Length != 0)
                {
                    // Recursion builds missing ancestors top-down. For "a/b/c" in an empty
                    // document, "a/b" leads to "a", which is appended to the document itself, then
                    // "b" under it, then "c".
                    parentNode = initNode(xmlDoc, parent);
                }

                if (parentNode != null && child.Length != 0)
                {
                    childNode = xmlDoc.CreateElement(child);
                    parentNode.AppendChild(childNode);
                }

                return childNode;
            }

            return null;
        }

        private static void XPathToParentAndChild(string xpath, out string parent, out string child)
        {
            // The greedy parent group takes everything before the last slash: "/config/item" gives
            // parent "/config" and child "item". "item" or "/item" does not match, so the parent
            // is empty and the trimmed name goes directly under the document.
            Match m = Regex.Match(xpath, "^(?<parent>.+)/(?<child>[^/]+)$");

            if (m.Success)
            {
                parent = m.Groups["parent"].Value;
                child = m.Groups["child"].Value;
            }
            else
            {
                parent = string.Empty;
                child = xpath.Trim('/');
            }
        }
        #endregion
        #region 수정 및 추가
        public int getIntValue(string xpath, int def)
        {
            string val = getValue(xpath);

            // A missing or empty node returns def without parsing. "12" gives 12, while "abc" or
            // an out-of-range number throws inside Convert and also returns def.
            if (val.Length == 0)
            {
                return def;
            }

            try
            {
                return Convert.ToInt32(val);
            }
            catch (Exception e) { }

            return def;
        }

        public long getLongValue(string xpath, long def)
        {
            string val = getValue(xpath);

            if (val.Length == 0)
            {
                return def;
            }

            try
            {
                return Convert.ToInt64(val);
            }
            catch (Exception e) { }

            return def;
        }
        #endregion
    }
}
