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
			// The pairs are shown for editing; OK sends the changed ones to the server.
			IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
			base.RequireLogin(serviceManager.HasSession);
			IUIControllerService uicService =
				serviceManager.ServiceProvider.GetService(typeof(IUIControllerService)) as IUIControllerService;
			using (TranslationPairsForm form = new TranslationPairsForm()) {
				uicService.EditTranslationPairsWithModalUI(form);
			}
            return true;
		}
	}
}
