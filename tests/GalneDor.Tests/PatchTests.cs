using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net.Appender;
using log4net.Config;
using Xunit;

namespace GalneDor.Tests
{
    public class PatchTests : FakeToolTests
    {
        /// <summary>
        /// The body that every Serve response sends, and so what the downloaded .msu must hold.
        /// </summary>
        private static readonly byte[] Package = Encoding.ASCII.GetBytes("MSU package");
        private readonly string m_path;
        private readonly MemoryAppender m_log = new MemoryAppender();

        public PatchTests()
        {
            // The tests expect the download to end up at this path plus ".msu", with nothing left
            // at the bare path.
            m_path = Path.Combine(m_dir, "KB5007253.bbys");
            // Routes log4net events to m_log, which Logged reads.
            BasicConfigurator.Configure(m_log);
        }

        [Fact]
        public void Download_ReplacesMsuAndInstallsWithWusa()
        {
            FakeTool("wusa.exe", 0);
            // The earlier package must be replaced by the download, not kept.
            File.WriteAllText(m_path + ".msu", "earlier package");

            // Yes answers the install prompt, so wusa runs.
            string[] boxes = Run(Serve(200), DialogResult.Yes);

            Assert.Equal(new[] { "安装提示" }, boxes);
            Assert.Equal(Package, File.ReadAllBytes(m_path + ".msu"));
            Assert.False(File.Exists(m_path));
            // wusa gets the .msu path, then quiet and no-restart switches, in this order.
            Assert.Equal(new[] { m_path + ".msu", "/quiet", "/norestart" }, FakeToolArgs());
        }

        [Fact]
        public void Install_FailingExitCode_IsLoggedAndShown()
        {
            // 5 (access denied): a failing exit code that wusa can give.
            FakeTool("wusa.exe", 5);

            string[] boxes = Run(Serve(200), DialogResult.Yes);

            Assert.Equal(new[] { "安装提示", "错误" }, boxes);
            // Exit code 5 is logged as eight hex digits, "0x00000005".
            Assert.Contains("Failed install KB5007253, exitCode:0x00000005", Logged());
        }

        [Fact]
        public void Load_WithoutPatchOnOtherWindows_OpensCatalogPage()
        {
            // WMI_DATA points at m_dir, so these files stand for Windows 11 with only KB5006674
            // installed; "21H2" still comes from the registry stub that ShowRepair sets.
            File.WriteAllText(Path.Combine(m_dir, "Win32_OperatingSystem.tsv"), "Caption\nMicrosoft Windows 11 专业版\n");
            File.WriteAllText(Path.Combine(m_dir, "Win32_QuickFixEngineering.tsv"), "HotFixID\nKB5006674\n");

            // Answers OK to any message box shown while the form loads.
            using (new BoxAnswerer(DialogResult.OK))
            using (FrmRepair form = Ui.ShowRepair(m_dir))
            {
                Assert.Equal(new[]
                {
                    "Microsoft Windows 11 专业版 21H2",
                    "Win11 已安装 KB5006674，此补丁可导致无法添加打印机",
                    "微软发布了 KB5007253 更新，用来修复无法添加打印机的问题。",
                    "Windows 11系统，微软官方暂未释放补丁，请尝试下载win10补丁"
                }, Ui.Timeline(form));
                // Mono can't open a page through the shell, so the catalog page's attempt ends in its catch.
                Assert.Contains("打开微软系统补丁下载网页失败", Logged());
            }
        }

        [Fact]
        public void Download_NotFound_ShowsErrorAndWritesNoMsu()
        {
            // A 404 must give exactly one error box and leave no .msu behind.
            string[] boxes = Run(Serve(404), DialogResult.OK);

            Assert.Equal(new[] { "错误" }, boxes);
            Assert.False(File.Exists(m_path + ".msu"));
        }

        [Fact]
        public void HelpButton_ShowsAlert()
        {
            using (FrmRepair form = Ui.ShowRepair(Ui.Stub("wmi")))
            using (new BoxAnswerer(DialogResult.OK))
            {
                var button = Ui.Field<Control>(form, "btnEnableUpdate");
                // OnClick is protected on Control, so it is called through reflection to raise
                // Click.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });

                Assert.True(Ui.Field<Control>(form, "alert1").Visible);
            }
        }

        private string[] Logged()
        {
            // The text of each event logged so far, in order.
            return m_log.GetEvents().Select(e => e.RenderedMessage).ToArray();
        }

        private string[] Run(string url, DialogResult answer)
        {
            using (FrmRepair form = Ui.ShowRepair(Ui.Stub("wmi")))
            using (var boxes = new BoxAnswerer(answer))
            {
                // BoxAnswerer's timer ticks only while messages are pumped, so the loop calls
                // DoEvents until the task ends instead of blocking on it.
                Task task = form.DownloadAndInstallPatchAsync(url, m_path);
                while (!task.IsCompleted)
                {
                    Application.DoEvents();
                }
                // Captions come in the order the boxes appeared, which the tests compare exactly.
                return boxes.Captions.ToArray();
            }
        }

        /// <summary>Answers one GET on 127.0.0.1 with <paramref name="status"/> and the package.</summary>
        private static string Serve(int status)
        {
            // Port 0 lets the system pick a free port, which is read back for the URL.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream);
                    // Reads the request headers up to the blank line that ends them; null, at a
                    // closed stream, also stops the loop.
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    // Content-Length and "Connection: close" tell the client where the body ends;
                    // the reason phrase is not checked.
                    byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.1 {status} X\r\nContent-Length: {Package.Length}\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(Package, 0, Package.Length);
                }
                // One request is served, then the listener stops, so each URL works once.
                listener.Stop();
            });
            return $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/kb5007253.msu";
        }
    }
}
