// Stands in for the system-wide keyboard hook (ManagedHooks), which Mono on Linux lacks: a message filter
// sees the key presses of this process, whose editor window stands in for the other programs on the desktop.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VelveFen.ManagedHooks
{
    public class KeyboardHookEventArgs : EventArgs
    {
        public KeyboardHookEventArgs(Keys key, bool ctrl, bool alt, bool shift)
        {
            Key = key;
            Ctrl = ctrl;
            Alt = alt;
            Shift = shift;
        }

        public Keys Key { get; }
        public bool Ctrl { get; }
        public bool Alt { get; }
        public bool Shift { get; }

        /// <summary>
        /// Set to swallow the key: the window it was typed in never sees it.
        /// </summary>
        public bool Cancel { get; set; }
    }

    public interface IKeyboardHookExt : IDisposable
    {
        event EventHandler<KeyboardHookEventArgs> KeyDown;
    }

    public static class HookFactory
    {
        private static EditorForm editor;

        /// <summary>
        /// The open editor window, or null.
        /// </summary>
        public static EditorForm Editor
        {
            get { return editor == null || editor.IsDisposed ? null : editor; }
        }

        /// <summary>
        /// The hook is live when returned; the editor window opens when none is open.
        /// </summary>
        public static IKeyboardHookExt CreateKeyboardHookExt()
        {
            if (Editor == null)
            {
                editor = new EditorForm();
                editor.Show();
            }
            return new KeyboardHook();
        }
    }

    internal class KeyboardHook : IKeyboardHookExt
    {
        public event EventHandler<KeyboardHookEventArgs> KeyDown;

        public KeyboardHook()
        {
            KeyboardFilter.Add(this);
        }

        internal void OnKeyDown(KeyboardHookEventArgs e)
        {
            if (KeyDown != null)
                KeyDown(this, e);
        }

        public void Dispose()
        {
            KeyboardFilter.Remove(this);
        }
    }

    /// <summary>
    /// One message filter serves every live hook, so that each hook sees each key even when another
    /// swallows it (Windows Forms stops at the first filter that swallows a message).
    /// </summary>
    internal class KeyboardFilter : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;

        private static KeyboardFilter filter = new KeyboardFilter();
        private static List<KeyboardHook> hooks = new List<KeyboardHook>();

        public static void Add(KeyboardHook hook)
        {
            if (hooks.Count == 0)
                Application.AddMessageFilter(filter);
            hooks.Add(hook);
        }

        public static void Remove(KeyboardHook hook)
        {
            if (hooks.Remove(hook) && hooks.Count == 0)
                Application.RemoveMessageFilter(filter);
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)
                return false;
            Keys key = (Keys)(int)m.WParam & Keys.KeyCode;
            Keys modifiers = Control.ModifierKeys;
            bool cancel = false;
            foreach (KeyboardHook hook in hooks.ToArray())
            {
                KeyboardHookEventArgs e = new KeyboardHookEventArgs(key, (modifiers & Keys.Control) != 0,
                    (modifiers & Keys.Alt) != 0, (modifiers & Keys.Shift) != 0);
                hook.OnKeyDown(e);
                cancel |= e.Cancel;
            }
            return cancel;
        }
    }
}
