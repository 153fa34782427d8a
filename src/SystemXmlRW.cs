/*
 * Reads and updates the system.dat file under the form's system path. That file holds one line of
 * Base64 DES ciphertext wrapping an XML document with a root element. loadXml decrypts it into
 * xmlDoc and copies sys_version and update_url into an UpdateInfo. updateXml reuses that xmlDoc,
 * rewrites the two values and writes the encrypted XML back. loadXml must run before updateXml,
 * because only loadXml creates xmlDoc.
 */
using System;
using System.Xml;
using System.IO;

namespace AutoUpdate
{
    /// <summary>
    /// 系统配置文件
    /// </summary>
    public class SystemXmlRW
    {
        /// <summary>
        /// 定义配置文档变量
        /// </summary>
        private XmlDocument xmlDoc;

        /// <summary>
        /// 定义配置文件路径变量
        /// </summary>
        private string xmlPath;

        private FrmUpdate frmUpdate;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SystemXmlRW(FrmUpdate frmUpdate)
        {
            this.frmUpdate = frmUpdate;
            // The path is joined by plain concatenation, so _sysPath needs its own trailing
            // separator.
            this.xmlPath = frmUpdate._sysPath + "system.dat";
        }

        /// <summary>
        /// 更新配置文件
        /// </summary>
        /// <param name="updateInfo">更新信息</param>
        /// <returns>返回值引用</returns>
        public bool updateXml(UpdateInfo updateInfo)
        {
            // Reloads the file into the XmlDocument created by loadXml, dropping any unsaved
            // changes in it.
            this.xmlDoc.LoadXml(StringDes.DesDecrypt(readXmlString()));
            XmlNode root = this.xmlDoc.SelectSingleNode("root");//查找到root节点

            this.setChild(this.xmlDoc, root, "sys_version", updateInfo._version);
            this.setChild(this.xmlDoc, root, "update_url", updateInfo._updateUrl);

            // Save first writes the plain XML to the file. writeXmlString then overwrites the same
            // path with the encrypted text, so the encrypted form is what remains.
            this.xmlDoc.Save(xmlPath);
            this.writeXmlString(StringDes.DesEncrypt(xmlDoc.OuterXml));
            // Returns true on every path that finishes. Failures surface as exceptions, except
            // IOException during the write, which is only written to the console.
            return true;
        }

        /// <summary>
        /// Load加载读取配置文件
        /// </summary>
        /// <returns>返回配置信息对象</returns>
        public UpdateInfo loadXml()
        {
            UpdateInfo info = new UpdateInfo();
            this.xmlDoc = new XmlDocument();
            this.xmlDoc.LoadXml(StringDes.DesDecrypt(readXmlString()));

            XmlNode rootNode = this.xmlDoc.SelectSingleNode("root");

            //版本
            info._version = getChild(rootNode, "sys_version");
            //更新地址
            info._updateUrl = getChild(rootNode, "update_url");

            return info;
        }

        /// <summary>
        /// 读取xml配置文件到字符串
        /// </summary>
        /// <returns>返回读取的文档字符串</returns>
        private string readXmlString()
        {
            StreamReader reader = null;
            // A missing file yields null here rather than an exception.
            if (!File.Exists(xmlPath))
                return null;
            string contentStr = null;
            try
            {
                reader = new StreamReader(xmlPath);

                // Only the first line is read. Base64 from DesEncrypt contains no line breaks, so
                // the whole ciphertext fits on that line.
                contentStr = reader.ReadLine();
            }
            catch (IOException ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return contentStr;
        }

        /// <summary>
        /// 写XML配置文件
        /// </summary>
        /// <param name="xmlString">写配置文件字符串</param>
        private void writeXmlString(string xmlString)
        {

            StreamWriter writer = null;
            try
            {
                // Creates the file or truncates it before writing.
                writer = new StreamWriter(xmlPath);
                writer.Write(xmlString);
            }
            catch (IOException ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }

        /// <summary>
        /// 修改节点值
        /// </summary>
        /// <param name="xdoc">XmlDocument对象</param>
        /// <param name="xmlNode">父节点</param>
        /// <param name="nodeName">子节点</param>
        /// <param name="value">修改的值</param>
        public void setChild(XmlDocument xdoc, XmlNode xmlNode, string nodeName, string value)
        {
            // Indexing by name finds the first child element with that name. When none exists, a
            // new element is appended; otherwise its text is replaced.
            if (xmlNode[nodeName] == null)
            {
                xmlNode.AppendChild(createElement(xdoc, nodeName, value));//向父节点中添加新节点
            }
            else
            {
                xmlNode[nodeName].InnerText = value;

            }
        }

        /// <summary>
        /// 获取节点值
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="nodeName">子节点</param>
        public static string getChild(XmlNode xmlNode, string nodeName)
        {
            if (xmlNode[nodeName] == null)
                return "";
            // Whitespace-only text is reported as an empty string, but non-blank text is returned
            // untrimmed.
            if (xmlNode[nodeName].InnerText == null || xmlNode[nodeName].InnerText.Trim().Equals(""))
                return "";

            return xmlNode[nodeName].InnerText;
        }

        /// <summary>
        /// 创建一个节点
        /// </summary>
        /// <param name="xdoc">XmlDocument对象</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="value">节点值</param>
        /// <returns>创建的节点XmlElement</returns>
        public static XmlElement createElement(XmlDocument xdoc, string nodeName, string value)
        {
            XmlElement node = xdoc.CreateElement(nodeName);//创建一个<节点>节点 
            node.InnerText = value;
            return node;
        }
    }
}
