namespace VelveFen.Cipher.Commands {
	using System.Windows.Forms;
	using VelveFen.Cipher.Core;
	using VelveFen.Cipher.Core.Commands;

	/// <summary>
	/// Login to TermShareCommandCenter
	/// </summary>
	public class LoginCommand : NonTextCommandBase, ICommand {

        /// <summary>
        /// Constructos a new login command
        /// </summary>
		public LoginCommand() {
		}

        /// <summary>
        /// Displays a form for the user to login with.
        /// </summary>
        /// <returns>True.</returns>
		public override bool Execute() {
			// Only creates the service manager, and the result is always true.
			CoreClassFactory.CreateServiceManager();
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
