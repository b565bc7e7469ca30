/*
 * Compares two XML nodes or two whole XML documents and records where they differ as path strings
 * in the public arrXPath list. The node comparison walks both trees side by side, pairing children
 * by index. The document comparison takes each element of the first document and looks it up in
 * the second by an XPath built from element names, the type, id and name attributes, or the
 * position among siblings with the same name, then recurses. At each level the element's name and
 * its matching attributes are prefixed to the paths its children added, so an entry grows from the
 * differing node up toward the root. Both Compare overloads return only 0 or 1.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Collections.Generic;

namespace OptionManagement
{
    public class XmlComparer : IComparer<XmlNode>
    {
        /// <summary>
        /// Each entry describes one difference. The two-node Compare empties the list first, but
        /// the document Compare only appends, so entries from earlier document comparisons stay
        /// until the list is cleared.
        /// </summary>
        public ArrayList arrXPath = new ArrayList();

        /// <summary>
        /// The result is only 0 (equal) or 1 (different), so it gives no order usable for sorting.
        /// Afterwards arrXPath holds only the paths from this comparison.
        /// </summary>
        public int Compare(XmlNode x, XmlNode y)
        {
            arrXPath.Clear();
            return CompareNode(x, y);
        }

        /// <summary>
        /// Identical OuterXml returns 0 at once and adds nothing. Otherwise the walk starts at the
        /// first document's root element with the relative path of its name, for example
        /// "RootFolder", which SelectSingleNode resolves to the second document's root.
        /// </summary>
        public int Compare(XmlDocument xmlDoc1, XmlDocument xmlDoc2)
        {
            if (xmlDoc1.OuterXml == xmlDoc2.OuterXml)
            {
                return 0;
            }

            XmlNode xmlNode1 = xmlDoc1.DocumentElement;
            int countBefore = arrXPath.Count;
            int result = this.CompareNode(xmlNode1, xmlNode1.Name, xmlDoc2);
            // A node missing from the second document is recorded but returns 0, so a longer list
            // also counts as a difference. For example, one missing element leaves result at 0 but
            // Count one higher, so the method returns 1. Elements that only the second document
            // has are found only where a matched parent has more children there.
            return (result != 0 || arrXPath.Count > countBefore) ? 1 : 0;
        }

        /// <summary>
        /// Picks the quoting that keeps the value inside one XPath literal. Single quotes are used
        /// if the value has no ', double quotes if it has no ", and otherwise concat is built. For
        /// example, a'b"c becomes concat('a', "'", 'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value.IndexOf('\'') < 0) return "'" + value + "'";
            if (value.IndexOf('"') < 0) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        /// <summary>
        /// Child i of node1 is paired with child i of node2, so one inserted child shifts every
        /// later pair and reports each of them. Each difference adds one entry, which the caller
        /// then prefixes with its own step.
        /// </summary>
        private int CompareNode(XmlNode node1, XmlNode node2)
        {
            int compareResult = 0;

            if (string.Compare(node1.OuterXml, node2.OuterXml) == 0)
            {
                return 0;
            }

            // For a text node, Value is its text; for an element it is null, and two nulls compare
            // as equal. So this check reports differing text, or text paired with an element. The
            // entry is empty and the ancestors supply the whole path.
            if ((node1.FirstChild == null) || (node2.FirstChild == null))
            {
                //	ノードに子ノードがない場合（テキストノード）で、node1とnode2が異なる場合は
                if (string.Compare(node1.Value, node2.Value) != 0)
                {
                    arrXPath.Add(string.Empty);
                    return 1;
                }
            }

            if (string.Compare(node1.Name, node2.Name) != 0)
            {
                arrXPath.Add("/" + node1.Name);
                return 1;
            }

            //	属性数の多いほうから比較する
            XmlNamedNodeMap AttribMapA, AttribMapB;
            bool bIsCompareA = true;
            bool bIsSame = false;
            string strAttribute = string.Empty;
            // The map with more attributes drives the loop, so an attribute that only one side has
            // is found either way. For example, node1 with a and b against node2 with only a gives
            // the entry "/Name/@b". When node2 has more attributes, the entry names only the
            // element.
            if (node1.Attributes.Count >= node2.Attributes.Count)
            {
                AttribMapA = node1.Attributes;
                AttribMapB = node2.Attributes;
            }
            else
            {
                AttribMapA = node2.Attributes;
                AttribMapB = node1.Attributes;
                bIsCompareA = false;
            }

            foreach (XmlNode attribA in AttribMapA)
            {
                bIsSame = false;
                foreach (XmlNode attribB in AttribMapB)
                {
                    if (attribA.Name == attribB.Name && attribA.Value == attribB.Value)
                    {
                        bIsSame = true;
                        break;
                    }
                }
                if (bIsSame)
                {
                    strAttribute += "[@" + attribA.Name + "='" + attribA.Value + "']";
                }
                else
                {
                    if (!bIsCompareA)
                    {
                        arrXPath.Add("/" + node1.Name);
                    }
                    else
                    {
                        arrXPath.Add("/" + node1.Name + "/@" + attribA.Name);
                    }
                    compareResult = 1;
                }
            }

            // strAttribute becomes this level's step, for example "/Item[@id='3']", and is used as
            // the prefix for every entry the children add.
            strAttribute = "/" + node2.Name + strAttribute;

            // When either side is a leaf, its concatenated InnerText decides. For example,
            // <v>1</v> against <v>2</v> records "/v" and stops here without walking the children.
            if (!node1.HasChildNodes || !node2.HasChildNodes)
            {
                //	ノードに子ノードがない場合
                if (string.Compare(node1.InnerText, node2.InnerText) != 0)
                {
                    arrXPath.Add(strAttribute);
                    return 1;
                }
            }

            //	子ノードの比較
            XmlNodeList childs1 = node1.ChildNodes;
            XmlNodeList childs2 = node2.ChildNodes;

            // XmlNodeList's indexer returns null past the end of the list, so up to the larger
            // count one side may be null; that marks an extra child.
            int nChildsCnt = Math.Max(childs1.Count, childs2.Count);
            for (int i = 0; i < nChildsCnt; i++)
            {
                if ((childs1[i] != null) && (childs2[i] != null))
                {
                    int intCountNow = arrXPath.Count;
                    int compChildResult = CompareNode(childs1[i], childs2[i]);
                    if (compChildResult != 0)
                    {
                        // The start index works out to intCountNow, so only the entries added by
                        // this child's call get the prefix. For example, with Count 2 before the
                        // call and 4 after, entries 2 and 3 gain strAttribute.
                        for (int j = arrXPath.Count - (arrXPath.Count - intCountNow); j < arrXPath.Count; j++)
                        {
                            arrXPath[j] = strAttribute + arrXPath[j];
                        }
                        compareResult = 1;
                    }
                }
                else
                {
                    if (childs1[i] != null)
                    {
                        // An extra child of node1 is recorded with all its attributes as an
                        // and-joined predicate, for example /Item[@id='3' and @type='a']. An extra
                        // text or comment child has no Attributes and adds no entry, but the
                        // result is still 1.
                        if (childs1[i].Attributes != null)
                        {
                            XmlNamedNodeMap atrrMap = childs1[i].Attributes;
                            StringBuilder sbAtrribute = new StringBuilder("/");
                            sbAtrribute.Append(childs1[i].LocalName);
                            sbAtrribute.Append("[");
                            bool flag = true;
                            foreach (XmlNode atrr in atrrMap)
                            {
                                if (!flag)
                                {
                                    sbAtrribute.Append(" and ");
                                }
                                else
                                {
                                    flag = false;
                                }
                                sbAtrribute.Append("@");
                                sbAtrribute.Append(atrr.Name);
                                sbAtrribute.Append("='");
                                sbAtrribute.Append(atrr.Value);
                                sbAtrribute.Append("'");
                            }
                            sbAtrribute.Append("]");
                            arrXPath.Add(strAttribute + sbAtrribute.ToString());
                        }
                    }
                    else
                    {
                        // An extra child of node2 is recorded only as this level's step.
                        arrXPath.Add(strAttribute);
                    }
                    compareResult = 1;
                }
            }

            if (nChildsCnt == 0)
            {
                if (childs1.Count != 0 || childs2.Count != 0)
                {
                    arrXPath.Add(strAttribute);
                    return 1;
                }
            }

            return compareResult;
        }

        /// <summary>
        /// Looks up xmlNode in xmlDoc by an XPath built from the element names and the type, id and
        /// name attributes, or the position among same-named siblings that have none of them. Any
        /// other attribute does not affect which node is matched.
        /// </summary>
        private int CompareNode(XmlNode xmlNode, string strXPath, XmlDocument xmlDoc)
        {
            int compareResult = 0;

            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute att in xmlNode.Attributes)
                {
                    // Only these three attributes identify an element. Values are written as
                    // XPath literals so that any quote characters stay inside the predicate.
                    if (att.Name == "type" || att.Name == "id" || att.Name == "name")
                    {
                        strXPath += "[@" + att.Name + "=" + ToXPathLiteral(att.Value) + "]";
                    }
                }
            }
            // Siblings of the same name that none of these attributes tells apart are matched by
            // their position among them.
            if (!strXPath.EndsWith("]") && xmlNode.ParentNode != null)
            {
                // For example, with three Item siblings that have none of those attributes, the
                // second gets Item[2], while a lone Item gets no index. The position is counted in
                // the first document and then applied to the second.
                int count = 0, position = 0;
                foreach (XmlNode sibling in xmlNode.ParentNode.ChildNodes)
                {
                    if (sibling.Name == xmlNode.Name)
                    {
                        count++;
                        if (sibling == xmlNode)
                        {
                            position = count;
                        }
                    }
                }
                if (count > 1)
                {
                    strXPath += "[" + position + "]";
                }
            }

            // strXPath is relative and carries every ancestor's predicates, for example
            // "RootFolder/Dictation[@id='1']".
            XmlNode targetNode = xmlDoc.SelectSingleNode(strXPath);
            if (targetNode == null)
            {
                // A missing counterpart is recorded with its full path and returns 0, so the
                // parent does not prefix it. Compare(XmlDocument) notices it because the list has
                // grown.
                arrXPath.Add(strXPath);
                return 0;
            }

            if (string.Compare(xmlNode.OuterXml, targetNode.OuterXml) == 0)
            {
                return 0;
            }

            if ((xmlNode.FirstChild == null) || (targetNode.FirstChild == null))
            {
                //	ノードに子ノードがない場合（テキストノード）で、node1とnode2が異なる場合は
                if (string.Compare(xmlNode.Value, targetNode.Value) != 0)
                {
                    arrXPath.Add(String.Empty);
                    return 1;
                }
            }

            if (string.Compare(xmlNode.Name, targetNode.Name) != 0)
            {
                arrXPath.Add("/" + xmlNode.Name);
                return 1;
            }

            // Any exception raised from here on ends this node's comparison and keeps the entries
            // and result gathered so far.
            try
            {
                //	属性数の多いほうから比較する
                XmlNamedNodeMap AttribMapA, AttribMapB;
                bool bIsCompareA = true;
                bool bIsSame = false;
                string strAttribute = string.Empty;
                if (xmlNode.Attributes.Count >= targetNode.Attributes.Count)
                {
                    AttribMapA = xmlNode.Attributes;
                    AttribMapB = targetNode.Attributes;
                }
                else
                {
                    AttribMapA = targetNode.Attributes;
                    AttribMapB = xmlNode.Attributes;
                    bIsCompareA = false;
                }

                foreach (XmlNode attribA in AttribMapA)
                {
                    bIsSame = false;
                    foreach (XmlNode attribB in AttribMapB)
                    {
                        if (attribA.Name == attribB.Name && attribA.Value == attribB.Value)
                        {
                            bIsSame = true;
                            break;
                        }
                    }
                    if (bIsSame)
                    {
                        strAttribute += "[@" + attribA.Name + "='" + attribA.Value + "']";
                    }
                    else
                    {
                        if (!bIsCompareA)
                        {
                            arrXPath.Add("/" + xmlNode.Name);
                        }
                        else
                        {
                            arrXPath.Add("/" + xmlNode.Name + "/@" + attribA.Name);
                        }
                        compareResult = 1;
                    }
                }

                strAttribute = "/" + targetNode.Name + strAttribute;

                if (!xmlNode.HasChildNodes || !targetNode.HasChildNodes)
                {
                    if (string.Compare(xmlNode.InnerText, targetNode.InnerText) != 0)
                    {
                        arrXPath.Add(strAttribute);
                        return 1;
                    }
                }

                XmlNodeList childs1 = xmlNode.ChildNodes;
                XmlNodeList childs2 = targetNode.ChildNodes;

                int nChildsCnt = Math.Max(childs1.Count, childs2.Count);
                for (int i = 0; i < nChildsCnt; i++)
                {
                    if ((childs1[i] != null) && (childs2[i] != null))
                    {
                        int intCountNow = arrXPath.Count;
                        //comment
                        if (childs1[i].Name.ToLower() == ("#comment"))
                        {
                            continue;
                        }
                        else if (childs1[i].Name.ToLower() == ("#text"))
                        {
                            //child is text
                            if (xmlNode.InnerXml != targetNode.InnerXml)
                            {
                                arrXPath.Add(strAttribute);
                                return 1;
                            }
                        }
                        else
                        {
                            // Element children are looked up by path in the second document
                            // instead of being paired by index, so reordered siblings that carry
                            // type, id or name still find their match.
                            int compChildResult = CompareNode(childs1[i], strXPath + "/" + childs1[i].Name, xmlDoc);
                            if (compChildResult != 0)
                            {
                                for (int j = arrXPath.Count - (arrXPath.Count - intCountNow); j < arrXPath.Count; j++)
                                {
                                    arrXPath[j] = strAttribute + arrXPath[j];
                                }
                                compareResult = 1;
                            }
                        }

                    }
                    else
                    {
                        if (childs1[i] != null)
                        {
                            if (childs1[i].Attributes != null)
                            {
                                XmlNamedNodeMap atrrMap = childs1[i].Attributes;
                                StringBuilder sbAtrribute = new StringBuilder("/");
                                sbAtrribute.Append(childs1[i].LocalName);
                                sbAtrribute.Append("[");
                                bool flag = true;
                                foreach (XmlNode atrr in atrrMap)
                                {
                                    if (!flag)
                                    {
                                        sbAtrribute.Append(" and ");
                                    }
                                    else
                                    {
                                        flag = false;
                                    }
                                    sbAtrribute.Append("@");
                                    sbAtrribute.Append(atrr.Name);
                                    sbAtrribute.Append("='");
                                    sbAtrribute.Append(atrr.Value);
                                    sbAtrribute.Append("'");
                                }
                                sbAtrribute.Append("]");
                                arrXPath.Add(strAttribute + sbAtrribute.ToString());
                            }
                        }
                        else
                        {
                            arrXPath.Add(strAttribute);
                        }
                        compareResult = 1;
                    }
                }

                if (nChildsCnt == 0)
                {
                    if (childs1.Count != 0 || childs2.Count != 0)
                    {
                        arrXPath.Add(strAttribute);
                        return 1;
                    }
                }
            }
            catch (System.Exception)
            {
            }

            return compareResult;
        }
    }
}
