/*
 * Fills an LVBKIMAGE structure that describes a list-view background image taken from a file name.
 * The structure is flagged as URL-sourced with both offsets at 100 percent, and the method returns
 * true.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VelveFen.Cipher.Commands.Forms.Intellisense
{
    public class myListViewBackground
    {
        private const int LVM_FIRST = 0x1000;
        /// <summary>
        /// LVM_FIRST plus 68 gives 0x1044.
        /// </summary>
        private const int LVM_SETBKIMAGE = LVM_FIRST + 68;
        private const int LVBKIF_SOURCE_HBITMAP = 0x00000001;
        private const int LVBKIF_SOURCE_URL = 0x00000002;
        private const int LVBKIF_STYLE_TILE = 0x00000010;


        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern bool SendMessage(IntPtr hWnd, int Msg, int wParam, ref LVBKIMAGE lParam);

        /// <summary>
        /// Field order and types follow the Win32 LVBKIMAGE layout, because SendMessage takes this
        /// struct by reference.
        /// </summary>
        private struct LVBKIMAGE
        {
            public int ulFlags;
            public IntPtr hbm;
            public string pszImage;
            public int cchImageMax;
            public int xOffsetPercent;
            public int yOffsetPercent;
        }

        public bool SetListViewBackgroundImage(ListView ListView, string BackgroundImageFileName)
        {
            LVBKIMAGE lvbkImage = default(LVBKIMAGE);
            lvbkImage.pszImage = BackgroundImageFileName;
            // Length is counted in characters. A null file name throws here, before the try block
            // is reached.
            lvbkImage.cchImageMax = lvbkImage.pszImage.Length;
            lvbkImage.ulFlags = LVBKIF_SOURCE_URL;
            lvbkImage.yOffsetPercent = 100;
            lvbkImage.xOffsetPercent = 100;
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
