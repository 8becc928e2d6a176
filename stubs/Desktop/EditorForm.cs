// Stands in for the other programs on the desktop that the keyboard hook watches: one plain editor window
// that the user types in and selects text in.
using System.Windows.Forms;

namespace VelveFen.ManagedHooks
{
    public class EditorForm : Form
    {
        public EditorForm()
        {
            Text = "Editor";
            StartPosition = FormStartPosition.CenterScreen;
            Editor = new TextBox();
            Editor.Multiline = true;
            Editor.Dock = DockStyle.Fill;
            Controls.Add(Editor);
        }

        public TextBox Editor { get; }
    }
}
