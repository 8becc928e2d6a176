using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace VelveFen.Cipher.Core.Commands
{
    /// <summary>
    /// Opens the shortcut codes file for editing.
    /// </summary>
    public class EditShortcutsCommand : NonTextCommandBase, ICommand, IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EditShortcutsCommand()
        {
            Trace.WriteLine("Within the Edit Shortcuts Command");
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <returns>Always returns false.</returns>
        public override bool Execute()
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // The file sits in an PrinoRio folder under the user's local application data.
            string file = Path.Combine(localAppData, "PrinoRio\\shortcutcodes.txt");
            // Opens the file with its associated program; a missing file or association throws
            // here.
            Process.Start(file);

            return false;
        }

        /// <summary>
        /// True, this is an exit command
        /// </summary>
        public override bool IsExit
        {
            // True, so keystrokes are ignored while the user edits the file.
            get { return true; }
        }
    }
}
