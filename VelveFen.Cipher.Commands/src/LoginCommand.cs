namespace VelveFen.Cipher.Commands {
	using System.Windows.Forms;
	using VelveFen.Cipher.Core;
	using VelveFen.Cipher.Core.Commands;
	using VelveFen.Cipher.Core.Services;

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
			IEltarioServiceManager manager = CoreClassFactory.CreateServiceManager();
			EltarioServiceProvider provider = manager.ServiceFactory.ConnectWithModalWizard( new VelveFen.Cipher.Core.Forms.EltarioLoginWizard() );
			if( provider != null ) {
				manager.ServiceProvider = provider;
				manager.UserName = provider.SessionInfo.UserName;
			}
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
