using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AutoUpdate.Tests
{
    public class AutoUpdateTests
    {
        /// <summary>
        /// How many windows OpenWindow's timer closed, reset on each call.
        /// </summary>
        private static int closedBoxes;

        private static string NewDir(string root, string name)
        {
            // Ends in a separator because FrmUpdate appends file names to its directories by
            // concatenation.
            string dir = Path.Combine(root, name) + "/";
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string WriteList(string dir, string version)
        {
            // Both file entries carry the list's version, so a 1.0 local list against the 1.1
            // server list marks both files.
            File.WriteAllText(dir + "UpdateList.xml", "<AutoUpdater><Version>" + version + "</Version><Files>"
                + "<File Name=\"a.txt\" Ver=\"" + version + "\"/><File Name=\"b.txt\" Ver=\"" + version + "\"/></Files></AutoUpdater>");
            return dir;
        }

        /// <summary>
        /// 安装目录（localVersion版列表，null为没有列表）、临时目录、配置目录和一个file://服务器目录（两个1.1版文件和列表）
        /// </summary>
        private static FrmUpdate OpenWindow(string localVersion, out string localDir, out string serverDir)
        {
            string root = NewDir(Path.GetTempPath(), "autoupdate-" + Guid.NewGuid().ToString("N"));
            localDir = NewDir(root, "app");
            serverDir = WriteList(NewDir(root, "server"), "1.1");
            File.WriteAllText(serverDir + "a.txt", "new a");
            File.WriteAllText(serverDir + "b.txt", "new b");
            if (localVersion != null)
                WriteList(localDir, localVersion);
            // The app directory doubles as the config directory; update_url keeps the server
            // path's trailing slash for FrmUpdate's concatenated URLs.
            File.WriteAllText(localDir + "system.dat", StringDes.DesEncrypt(
                "<root><sys_version>1.0</sys_version><update_url>file://" + serverDir + "</update_url></root>"));

            closedBoxes = 0;
            // The constructor opens windows that wait for the user (two in the first test); while
            // they pump messages this timer closes every open form each 100 ms. Disposing it on
            // return stops it.
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                closer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        box.Close();
                        closedBoxes++;
                    }
                };
                closer.Start();
                return new FrmUpdate(localDir, root + "tmp/", localDir);
            }
        }

        private static T Control<T>(FrmUpdate frm, string name)
        {
            return (T)typeof(FrmUpdate).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
        }

        [Fact]
        public void UpdateInstallsServerFilesAndRecordsVersion()
        {
            string localDir, serverDir;
            FrmUpdate frm = OpenWindow("1.0", out localDir, out serverDir);
            Assert.Equal(2, closedBoxes);
            Assert.Equal(new[] { "a.txt 1.1", "b.txt 1.1" },
                Control<ListView>(frm, "lvUpdateList").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));

            // Button.PerformClick only raises Click when the button can be selected, which needs
            // the form shown.
            frm.Show();
            Control<Button>(frm, "btnUpdate").PerformClick();

            Assert.Equal("new a", File.ReadAllText(localDir + "a.txt"));
            Assert.Equal("new b", File.ReadAllText(localDir + "b.txt"));
            Assert.Equal(File.ReadAllText(serverDir + "UpdateList.xml"), File.ReadAllText(localDir + "UpdateList.xml"));
            // No '<' means updateXml wrote system.dat encrypted, not as plain XML.
            Assert.DoesNotContain("<", File.ReadAllText(localDir + "system.dat"));
            UpdateInfo info = new SystemXmlRW(frm).loadXml();
            Assert.Equal("1.1", info._version);
            Assert.Equal("file://" + serverDir, info._updateUrl);

            Control<Button>(frm, "btnFinish").PerformClick();
            Assert.True(frm.IsDisposed);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("1.1")]
        public void MissingOrCurrentLocalListOffersNothingToUpdate(string localVersion)
        {
            string localDir, serverDir;
            FrmUpdate frm = OpenWindow(localVersion, out localDir, out serverDir);
            // A missing local list and an equal version both give zero files, which disables
            // Update.
            Assert.Empty(Control<ListView>(frm, "lvUpdateList").Items);
            Assert.False(Control<Button>(frm, "btnUpdate").Enabled);
            frm.Dispose();
        }

        [Fact]
        public void MissingSystemDatFailsTheWindow()
        {
            string dir = NewDir(Path.GetTempPath(), "autoupdate-" + Guid.NewGuid().ToString("N"));
            Assert.ThrowsAny<Exception>(() => new FrmUpdate(dir, dir, dir));
        }

        [Fact]
        public void UpdateXmlAddsMissingUpdateUrl()
        {
            string localDir, serverDir;
            FrmUpdate frm = OpenWindow("1.0", out localDir, out serverDir);
            // Replaces the config after construction with one lacking update_url, which loadXml
            // reports as an empty string.
            File.WriteAllText(localDir + "system.dat", StringDes.DesEncrypt("<root><sys_version>1.0</sys_version></root>"));
            SystemXmlRW systemXmlRW = new SystemXmlRW(frm);
            UpdateInfo info = systemXmlRW.loadXml();
            Assert.Equal("", info._updateUrl);

            info._updateUrl = "http://127.0.0.1:8000/";
            // The reload keeps version 1.0 and gains the URL, so updateXml added the element.
            systemXmlRW.updateXml(info);

            info = systemXmlRW.loadXml();
            Assert.Equal("1.0", info._version);
            Assert.Equal("http://127.0.0.1:8000/", info._updateUrl);
            frm.Dispose();
        }

        [Fact]
        public void StartWithoutArgumentsStartsMainProgram()
        {
            string dir = NewDir(Path.GetTempPath(), "autoupdate-" + Guid.NewGuid().ToString("N"));
            foreach (string file in new[] { "AutoUpdate.exe", "rougou.exe" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), dir + file);
            ProcessStartInfo start = new ProcessStartInfo("mono", "AutoUpdate.exe") { WorkingDirectory = dir, UseShellExecute = false };
            Process.Start(start).WaitForExit();

            // The main program runs as its own process, so its log is polled for about ten
            // seconds, then given 200 ms to finish writing.
            for (int i = 0; i < 100 && !File.Exists(dir + "rougou.log"); i++)
                Thread.Sleep(100);
            Thread.Sleep(200);
            // rougou.log holds the main program's launch arguments joined by spaces, so the
            // updater must pass just 3.
            Assert.Equal("3", File.ReadAllText(dir + "rougou.log").Trim());
        }
    }
}
