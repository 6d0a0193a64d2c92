/*
 * Puts the Windows UAC shield icon on a WinForms button by sending it BCM_SETSHIELD.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;

namespace GalneDor
{
    public class UacHelper
    {
        // 加盾
        private const uint BCM_SETSHIELD = 0x0000160C;
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        public static void AddShieldToButton(Button button)
        {
            // Acts only on Windows major version 6 or later; the button is switched to
            // FlatStyle.System because only system-drawn buttons show the shield, and reading
            // Handle creates the window handle if needed.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                if (!button.FlatStyle.Equals(FlatStyle.System))
                {
                    button.FlatStyle = FlatStyle.System;
                }
                SendMessage(button.Handle, BCM_SETSHIELD, IntPtr.Zero, new IntPtr(0x1));
            }
        }

    }
}
