/*
 * Checks whether a printer-related Windows update is installed and, if it is missing, fetches it.
 * When the form loads it queries installed hotfixes through WMI, lists the findings on the
 * timeline, and then either downloads the package that matches the system or opens the update
 * catalog search in the browser. Downloads run through Download, then DownloadAndInstallPatchAsync
 * and DownloadPatchAsync, and then InstallPatch if the user agrees. The OS details passed to the
 * constructor are the only state that the load handler and the button handler read.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

using Newtonsoft.Json;
using System.Reflection;
using log4net;
using GalneDor.Models;

namespace GalneDor
{
    public partial class FrmRepair : Form
    {
        /// <summary>
        /// Caption decides between Windows 10 and every other system, and DisplayVersion picks the
        /// Windows 10 package.
        /// </summary>
        private readonly OSInfo osInfo;
        /// <summary>
        /// Created once per form and reused for the download.
        /// </summary>
        private readonly HttpClient _httpClient;
        
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public FrmRepair(OSInfo os)
        {
            osInfo = os;
            InitializeComponent();
            _httpClient = new HttpClient();
        }

        private void FrmRepair_Load(object sender, EventArgs e)
        {
            try
            {
                timeline1.Items.Add(new AntdUI.TimelineItem { Text = this.osInfo.ToString(), Type = AntdUI.TTypeMini.Info });

                // Case-insensitive substring test, so a caption such as "Windows 10 Pro" matches.
                // Any caption without that text, Windows 11 included, takes the else branch
                // further down.
                bool isWindows10 = this.osInfo.Caption.IndexOf("windows 10", StringComparison.OrdinalIgnoreCase) >= 0;

                // Each call reruns the full WMI query. These three hotfixes are only reported as
                // errors; nothing here removes them.
                if (IsUpdateInstalled("KB5006670"))
                {
                    timeline1.Items.Add(new AntdUI.TimelineItem { Text = "Win10 已安装 KB5006670，此补丁可导致无法添加打印机", Type = AntdUI.TTypeMini.Error });
                }
                if (IsUpdateInstalled("KB5007186"))
                {
                    timeline1.Items.Add(new AntdUI.TimelineItem { Text = "已安装 KB5007186，此补丁可导致无法添加打印机", Type = AntdUI.TTypeMini.Error });
                }

                if (IsUpdateInstalled("KB5006674"))
                {
                    timeline1.Items.Add(new AntdUI.TimelineItem { Text = "Win11 已安装 KB5006674，此补丁可导致无法添加打印机", Type = AntdUI.TTypeMini.Error });
                }

                //检查是否装了补丁，如果没有，安装补丁
                bool needInstall = false;
                // needInstall becomes true only when this hotfix is absent, and a failed WMI query
                // also counts as absent.
                if (IsUpdateInstalled("KB5007253"))
                {
                    timeline1.Items.Add(new AntdUI.TimelineItem { Text = "已安装 KB5007253 补丁，√", Type = AntdUI.TTypeMini.Success });
                }
                else
                {
                    needInstall = true;
                    timeline1.Items.Add(new AntdUI.TimelineItem { Text = "微软发布了 KB5007253 更新，用来修复无法添加打印机的问题。", Type = AntdUI.TTypeMini.Info });
                }
                if (needInstall)
                {
                    
                    // This reports the operating system's bitness, not the process's, so a 32-bit
                    // build on 64-bit Windows still picks the x64 package.
                    bool is64 = Environment.Is64BitOperatingSystem;
                    if (isWindows10)
                    {
                        // The three listed releases all get the same package for their
                        // architecture. Any other DisplayVersion, null included, falls to default
                        // and opens the catalog search.
                        switch (this.osInfo.DisplayVersion)
                        {
                            case "20H2":
                                if (is64)
                                {
                                    // The returned Task is not awaited, so Load goes on and sets
                                    // the finished title while the file is still transferring.
                                    // Download errors are handled inside
                                    // DownloadAndInstallPatchAsync, not by the catch below.
                                    Download(
                                        "https://catalog.s.download.windowsupdate.com/d/msdownload/update/software/updt/2021/11/windows10.0-kb5007253-x64_56eae3ea4ddb22105db274b6d903cd73dfaea5ed.msu");
                                }
                                else
                                {
                                    Download(
                                        "https://catalog.s.download.windowsupdate.com/c/msdownload/update/software/updt/2021/11/windows10.0-kb5007253-x86_a623409e4e08af57586dc7fb4d44477ffd4eb099.msu");
                                }

                                break;
                            case "21H1":
                                if (is64)
                                {
                                    Download(
                                        "https://catalog.s.download.windowsupdate.com/d/msdownload/update/software/updt/2021/11/windows10.0-kb5007253-x64_56eae3ea4ddb22105db274b6d903cd73dfaea5ed.msu");
                                }
                                else
                                {
                                    Download(
                                        "https://catalog.s.download.windowsupdate.com/c/msdownload/update/software/updt/2021/11/windows10.0-kb5007253-x86_a623409e4e08af57586dc7fb4d44477ffd4eb099.msu");
                                }

                                break;
                            case "21H2":
                                if (is64)
                                {
                                    Download(
                                        "https://catalog.s.download.windowsupdate.com/d/msdownload/update/software/updt/2021/11/windows10.0-kb5007253-x64_56eae3ea4ddb22105db274b6d903cd73dfaea5ed.msu");
                                }
                                else
                                {
                                    Download(
                                        "https://catalog.s.download.windowsupdate.com/c/msdownload/update/software/updt/2021/11/windows10.0-kb5007253-x86_a623409e4e08af57586dc7fb4d44477ffd4eb099.msu");
                                }

                                break;
                            default:
                                StartBrowser();
                                break;
                        }
                    }
                    else
                    {
                        // Systems that are not Windows 10 get a message and the search page, never
                        // a direct download.
                        timeline1.Items.Add(new AntdUI.TimelineItem { Text = "Windows 11系统，微软官方暂未释放补丁，请尝试下载win10补丁", Type = AntdUI.TTypeMini.Info });
                        StartBrowser();
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are only logged here. The title below is still changed afterwards.
                log.Error(@"Failed repair", exception);
            }

            // Reached on both success and failure.
            this.Text = @"诊断完毕";
        }

        /// <summary>
        /// Failures to open the page are logged and shown in a dialog, never rethrown.
        /// </summary>
        private void StartBrowser()
        {
            try
            {
                // 打开默认浏览器
                Process.Start("https://www.catalog.update.microsoft.com/Search.aspx?q=kb5007253");
            }
            catch (Exception ex)
            {
                log.Error("打开微软系统补丁下载网页失败", ex);
                MessageBox.Show("打开微软系统补丁下载网页失败: " + ex.Message);
            }
        }
        
         private bool IsUpdateInstalled(string updateId)
        {
            try
            {
               
                // Win32_QuickFixEngineering enumerates installed hotfixes, and only HotFixID is
                // fetched.
                using (var searcher = new ManagementObjectSearcher("SELECT HotFixID FROM Win32_QuickFixEngineering"))
                {
                    foreach (ManagementObject obj in searcher.Get())
                    {
                        // A missing property gives null, which the next check skips. The
                        // comparison ignores case, so "kb5007253" matches.
                        string hotfixId = obj["HotFixID"]?.ToString();
                        if (hotfixId != null && hotfixId.Equals(updateId, StringComparison.OrdinalIgnoreCase))
                        {
                            // Returns at the first match; the using block still disposes the
                            // searcher.
                            return true; // 更新已安装
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Each failing call shows its own dialog and then returns false, so the caller
                // treats the update as not installed.
                MessageBox.Show("检查更新时发生错误: " + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false; // 更新未安装
        }

        /// <summary>
        /// The file is saved on the desktop under a temporary extension and renamed to .msu only
        /// after the transfer finishes.
        /// </summary>
        private async Task Download(string patchUrl)
        {

            this.timeline1.Items.Add(new AntdUI.TimelineItem
                {Text = "正在从微软下载补丁至桌面 KB5007253.bbys，下载完成会有提示。您可继续其他工作。", Type = AntdUI.TTypeMini.Info});
            string localPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "KB5007253.bbys");
            // 异步下载补丁
            await DownloadAndInstallPatchAsync(patchUrl, localPath);
        }
        public async Task DownloadAndInstallPatchAsync(string patchUrl, string localPath)
        {
            try
            {
                await DownloadPatchAsync(patchUrl, localPath);
                // File.Move throws if the target exists, so a leftover .msu from an earlier run is
                // deleted first.
                if (File.Exists(localPath + ".msu"))
                {
                    File.Delete(localPath + ".msu");
                }
                File.Move(localPath,localPath+".msu");
                // If the user answers No, the .msu stays on the desktop for manual installation.
                DialogResult r = MessageBox.Show("补丁下载完成，是否立即安装？", "安装提示", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (r == DialogResult.Yes)
                {
                    // Exceptions from InstallPatch, such as a missing file or a failing exit code,
                    // land in the catch below.
                    InstallPatch(localPath+".msu");
                }
            }
            catch (Exception ex)
            {
   
                // This also covers non-success HTTP statuses raised by EnsureSuccessStatusCode and
                // disk errors during the copy or rename.
                MessageBox.Show("补丁下载或安装失败: " + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ResponseHeadersRead returns as soon as the headers arrive, so the body is streamed to
        /// disk rather than buffered in memory.
        /// </summary>
        private async Task DownloadPatchAsync(string url, string savePath)
        {
            using (HttpResponseMessage response =
                   await _httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
            {
                // A non-2xx status throws before the local file is created.
                response.EnsureSuccessStatusCode();

                // FileMode.Create truncates any earlier partial file with the same name.
                using (Stream stream = await response.Content.ReadAsStreamAsync())
                using (FileStream fileStream = new FileStream(savePath, FileMode.Create, FileAccess.Write))
                {
                    await stream.CopyToAsync(fileStream);
                }
            }
        }

        /// <summary>
        /// Runs wusa.exe with the runas verb, which needs UseShellExecute to be true, to request
        /// elevation. If the user cancels the elevation prompt, Start throws a Win32Exception.
        /// </summary>
        private void InstallPatch(string patchPath)
        {
            // Checked up front so that a missing file surfaces as FileNotFoundException rather
            // than as a wusa exit code.
            if (!File.Exists(patchPath))
            {
                throw new FileNotFoundException("补丁文件不存在");
            }

            using Process process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "wusa.exe",
                    Arguments = $"\"{patchPath}\" /quiet /norestart", // 调用wusa安装补丁
                    UseShellExecute = true,
                    Verb = "runas" // 管理员权限运行
                }
            };

            process.Start();
            // This blocks the UI thread until wusa exits. /norestart leaves any required reboot to
            // the user; wusa then exits with 3010, which means the patch is installed.
            process.WaitForExit();

            // Any other code is logged and rethrown as a plain Exception, which
            // DownloadAndInstallPatchAsync shows to the user.
            if (process.ExitCode != 0 && process.ExitCode != 3010)
            {
                // The exit code is shown as eight hex digits, and negative codes appear as their
                // unsigned form. For example, -1 becomes "0xFFFFFFFF" and 5 becomes "0x00000005".
                string exitCode = $"0x{process.ExitCode:X8}";
                log.Error(@"Failed install KB5007253, exitCode:" + exitCode);
                throw new Exception($"安装失败，错误代码: {exitCode}");
            }
        }

        /// <summary>
        /// The alert is made visible before anything else, so it appears even if opening the page
        /// fails.
        /// </summary>
        private void btnEnableUpdate_Click(object sender, EventArgs e)
        {
            alert1.Visible = true;
            try
            {
                 // The Windows 10 test runs first. A caption that mentions neither version opens
                 // no page and only shows the alert.
                 bool isWindows10 = osInfo.Caption.IndexOf("windows 10", StringComparison.OrdinalIgnoreCase) >= 0;
                 bool isWindows11 = osInfo.Caption.IndexOf("windows 11", StringComparison.OrdinalIgnoreCase) >= 0;
                if (isWindows10)
                {
                    // 打开默认浏览器
                    Process.Start("https://iknow.lenovo.com.cn/spider/detail/kd/178562");
                }
                else if (isWindows11)
                {
                    Process.Start("https://iknow.lenovo.com.cn/detail/200768?type=xg");
                }
            }
            catch (Exception ex)
            {
                // Failure is logged and shown; the alert stays visible.
                log.Error("打开联想修复工具网页失败", ex);
                MessageBox.Show("打开联想打开联想Lenovo Quick Fix工具失败: " + ex.Message);
            }

        }
    }
}
