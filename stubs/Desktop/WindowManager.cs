// Stands in for the window manager that reached another program's window (title, activation, selected text)
// through user32: here the window is a form of this process and the text is its focused text box.
using System;
using System.Windows.Forms;

namespace VelveFen.Cipher.Core.Win32
{
    public class WindowManager
    {
        private Form form;

        public WindowManager(IntPtr hwnd)
        {
            form = Control.FromHandle(hwnd) as Form;
        }

        public string WindowTitle
        {
            get { return form == null ? "" : form.Text; }
        }

        /// <summary>
        /// Activates the window and gives the keyboard back to its focused text box with its selection, as
        /// Windows does when a window comes to the front.
        /// </summary>
        public bool Focus()
        {
            if (form == null)
                return false;
            form.Activate();
            TextBoxBase box = FocusedTextBox();
            if (box != null)
            {
                int start = box.SelectionStart, length = box.SelectionLength;
                box.Focus();
                box.Select(start, length);
            }
            return true;
        }

        /// <summary>
        /// The selection of the window's focused text box; "" when the window has none.
        /// </summary>
        public string AquireSelectedText(Keys key, bool shift, bool ctrl, bool alt)
        {
            TextBoxBase box = FocusedTextBox();
            return box == null ? "" : box.SelectedText;
        }

        /// <summary>
        /// Writes a command's result over the selection of the window's focused text box.
        /// </summary>
        public void ReplaceSelectedText(string text)
        {
            TextBoxBase box = FocusedTextBox();
            if (box != null)
                box.SelectedText = text;
        }

        private TextBoxBase FocusedTextBox()
        {
            Control control = form;
            while (control is ContainerControl container && container.ActiveControl != null)
                control = container.ActiveControl;
            return control as TextBoxBase;
        }
    }
}
