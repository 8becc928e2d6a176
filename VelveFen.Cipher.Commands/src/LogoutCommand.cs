namespace VelveFen.Cipher.Commands {
	using System.Windows.Forms;
	using VelveFen.Cipher.Core;
	using VelveFen.Cipher.Core.Commands;

	public class LogoutCommand : NonTextCommandBase, ICommand  {

        /// <summary>
        /// Constructs a new logout command.
        /// </summary>
		public LogoutCommand() {
		}

        /// <summary>
        /// Logs out of the application.
        /// </summary>
        /// <returns>True.</returns>
		public override bool Execute() {
			// Logging out is just destroying the service manager. The result is always true.
			CoreClassFactory.DestroyServiceManager();
			return true;
		}

        /// <summary>
        /// Determines if the command has exited.
        /// </summary>
		public override bool IsExit {
			get {
				return false;
			}
		}
	}
}
