using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace VelveFen.Cipher.Commands.Forms.Intellisense
{
    /// <summary>
    /// Helper that sets an extended style on a ListView through a raw window message.
    /// </summary>
    public class TransparentBackground
    {
        const Int32 WS_EX_COMPOSITED            = 0x20000000;
        const Int32 LVM_FIRST                    = 0x1000;
        const Int32 LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
        const Int32 LVS_EX_DOUBLEBUFFER          = 0x00010000;

        [DllImport("user32.dll")]
        static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        public static void ListViewSetDoubleBuffer(System.Windows.Forms.ListView lv)
        {
            // Reading lv.Handle creates the native control if it does not exist yet. The same flag
            // is passed as the mask and as the value: a list view takes its own double-buffer
            // style here, not the window style WS_EX_COMPOSITED.
            SendMessage(lv.Handle, LVM_SETEXTENDEDLISTVIEWSTYLE, (LVS_EX_DOUBLEBUFFER), (LVS_EX_DOUBLEBUFFER));
        }
        
    }
}
