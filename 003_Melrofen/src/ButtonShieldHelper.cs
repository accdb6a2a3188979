/*
 * Shows the elevation shield icon on a Windows Forms button by sending it a button message through
 * user32. Any exception from the call is swallowed, so the button is left unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

    internal sealed class ButtonShieldHelper
    {
        private const int BcmFirst = 5632;
        private const int BcmSetShield = 5644;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern uint SendMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);

        private ButtonShieldHelper()
        {
        }

        public static void ShowShieldOnButton(Button button)
        {
            try
            {
                // Reading Handle creates the native window if it does not exist yet, and the
                // nonzero lParam asks for the shield to be shown.
                ButtonShieldHelper.SendMessage(button.Handle, BcmSetShield, 0u, uint.MaxValue);
            }
            catch
            {
            }
        }
    }
