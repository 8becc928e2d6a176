// Stands in for comctl32's native tooltip window and user32's GetComboBoxInfo, which Mono on Linux lacks:
// tooltip messages succeed without effect and combo boxes report no native list window.
using System;
using System.Runtime.InteropServices;
using VelveFen.Cipher.Core.Win32;

namespace ToolTipNative
{
    public class ToolTipNative
    {
        public const string ToolTipWindowClassName = "tooltips_class32";

        public enum ToolTipMessage
        {
            AddTool = 0x432,
            DelTool = 0x433,
            UpdateTipText = 0x439,
            TrackActivate = 0x411,
            AdjustRect = 0x41F
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ToolTipInfo
        {
            public uint cbSize;
            public uint uFlags;
            public IntPtr hwnd;
            public int uId;
            public Win32.Rect rect;
            public string text;
        }

        public static int SendMessage(IntPtr hWnd, ToolTipMessage msg, IntPtr wParam, ref ToolTipInfo info)
        {
            return 1;
        }

        public static int SendMessage(IntPtr hWnd, ToolTipMessage msg, IntPtr wParam, ref Win32.Rect rect)
        {
            return 1;
        }
    }

    public class ComboBoxNative
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct ComboBoxInfo
        {
            public int sizeInBytes;
            public IntPtr listWindow;
        }

        /// <summary>
        /// Combo boxes here draw their list themselves: there is no list window to report.
        /// </summary>
        public static bool GetComboBoxInfo(IntPtr combo, ref ComboBoxInfo info)
        {
            return false;
        }
    }
}
