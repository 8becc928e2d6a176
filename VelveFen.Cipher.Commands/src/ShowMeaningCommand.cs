namespace VelveFen.Cipher.Commands {
    using System;
    using VelveFen.Cipher.Core;
    using VelveFen.Cipher.Core.Commands;
    using VelveFen.Cipher.Core.Services;

    /// <summary>
    /// Text command that shows the meaning of the selected Eltario text in a tool window.
    /// </summary>
    public class ShowMeaningCommand : TextCommandBase, ICommand {

        public ShowMeaningCommand() {
        }

        /// <summary>
        /// The selection is left as it is, so the result is always empty.
        /// </summary>
        public override string Execute(string selectedText) {
            // Validate the incoming parameters.
            if (selectedText == null ||
                selectedText.Length == 0) {
                string warning = "The show meaning command did not detect any selected text.";
                throw new Exception(warning);
            }

            // Get the service manager, validate the current user and then get the meaning.
            IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
            base.RequireLogin(serviceManager.HasSession);

            IEltarioTextService textService =
                serviceManager.ServiceProvider.GetService(typeof(IEltarioTextService)) as IEltarioTextService;

            using (ShowMeaningForm form = new ShowMeaningForm(textService.GetMeaningForEltarioText(selectedText))) {
                form.ShowDialog();
            }
            return string.Empty;
        }
    }
}
