// Stand-in for the TouchSocket library, which no registry here serves: the DMTP plug-in
// interfaces and event args that src/Scan uses, with no network and no protocol.
using System.Threading.Tasks;
using TouchSocket.Core;

namespace TouchSocket.Dmtp
{
    public interface IDmtpActorObject
    {
    }

    public class PackageRouterEventArgs : PluginEventArgs
    {
        public string RouterType { get; set; }
        public bool IsPermitOperation { get; set; }
    }

    public interface IDmtpRoutingPlugin
    {
        Task OnDmtpRouting(IDmtpActorObject client, PackageRouterEventArgs e);
    }

    public interface IDmtpClosedPlugin
    {
        Task OnDmtpClosed(IDmtpActorObject client, Sockets.ClosedEventArgs e);
    }
}

namespace TouchSocket.Sockets
{
    public class ClosedEventArgs : PluginEventArgs
    {
        public bool Manual { get; set; }
    }
}

namespace TouchSocket.Dmtp.FileTransfer
{
    public enum TransferType
    {
        Push,
        Pull
    }

    public static class TransferTypeExtensions
    {
        public static bool IsPull(this TransferType type)
        {
            return type == TransferType.Pull;
        }
    }

    public class RemoteFileInfo
    {
        public string Name { get; set; }
    }

    public class FileTransferEventArgs : PluginEventArgs
    {
        public TransferType TransferType { get; set; }
        public string ResourcePath { get; set; }
        public RemoteFileInfo FileInfo { get; set; }
    }

    public class FileTransferringEventArgs : FileTransferEventArgs
    {
        public string SavePath { get; set; }
        public bool IsPermitOperation { get; set; }
    }

    public class FileTransferredEventArgs : FileTransferEventArgs
    {
        public Result Result { get; set; }
    }

    public interface IDmtpFileTransferringPlugin
    {
        Task OnDmtpFileTransferring(IDmtpActorObject client, FileTransferringEventArgs e);
    }

    public interface IDmtpFileTransferredPlugin
    {
        Task OnDmtpFileTransferred(IDmtpActorObject client, FileTransferredEventArgs e);
    }
}
