/*
 * Plugin event arguments that carry the name of a received file.
 */
using TouchSocket.Core;

namespace GalneDor.Scan
{
    public class FileReceivedPluginEventArgs : PluginEventArgs
    {
        public string FileName { get; set; }
    }
}
