/*
 * Tests MyFilePlugin's transfer decisions through the stub plugin chain. Pushes are saved under a
 * 扫描SCAN folder beside the binaries, bad names are refused, and pulls are allowed only from that
 * folder. A completed push both logs a note and raises a received event, whose file name a handler
 * records. The constructor wires the plugin as the example program does but collects notes and
 * names in lists. xUnit makes a new instance for each test, so the lists start empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalneDor.Scan;
using TouchSocket.Core;
using TouchSocket.Dmtp.FileTransfer;
using Xunit;

namespace GalneDor.Tests
{
    public class ScanTests
    {
        private readonly MyFilePlugin m_plugin = new MyFilePlugin(new ConsoleLogger());
        private readonly List<string> m_notes = new List<string>();
        private readonly List<string> m_received = new List<string>();

        public ScanTests()
        {
            var manager = new PluginManager();
            manager.Add(m_plugin);
            m_plugin.OnLog += m_notes.Add;
            manager.Add(typeof(MyFilePlugin), (sender, e) =>
            {
                m_received.Add(((FileReceivedPluginEventArgs)e).FileName);
                return e.InvokeNext();
            });
        }

        [Fact]
        public void Push_IsSavedUnderScanFolderAndRaised()
        {
            // The folder is deleted first so that the test shows the plugin creates it.
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "扫描SCAN");
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }

            FileTransferringEventArgs e = Transferring("scan1.pdf");
            // Transferred always reports "scan1.pdf" as a push.
            Transferred(Result.Success);

            Assert.True(e.IsPermitOperation);
            Assert.Equal(Path.Combine(dir, "scan1.pdf"), e.SavePath);
            Assert.True(Directory.Exists(dir));
            // Exactly one note and one received name, so each is raised once per completed push.
            Assert.Equal(new[] { "文件传输完成" }, m_notes);
            Assert.Equal(new[] { "scan1.pdf" }, m_received);
        }

        [Theory]
        [InlineData("")]
        [InlineData("..")]
        public void Push_BadName_IsRefused(string name)
        {
            FileTransferringEventArgs e = Transferring(name);

            Assert.False(e.IsPermitOperation);
            // A refused push leaves SavePath unset.
            Assert.Null(e.SavePath);
        }

        [Fact]
        public void Pull_IsAllowedFromScanFolderOnly()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "扫描SCAN");
            FileTransferringEventArgs Pulling(string path)
            {
                // A pull names its file by ResourcePath, not FileInfo.
                var e = new FileTransferringEventArgs { TransferType = TransferType.Pull, ResourcePath = path };
                m_plugin.OnDmtpFileTransferring(null, e).Wait();
                return e;
            }

            FileTransferringEventArgs scan = Pulling("scan1.pdf");
            // An absolute path outside the scan folder; the relative "scan1.pdf" is instead
            // resolved into the folder.
            FileTransferringEventArgs other = Pulling(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GalneDor.exe"));

            Assert.True(scan.IsPermitOperation);
            Assert.Equal(Path.Combine(dir, "scan1.pdf"), scan.ResourcePath);
            Assert.False(other.IsPermitOperation);
        }

        [Fact]
        public void FailedPush_NeitherNotifiesNorRaises()
        {
            // A failed Result must neither log a note nor raise the received event.
            Transferred(new Result(false, "传输中断"));

            Assert.Empty(m_notes);
            Assert.Empty(m_received);
        }

        private FileTransferringEventArgs Transferring(string name)
        {
            var e = new FileTransferringEventArgs { TransferType = TransferType.Push, FileInfo = new RemoteFileInfo { Name = name } };
            m_plugin.OnDmtpFileTransferring(null, e).Wait();
            return e;
        }

        private void Transferred(Result result)
        {
            var e = new FileTransferredEventArgs { TransferType = TransferType.Push, FileInfo = new RemoteFileInfo { Name = "scan1.pdf" }, Result = result };
            m_plugin.OnDmtpFileTransferred(null, e).Wait();
        }
    }
}
