/*
 * Reads the Windows caption from WMI and the DisplayVersion value from the registry once, in the
 * constructor, and joins them for display.
 */
using System.Management;
using Microsoft.Win32;

namespace GalneDor.Models
{
    public class OSInfo
    {
        public OSInfo()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
            {
                foreach (ManagementObject obj in searcher.Get())
                {
                    // If WMI returns several objects, the last caption wins; if it returns none,
                    // Caption stays null.
                    Caption = obj["Caption"]?.ToString();
                }
            }
            DisplayVersion = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "DisplayVersion", null) as string;
        }

        public string Caption { get; }

        public string DisplayVersion { get; }

        public override string ToString()
        {
            // A null part interpolates as empty, and Trim drops the space left behind; "Microsoft
            // Windows 10 专业版" with "21H2" gives "Microsoft Windows 10 专业版 21H2".
            return $"{Caption} {DisplayVersion}".Trim();
        }
    }
}
