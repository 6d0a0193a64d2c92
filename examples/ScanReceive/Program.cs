/*
 * Runs MyFilePlugin as a console tool over the file paths given as arguments, with no connection
 * behind it. Main hands the plugin to a PluginManager and registers a handler that prints each
 * received file name. For each path, Push asks the plugin whether to accept the file, copies it to
 * the save path the plugin chose and reports how the copy went. Each call is waited on before the
 * next starts.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using GalneDor.Scan;
using TouchSocket.Core;
using TouchSocket.Dmtp;
using TouchSocket.Dmtp.FileTransfer;
using TouchSocket.Sockets;

namespace GalneDor.Examples
{
    /// <summary>
    /// Does TouchSocket's part for MyFilePlugin: a push of each file given, under the name given,
    /// then one route and one close.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var plugin = new MyFilePlugin(new ConsoleLogger());
            var manager = new PluginManager();
            manager.Add(plugin);
            plugin.OnLog += Console.WriteLine;
            // The handler calls InvokeNext so that any later handler registered for the same type
            // still runs.
            manager.Add(typeof(MyFilePlugin), (sender, e) =>
            {
                Console.WriteLine($"收到文件：{((FileReceivedPluginEventArgs)e).FileName}");
                return e.InvokeNext();
            });

            foreach (string path in args)
            {
                // Wait keeps the files in argument order: one push ends before the next begins.
                Push(plugin, path).Wait();
            }
            plugin.OnDmtpRouting(null, new PackageRouterEventArgs { RouterType = "PushFile" }).Wait();
            plugin.OnDmtpClosed(null, new ClosedEventArgs { Manual = true }).Wait();
        }

        private static async Task Push(MyFilePlugin plugin, string path)
        {
            var file = new RemoteFileInfo { Name = path };
            var transferring = new FileTransferringEventArgs { TransferType = TransferType.Push, FileInfo = file };
            await plugin.OnDmtpFileTransferring(null, transferring);
            // If the plugin refuses the file, nothing is copied and no transferred event follows.
            if (!transferring.IsPermitOperation)
            {
                return;
            }

            Result result = Result.Success;
            try
            {
                // An existing file at SavePath is overwritten. Any exception, such as a missing
                // source, becomes a failed Result carrying its message instead of ending the
                // program.
                File.Copy(path, transferring.SavePath, true);
            }
            catch (Exception ex)
            {
                result = new Result(false, ex.Message);
            }
            await plugin.OnDmtpFileTransferred(null, new FileTransferredEventArgs { TransferType = TransferType.Push, FileInfo = file, Result = result });
        }
    }
}
