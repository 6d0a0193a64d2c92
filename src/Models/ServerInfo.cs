/*
 * Plain data holder pairing a server address, printer name, identifier and desktop address.
 */
namespace GalneDor.Models
{
    public class ServerInfo
    {
        public string IP { get; set; }

        public string PrinterName { get; set; }

        public string Identifier { get; set; }

        public string desktopIp {  get; set; }
    }
}
