/*
 * Raises drop-down, close-up and item-hover events for a ComboBox by listening in two places. A
 * MessageNotifier catches WM_COMMAND notifications from the combo, which reach its parent, or the
 * combo itself when it has no parent; a ListWindowSubclass hooks the list window to read mouse
 * moves. For Simple style the list is hooked once in the constructor, since it is always shown.
 * For the other styles it is hooked on each DropDown and released again when the CBN_CLOSEUP
 * notification arrives, so at most one list hook is held at a time.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VelveFen.Cipher.Core.Controls;
using VelveFen.Cipher.Core.Win32;

namespace ComboListHooks
{
    /// <summary>
    /// Watches a <see cref="ComboBox"/> and its drop-down list window, and raises
    /// events when the list drops down, closes up or the mouse moves over an item.
    /// </summary>
    internal sealed class ComboListWatcher
    {
        /// <summary>
        /// Notification code read from the high word of WM_COMMAND's WParam; it is the only code
        /// this class acts on.
        /// </summary>
        private const int CBN_CLOSEUP = 8;

        private ComboBox _comboBox;
        /// <summary>
        /// Kept for the lifetime of the watcher so its CommandReceived subscription stays live.
        /// </summary>
        private MessageNotifier _notifier;
        /// <summary>
        /// Set by HookListWindow and cleared by OnCloseUp; for drop-down styles it is non-null only
        /// while the list is open.
        /// </summary>
        private ListWindowSubclass _listWindow;

        public event ComboListEventHandler DropDown;
        public event ComboItemHoverHandler ComboItemMouseOver;
        public event ComboListEventHandler CloseUp;

        public ComboListWatcher(ComboBox combo)
        {
            if (combo == null)
            {
                throw new ArgumentNullException("combo");
            }

            _comboBox = combo;
            // MessageNotifier(combo) watches the parent, where WM_COMMAND notifications are sent;
            // without a parent the combo window itself is watched instead.
            if (combo.Parent != null)
            {
                _notifier = new MessageNotifier(combo);
            }
            else
            {
                _notifier = new MessageNotifier(combo, combo);
            }
            _notifier.CommandReceived += new CommandRecievedHandler(this.OnCommandReceived);

            // A Simple combo shows its list permanently and raises no DropDown, so the list window
            // is hooked immediately and the DropDown handler is never attached.
            if (combo.DropDownStyle == ComboBoxStyle.Simple)
            {
                this.HookListWindow();
                return;
            }

            _comboBox.DropDown += new EventHandler(this.OnDropDown);
        }

        private void OnDropDown(object sender, EventArgs e)
        {
            // The list window is hooked before the DropDown event is raised, even when nobody
            // listens, so hover events still flow.
            ToolTipNative.ComboBoxNative.ComboBoxInfo info = this.HookListWindow();
            if (DropDown == null)
            {
                return;
            }

            // The list window's bounds are read from the window in screen coordinates and
            // converted to a WinForms Rectangle for the event.
            Win32.Rect rect = new Win32.Rect();
            Win32.GetWindowRect(info.listWindow, ref rect);
            ComboListDropArgs args = new ComboListDropArgs(_comboBox, info.listWindow, Win32.ToWinFormsRect(rect));
            DropDown(_comboBox, args);
        }

        private void OnItemMouseOver(object sender, ComboItemHoverArgs e)
        {
            if (ComboItemMouseOver != null)
            {
                ComboItemMouseOver(_comboBox, e);
            }
        }

        /// <summary>
        /// Raises CloseUp with the list's current bounds, then detaches from and releases the list
        /// window; a later DropDown creates a fresh subclass.
        /// </summary>
        private void OnCloseUp()
        {
            if (CloseUp != null)
            {
                Win32.Rect rect = new Win32.Rect();
                Win32.GetWindowRect(_listWindow.Handle, ref rect);
                ComboListDropArgs args = new ComboListDropArgs(_comboBox, _listWindow.Handle, Win32.ToWinFormsRect(rect));
                CloseUp(_comboBox, args);
            }

            _listWindow.ComboItemMouseOver -= new ComboItemHoverHandler(this.OnItemMouseOver);
            _listWindow.Dispose();
            _listWindow = null;
        }

        private void OnCommandReceived(object sender, CommandReceivedEventArgs e)
        {
            if (e.NotificationCode == CBN_CLOSEUP)
            {
                this.OnCloseUp();
            }
        }

        /// <summary>
        /// Queries the combo for its list window handle, subclasses that window and routes its
        /// hover events through OnItemMouseOver; the info is returned so callers can reuse the list
        /// handle.
        /// </summary>
        private ToolTipNative.ComboBoxNative.ComboBoxInfo HookListWindow()
        {
            ToolTipNative.ComboBoxNative.ComboBoxInfo info = new ToolTipNative.ComboBoxNative.ComboBoxInfo();
            // The structure's size field is filled in before the query, as GetComboBoxInfo-style
            // calls read it from the structure.
            info.sizeInBytes = Marshal.SizeOf(typeof(ToolTipNative.ComboBoxNative.ComboBoxInfo));
            ToolTipNative.ComboBoxNative.GetComboBoxInfo(_comboBox.Handle, ref info);

            _listWindow = new ListWindowSubclass(info.listWindow, _comboBox);
            _listWindow.ComboItemMouseOver += new ComboItemHoverHandler(this.OnItemMouseOver);
            return info;
        }

        /// <summary>
        /// Subclasses the list window of a combo box to report the item under the mouse.
        /// </summary>
        private class ListWindowSubclass : NativeWindow, IDisposable
        {
            private const int WM_MOUSEMOVE = 0x200;

            private ComboBox _comboBox;

            public event ComboItemHoverHandler ComboItemMouseOver;

            /// <summary>
            /// Attaches to an existing list window by handle; the window itself is not created or
            /// owned here, and Dispose only detaches.
            /// </summary>
            public ListWindowSubclass(nint comboListWindow, ComboBox combo)
            {
                AssignHandle(comboListWindow);
                _comboBox = combo;
            }

            public void Dispose()
            {
                ReleaseHandle();
            }

            /// <summary>
            /// Runs for every message sent to the list; only mouse moves with a subscriber do extra
            /// work, and all messages are still passed on by base.WndProc.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WM_MOUSEMOVE && ComboItemMouseOver != null)
                {
                    // LParam packs the client x in its low word and y in its high word; for
                    // example 0x00140032 gives x = 50 and y = 20.
                    int x = Win32.LowOrderWord((int)m.LParam);
                    int y = Win32.HighOrderWord((int)m.LParam);
                    // The same LParam is sent on as the point to hit-test; the low word of the
                    // reply is the item index.
                    int hit = Win32.SendMessage(m.HWnd, (uint)ComboListMessage.ItemFromPoint, IntPtr.Zero, m.LParam);
                    int index = Win32.LowOrderWord(hit);
                    // The code treats a zero high word as the point lying on an item; otherwise
                    // the index is still used to fetch a rectangle but the event reports -1.
                    bool insideItem = Win32.HighOrderWord(hit) == 0;

                    // Unmanaged buffer that receives the item rectangle; the finally block frees
                    // it even if a handler throws.
                    nint rectPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(Win32.Rect)));
                    try
                    {
                        int result = Win32.SendMessage(m.HWnd, (uint)ComboListMessage.GetItemRect, (IntPtr)index, rectPtr);
                        // A -1 reply means no rectangle was returned, and then no hover event is
                        // raised for this move.
                        if (result != -1)
                        {
                            Win32.Rect rect = (Win32.Rect)Marshal.PtrToStructure(rectPtr, typeof(Win32.Rect));
                            Point location = new Point(rect.Left, rect.Top);
                            int width = rect.Right - rect.Left;
                            int height = rect.Bottom - rect.Top;
                            Rectangle itemRect = new Rectangle(location.X, location.Y, width, height);
                            // Right minus left and bottom minus top give the size; for left 0, top
                            // 32, right 150, bottom 48 the item is 150 by 16 at (0, 32).
                            ComboItemHoverArgs args = new ComboItemHoverArgs(m.HWnd, _comboBox,
                                insideItem ? index : -1, itemRect, x, y);
                            ComboItemMouseOver(this, args);
                        }
                    }
                    finally
                    {
                        Marshal.FreeCoTaskMem(rectPtr);
                    }
                }
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// List-window message numbers sent by ListWindowSubclass to hit-test a point and to fetch
        /// an item's rectangle.
        /// </summary>
        private enum ComboListMessage : int
        {
            GetItemRect = 408,
            ItemFromPoint = 425
        }
    }

    /// <summary>
    /// Event arguments class raised when the mouse moves over an item in the
    /// drop-down list of a <see cref="ComboBox"/>.
    /// </summary>
    internal class ComboItemHoverArgs
    {
        private int _index;
        private Rectangle _rect;
        private nint _listHandle;
        private ComboBox _comboBox;
        private int _x;
        private int _y;

        /// <summary>
        /// Index is -1 when the mouse is not over an item; rect is in the list's client
        /// coordinates, and x, y are the client mouse position.
        /// </summary>
        public ComboItemHoverArgs(nint listBoxHandle, ComboBox combo, int index, Rectangle rect, int x, int y)
        {
            _index = index;
            _rect = rect;
            _listHandle = listBoxHandle;
            _comboBox = combo;
            _x = x;
            _y = y;
        }

        public int ItemIndex
        {
            get { return _index; }
        }

        public Rectangle ItemRectangle
        {
            get { return _rect; }
        }

        public nint ListHandle
        {
            get { return _listHandle; }
        }

        public ComboBox ComboBox
        {
            get { return _comboBox; }
        }

        public int X
        {
            get { return _x; }
        }

        public int Y
        {
            get { return _y; }
        }
    }

    /// <summary>
    /// Event arguments class raised when the drop-down list of a
    /// <see cref="ComboBox"/> drops down or closes up.
    /// </summary>
    internal class ComboListDropArgs
    {
        private nint _listHandle;
        private ComboBox _comboBox;
        private Rectangle _rect;

        /// <summary>
        /// Carries the list handle and its bounds in screen coordinates, as read by GetWindowRect
        /// at the moment of drop-down or close-up.
        /// </summary>
        public ComboListDropArgs(ComboBox combo, nint listWindow, Rectangle listBounds)
        {
            _listHandle = listWindow;
            _rect = listBounds;
            _comboBox = combo;
        }

        public nint ListWindow
        {
            get { return _listHandle; }
        }

        public Rectangle ListBounds
        {
            get { return _rect; }
        }

        public ComboBox ComboBox
        {
            get { return _comboBox; }
        }
    }
}
