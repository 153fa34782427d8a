/*
 * An XmlDocument that loads itself from a file path at construction and adds XPath helpers used to
 * read update file lists.
 */
using System.Xml;
using System.Windows.Forms;

namespace AutoUpdate
{
    /// <summary>
    /// 读取本地文件时，使用的XML
    /// </summary>
    public class XmlFiles : XmlDocument
    {
        private string _xmlFileName;

        public string XmlFileName
        {
            get { return _xmlFileName; }
            set { _xmlFileName = value; }
        }

        /// <summary>
        /// 加载Xml文件
        /// </summary>
        public XmlFiles(string xmlFile)
        {
            this.XmlFileName = xmlFile;

            // Load throws if the file is missing or is not well-formed XML.
            this.Load(xmlFile);
        }

        /// <summary>
        /// 查找节点
        /// </summary>
        public XmlNode FindNode(string xPath)
        {
            return this.SelectSingleNode(xPath);
        }

        /// <summary>
        /// 查找节点的值
        /// </summary>
        public string GetNodeValue(string xPath)
        {
            // Both this method and GetNodeList assume the path matches a node. With no match,
            // SelectSingleNode returns null and the member access throws.
            return this.SelectSingleNode(xPath).InnerText;
        }
        /// <summary>
        /// 查找节点的子节点列表
        /// </summary>
        public XmlNodeList GetNodeList(string xPath)
        {
            return this.SelectSingleNode(xPath).ChildNodes;
        }
    }
}
