/*
 * Static helpers that start Windows printer screens as separate processes: the shell open action
 * on a printer path, the print queue, the printui.dll dialogs run through rundll32, and the
 * Printers control panel. A true result only means the process started, not that a window
 * appeared. Before launching, the dialog methods check the name against the installed printers,
 * ignoring case. They report failure in different ways: ShowPrintingPreferences throws,
 * ShowPrinterDialog shows a message box and returns false, and the queue and shell helpers write
 * to the console.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Windows.Forms;


namespace GalneDor.HealthCheck
{
    public static class PrinterUIHelper 
    {
        /// <summary>
        /// Hands the path to the shell with UseShellExecute, so Windows opens it as if it were
        /// double-clicked; any launch exception is caught, written to the console and turned into
        /// false.
        /// </summary>
        public static bool DoubleClickSimulate(string printerPath)
        {
            try
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = printerPath,
                    UseShellExecute = true
                });
                Console.WriteLine($"已触发 Shell 打开：{printerPath}");
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Shell 打开失败，请回退到方案一：{ex.Message}");
                return false;
            }
        }

        public static bool OpenPrinterQueue(string printerPath)
        {
            try
            {
                // Doubles embedded double quotes so the name is written inside one quoted /n
                // argument; a null path stays null and becomes an empty quoted name, and unlike
                // the dialog methods no existence check is made.
                string escapedPath = printerPath?.Replace("\"", "\"\"");
                Process.Start(new ProcessStartInfo
                {
                    FileName = "rundll32.exe",
                    Arguments = $@"printui.dll,PrintUIEntry /o /n ""{escapedPath}""",
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true
                });
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"打开打印队列失败: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// 打开打印机高级设置对话框（仅高级，无首选项）
        /// </summary>
        public static bool ShowPrintingPreferences(string printerName)
        {
            // Validation failures throw ArgumentException before anything launches: blank names
            // first, then names not in InstalledPrinters, compared ignoring case so "hp laserjet"
            // matches "HP LaserJet".
            if (string.IsNullOrWhiteSpace(printerName))
                throw new ArgumentException("打印机名称不能为空", nameof(printerName));

            // 检查打印机是否存在
            if (!PrinterSettings.InstalledPrinters.Cast<string>()
                .Any(p => p.Equals(printerName, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException($"打印机 '{printerName}' 未找到", nameof(printerName));

            string escapedName = printerName.Replace("\"", "\"\"");
            var psi = new ProcessStartInfo
            {
                FileName = "rundll32.exe",
                // /p 显示高级对话框（不带 /s）
                Arguments = $@"printui.dll,PrintUIEntry /n ""{escapedName}"" /p",
                UseShellExecute = true,
                WindowStyle = ProcessWindowStyle.Normal
            };

            try
            {
                Process.Start(psi);
                return true;
            }
            catch (Exception ex)
            {
                // Launch failures are rethrown with the original as inner exception, so callers
                // must catch rather than test the return value, which is only ever true.
                throw new InvalidOperationException($"无法打开打印首选项：{ex.Message}", ex);
            }
        }

        /// <summary>
        /// 打开打印机属性
        /// </summary>
        public static bool ShowPrinterProperties(string printerName)
        {
            // An empty tab switch leaves only /p and /n in the arguments, so the dialog opens on
            // its default tab.
            return ShowPrinterDialog(printerName, "");
        }


        /// <summary>
        /// 打开打印机界面（参考原始 VB 代码）
        /// </summary>
        /// <param name="printerName">打印机名称</param>
        /// <param name="tabSwitch">标签切换参数，如 "/t0", "/t1", ""</param>
        /// <returns>成功进入返回 true，否则 false</returns>
        private static bool ShowPrinterDialog(string printerName, string tabSwitch)
        {
            // 检查打印机是否存在
            if (!PrinterSettings.InstalledPrinters.Cast<string>()
                .Any(p => p.Equals(printerName, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show($"打印机 '{printerName}' 未找到！", "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // 构造参数：/p（属性）+ 标签切换 + /n "打印机名"
            string escapedName = printerName.Replace("\"", "\"\"");
            // Trim removes the outer whitespace; for printer Office and tabSwitch "/t1" the
            // arguments become /p /t1 /n "Office".
            string arguments = $@"/p {tabSwitch} /n ""{escapedName}""".Trim();

            var psi = new ProcessStartInfo
            {
                FileName = "rundll32.exe",
                Arguments = $"printui.dll,PrintUIEntry {arguments}",
                UseShellExecute = true,
                WindowStyle = ProcessWindowStyle.Normal
            };

            try
            {
                Process.Start(psi);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"打开失败：{ex.Message}", "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }



        /// <summary>
        /// Has no exception handling, so a failed launch propagates to the caller.
        /// </summary>
        public static void OpenPrintersFolder()
        {
            // 打开设备和打印机文件夹
            Process.Start("control", "printers");
        }
    }
}
