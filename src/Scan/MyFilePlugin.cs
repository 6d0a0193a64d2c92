/*
 * TouchSocket DMTP plugin that confines file transfers to one folder under the application base
 * directory. For each request it first permits the operation. It then denies any pull or push
 * whose resolved path is not directly inside that folder, and redirects permitted ones to absolute
 * paths there. After a successful push it notifies OnLog and raises FileReceivedPluginEventArgs
 * through PluginManager. Every handler ends with InvokeNext, so later plugins still run.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using TouchSocket.Core;
using TouchSocket.Dmtp;
using TouchSocket.Dmtp.FileTransfer;

namespace GalneDor.Scan
{
    public class MyFilePlugin : PluginBase, IDmtpFileTransferringPlugin, IDmtpFileTransferredPlugin, IDmtpRoutingPlugin, IDmtpClosedPlugin
    {
        private readonly ILog m_logger;

        // 定义回调日志事件
        public event Action<string> OnLog;

        public MyFilePlugin(ILog logger)
        {
            this.m_logger = logger;
        }

        /// <summary>
        /// Pull results are only logged; for pushes, success alone triggers the UI message and the
        /// file-received event, which carries FileInfo.Name rather than the save path.
        /// </summary>
        public async Task OnDmtpFileTransferred(IDmtpActorObject client, FileTransferredEventArgs e)
        {
            if (e.TransferType.IsPull())
            {
                m_logger.Info($"结束Pull文件，类型={e.TransferType}，文件名={e.ResourcePath}，结果={e.Result}");
            }
            else
            {
                m_logger.Info($"结束Push文件，类型={e.TransferType}，文件名={e.FileInfo.Name}，结果={e.Result}");
                if (e.Result.IsSuccess)
                {
                    // 发送日志到 UI
                    NotifyUI($"文件传输完成");
                    await PluginManager.RaiseAsync(typeof(MyFilePlugin), null, this, new FileReceivedPluginEventArgs
                    {
                        FileName = e.FileInfo.Name
                    });
                }
            }

            await e.InvokeNext();
        }

        public async Task OnDmtpFileTransferring(IDmtpActorObject client, FileTransferringEventArgs e)
        {
            // Permission starts granted and each branch below may revoke it.
            e.IsPermitOperation = true;
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "扫描SCAN");
            if (e.TransferType.IsPull())
            {
                m_logger.Info($"请求Pull文件，类型={e.TransferType}，文件名={e.ResourcePath}");
                // Normalising resolves parent segments, and the parent-directory comparison admits
                // only files directly in the folder: "a.pdf" passes, while "../a.pdf", "sub/a.pdf"
                // and an empty path are denied.
                string resourcePath = string.IsNullOrEmpty(e.ResourcePath) ? null : Path.GetFullPath(Path.Combine(dir, e.ResourcePath));
                if (resourcePath == null
                    || !string.Equals(Path.GetDirectoryName(resourcePath), Path.GetFullPath(dir), StringComparison.OrdinalIgnoreCase))
                {
                    e.IsPermitOperation = false;
                    m_logger.Info($"拒绝Pull文件，文件名={e.ResourcePath}");
                }
                else
                {
                    // Permitted pulls are served from the absolute path instead of the requested
                    // relative one.
                    e.ResourcePath = resourcePath;
                }
            }
            else
            {
                m_logger.Info($"请求Push文件，类型={e.TransferType}，文件名={e.FileInfo.Name}");

                // 确保目录存在
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // GetFileName drops any directory part, so "x/y/a.pdf" is saved as a.pdf; names
                // such as ".." still resolve outside the folder and are denied by the check below.
                string fileName = Path.GetFileName(e.FileInfo.Name);
                string savePath = string.IsNullOrEmpty(fileName) ? null : Path.GetFullPath(Path.Combine(dir, fileName));
                if (savePath == null
                    || !string.Equals(Path.GetDirectoryName(savePath), Path.GetFullPath(dir), StringComparison.OrdinalIgnoreCase))
                {
                    e.IsPermitOperation = false;
                    m_logger.Info($"拒绝Push文件，文件名={e.FileInfo.Name}");
                }
                else
                {
                    e.SavePath = savePath;
                }
            }
            
        await e.InvokeNext();
        }

        public async Task OnDmtpRouting(IDmtpActorObject client, PackageRouterEventArgs e)
        {
            // Every routed package is allowed, and its router type is logged.
            e.IsPermitOperation = true;
            m_logger.Info($"路由类型：{e.RouterType}");
            await e.InvokeNext();
        }

        private void NotifyUI(string message)
        {
            // 调用事件通知 UI
            OnLog?.Invoke(message);
        }

        public async Task OnDmtpClosed(IDmtpActorObject client, TouchSocket.Sockets.ClosedEventArgs e)
        {
            m_logger.Info($"连接关闭 {e.Manual}");

            await e.InvokeNext();
        }
    }
}
