// Stands in for user32.dll (window rectangles, capture, coordinates, SendMessage, SetWindowPos) and the
// foreground window, which Mono on Linux lacks: the same calls answered over Windows Forms in this process.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VelveFen.Cipher.Core.Win32
{
    public class User32
    {
        /// <summary>
        /// The active form of this process stands in for the desktop's foreground window.
        /// </summary>
        public static IntPtr GetForegroundWindow()
        {
            Form form = Form.ActiveForm;
            return form == null ? IntPtr.Zero : form.Handle;
        }
    }

    public enum Messages
    {
        WM_NOTIFY = 0x4E,
        WM_COMMAND = 0x111
    }

    public class Win32
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [Flags]
        public enum SetWindowPosFlags
        {
            NoSize = 0x1,
            NoMove = 0x2,
            NoActivate = 0x10
        }

        private static Control captured;

        /// <summary>
        /// Screen bounds of the control behind the handle; an empty rectangle when the handle is no control.
        /// </summary>
        public static bool GetWindowRect(IntPtr hWnd, ref Rect rect)
        {
            Control control = Control.FromHandle(hWnd);
            Rectangle bounds = Rectangle.Empty;
            if (control != null)
                bounds = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
            rect.Left = bounds.Left;
            rect.Top = bounds.Top;
            rect.Right = bounds.Right;
            rect.Bottom = bounds.Bottom;
            return control != null;
        }

        public static Rectangle ToWinFormsRect(Rect rect)
        {
            return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        public static int LowOrderWord(int value)
        {
            return value & 0xFFFF;
        }

        public static int HighOrderWord(int value)
        {
            return (value >> 16) & 0xFFFF;
        }

        public static int MakeLong(int low, int high)
        {
            return (high << 16) | (low & 0xFFFF);
        }

        /// <summary>
        /// There are no native windows to take messages here: the message succeeds without effect.
        /// </summary>
        public static int SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            return 0;
        }

        public static IntPtr SetCapture(IntPtr hWnd)
        {
            captured = Control.FromHandle(hWnd);
            if (captured != null)
                captured.Capture = true;
            return IntPtr.Zero;
        }

        public static bool ReleaseCapture()
        {
            if (captured != null)
                captured.Capture = false;
            captured = null;
            return true;
        }

        public static bool ClientToScreen(IntPtr hWnd, ref Point point)
        {
            Control control = Control.FromHandle(hWnd);
            if (control != null)
                point = control.PointToScreen(point);
            return control != null;
        }

        public static string GetErrorMessage(int error)
        {
            return new Win32Exception(error).Message;
        }

        /// <summary>
        /// Z-order and placement of native windows: succeeds without effect.
        /// </summary>
        public static bool SetWindowPos(IntPtr hWnd, IntPtr insertAfter, int x, int y, int cx, int cy, SetWindowPosFlags flags)
        {
            return true;
        }
    }
}
