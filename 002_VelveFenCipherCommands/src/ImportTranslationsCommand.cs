namespace VelveFen.Cipher.Commands {
	using System.Windows.Forms;
	using VelveFen.Cipher.Core;
	using VelveFen.Cipher.Core.Commands;
	using VelveFen.Cipher.Core.Forms;
	using VelveFen.Cipher.Core.Services;

	/// <summary>
    /// Imports translations from an external file
	/// </summary>
	public class ImportTranslationsCommand : NonTextCommandBase, ICommand {

        /// <summary>
        /// Construct the new command
        /// </summary>
		public ImportTranslationsCommand() {
		}

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <returns>
        /// Indicates of the name value pairs should be displayed
        /// </returns>
		public override bool Execute() {
			// Only the session check runs here, and no file is read. The result is always true.
			IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
			base.RequireLogin(serviceManager.HasSession);
            return true;
		}
	}
}
