using System.Windows.Forms;

namespace VelveFen.Cipher.Core.Commands
{
    /// <summary>
    /// Illustrates the Command to exit from running a test.
    /// </summary>
    public class ExitCommand : NonTextCommandBase
    {
        #region Implementation

        /// <summary>
        /// Constructor
        /// </summary>
        public ExitCommand()
        {
        }

        /// <summary>
        /// Exits the Application.
        /// </summary>
        /// <returns>True to stop execution of the main thread.</returns>
        public override bool Execute()
        {
            // Returning true tells the caller to stop the main thread, as the base class
            // describes.
            return true;
        }

        /// <value>
        /// True because this command should stop the main thread after it's executed.
        /// </value>
        public override bool IsExit
        {
            // Also true here, so the keystroke is not passed on to the application.
            get { return true; }
        }

        #endregion Implementation
        
    } // class ExitCommand
} // namespace VelveFen.Cipher.Core.Commands
