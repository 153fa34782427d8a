/*
 * Runs an update dialog: the constructor loads settings through SystemXmlRW, downloads the
 * server's UpdateList.xml into the temp directory and lets AppUpdater compare it with the local
 * list to fill updateFileList and the list view. Update downloads each listed file to the temp
 * directory, copies it over the local one, then installs the new list and saves its Version
 * through SystemXmlRW; Finish starts the main program and closes. Paths and the update URL are
 * joined by concatenation, so each must end with a separator.
 */
using System;
using System.IO;
using System.Net;
using System.Collections;
using System.Windows.Forms;

namespace AutoUpdate
{
    /// <summary>
    /// 自动更新窗体
    /// </summary>
    public partial class FrmUpdate : Form
    {
        /// <summary>
        /// 本地程序目录
        /// </summary>
        public string _localPath;

        /// <summary>
        /// 临时下载目录
        /// </summary>
        public string _tempPath;

        /// <summary>
        /// 配置文件system.dat所在目录
        /// </summary>
        public string _sysPath;

        private SystemXmlRW systemXmlRW;
        private UpdateInfo updateInfo;
        /// <summary>
        /// Filled by CheckForUpdate with string[] {name, version} values under integer keys 0 to
        /// count minus one; both loops index it that way.
        /// </summary>
        private Hashtable updateFileList;

        /// <summary>
        /// 构造函数：读取配置，获取服务器更新列表并显示需要更新的文件
        /// </summary>
        public FrmUpdate(string localPath, string tempPath, string sysPath)
        {
            InitializeComponent();
            this._localPath = localPath;
            this._tempPath = tempPath;
            this._sysPath = sysPath;

            this.systemXmlRW = new SystemXmlRW(this);
            this.updateInfo = this.systemXmlRW.loadXml();

            Directory.CreateDirectory(this._tempPath);
            using (WebClient client = new WebClient())
            {
                client.DownloadFile(this.updateInfo._updateUrl + "UpdateList.xml", this._tempPath + "UpdateList.xml");
            }

            int fileCount;
            using (AppUpdater appUpdater = new AppUpdater(this))
            {
                fileCount = appUpdater.CheckForUpdate(this._tempPath + "UpdateList.xml", this._localPath + "UpdateList.xml", out this.updateFileList);
            }
            for (int i = 0; i < fileCount; i++)
            {
                string[] fileInfo = (string[])this.updateFileList[i];
                this.lvUpdateList.Items.Add(new ListViewItem(new string[] { fileInfo[0], fileInfo[1] }));
            }
            this.btnUpdate.Enabled = fileCount > 0;
        }

        /// <summary>
        /// 更新：下载文件，替换本地文件，记录新版本
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            this.btnUpdate.Enabled = false;
            using (WebClient client = new WebClient())
            {
                for (int i = 0; i < this.updateFileList.Count; i++)
                {
                    string fileName = ((string[])this.updateFileList[i])[0];
                    this.lblState.Text = "正在更新 " + fileName;
                    // Repaints now, because the downloads block the UI thread and the new text
                    // would otherwise not appear until the loop ends.
                    this.lblState.Refresh();
                    client.DownloadFile(this.updateInfo._updateUrl + fileName, this._tempPath + fileName);
                    File.Copy(this._tempPath + fileName, this._localPath + fileName, true);
                }
            }
            // Installed only after every file copy succeeds, so a failed download keeps the old
            // list and the next run offers the files again.
            File.Copy(this._tempPath + "UpdateList.xml", this._localPath + "UpdateList.xml", true);

            this.updateInfo._version = new XmlFiles(this._tempPath + "UpdateList.xml").GetNodeValue("AutoUpdater/Version");
            this.systemXmlRW.updateXml(this.updateInfo);
            this.lblState.Text = "更新完成";
        }

        /// <summary>
        /// 完成：启动主程序并关闭窗体
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            Program.startProcess();
            this.Close();
        }
    }
}
