/*
 * Decides which files need an update by comparing a server file list with a local one, both XML
 * files read through XmlFiles. CheckForUpdate collects every server entry whose name and version
 * pair has no exact match in the local list, and returns their count along with a table of those
 * entries. The class also holds an inner Component that it releases through the standard dispose
 * pattern.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace AutoUpdate
{
    /// <summary>
    /// 应用程序更新组件，支持Winform
    /// </summary>
    public class AppUpdater : IDisposable
    {
        bool disposed = false;
        /// <summary>
        /// The only resource that Dispose releases.
        /// </summary>
        Component component = new Component();

        FrmUpdate frmUpdate = null;

        public AppUpdater(FrmUpdate frmUpdate)
        {
            this.frmUpdate = frmUpdate;
        }

        /// <summary>
        /// Implementation of IDisposable.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// disposing is true when called from Dispose and false when called from the finalizer, and
        /// only the first case touches the managed component.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                    this.component.Dispose();
            }
            this.disposed = true;
        }

        ~AppUpdater()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// 获取服务器上的更新文件列表
        /// </summary>
        /// <returns>-1:找不到相关文件
        /// 其他:需要升级的文件数</returns>
        /// <param name="serverXmlFile">服务器上的xml文件路径</param>
        /// <param name="localXmlFile">本地xml文件路径</param>
        /// <param name="updateFileList">需要升级的文件列表(Key=序号,Value=文件名与远程文件版本号)</param>
        public int CheckForUpdate(string serverXmlFile, string localXmlFile, out Hashtable updateFileList)
        {
            // Assigned before any return, so the out table is empty rather than null when -1 is
            // returned.
            updateFileList = new Hashtable();

            if (!File.Exists(localXmlFile) || !File.Exists(serverXmlFile))
            {
                MessageBox.Show("文件不存在，稍后处理!");
                return -1;
            }

            XmlFiles serverXml = new XmlFiles(serverXmlFile);
            XmlFiles localXml = new XmlFiles(localXmlFile);

            // Each child of the Files element must carry Name and Ver attributes, because they are
            // read without null checks.
            System.Xml.XmlNodeList fileNodes = serverXml.GetNodeList("AutoUpdater/Files");
            System.Xml.XmlNodeList locFileNodes = localXml.GetNodeList("AutoUpdater/Files");

            int fileCount = 0;
            MessageBox.Show("开始获取更新文件列表");
            for (int i = 0; i < fileNodes.Count; i++)
            {
                string[] remoteFileInfo = new string[3];
                string fileName = fileNodes.Item(i).Attributes["Name"].Value.Trim();
                string fileVer = fileNodes.Item(i).Attributes["Ver"].Value.Trim();
                //读取当前文件列表的文件名和版本号
                bool isNewest = false;
                // A server entry counts as current only if some local entry matches both its name
                // and its version. For example, server a.dll 1.1 against local a.dll 1.0 is still
                // added.
                for (int ii = 0; ii < locFileNodes.Count; ii++)
                {
                    string lfileName = locFileNodes.Item(ii).Attributes["Name"].Value.Trim();
                    string lfileVer = locFileNodes.Item(ii).Attributes["Ver"].Value.Trim();
                    //本地已是同一版本的文件不需要升级
                    if (lfileName == fileName && lfileVer == fileVer)
                        isNewest = true;
                }
                if (isNewest)
                    continue;

                if (fileCount == 0)
                    MessageBox.Show("开始增加文件");

                remoteFileInfo[0] = fileName;
                remoteFileInfo[1] = fileVer;
                // Keys run 0, 1, 2 in insertion order, and the third array slot is left null.
                updateFileList.Add(fileCount, remoteFileInfo);
                fileCount++;
            }
            return fileCount;
        }

    }
}
