namespace VelveFen.Cipher.Commands {
	using System;
	using System.Windows.Forms;
	using VelveFen.Cipher.Core;
	using VelveFen.Cipher.Core.Commands;
	using VelveFen.Cipher.Core.Forms;
	using VelveFen.Cipher.Core.Services;

	/// <summary>
    /// Internationalizes a string
	/// </summary>
	public class InternationalizeCommand : TextCommandBase, ICommand {
        /// <summary>
        /// Constructs a new internationalize command
        /// </summary>
		public InternationalizeCommand() {
		}

        /// <summary>
        /// Rewrites the selected text as an internationalized equivalent
        /// </summary>
        /// <param name="selectedText">Text selected to rewrite</param>
        /// <returns>String value of the replacement.</returns>
		public override string Execute(string selectedText) {
			// Validate the incoming parameters.
			if (selectedText == null ||
				selectedText.Length == 0) {
				// An empty or null selection is an error. It is thrown before any login check.
				string warning = "The internationalize command did not detect any selected text.";
				throw new Exception(warning);
			}

			// Get the service manager, validate the current user and then get the document.
			IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
			base.RequireLogin(serviceManager.HasSession);

			EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;
			IUIControllerService uicService =
				serviceProvider.GetService(typeof(IUIControllerService)) as IUIControllerService;

			string replace;
			using (I18NRecordForm recordForm = new I18NRecordForm())
			using (I18NTemplateForm templateForm = new I18NTemplateForm()) {
				replace = uicService.InternationalizeWithModalUI(selectedText, recordForm, templateForm);
			}
			// Check to see if we have a response
			bool hasReplace = (replace != null && replace.Length > 0);
			bool isDiff = (replace != selectedText);

			// A replacement is returned only when it is non-empty and differs from the selection
			// by value. Otherwise string.Empty is returned.
			if (hasReplace && isDiff) {
				return replace;
			} 
			else {
				return string.Empty;
			}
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
