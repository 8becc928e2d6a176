/*
 * Shows a modal mask form through the UI controller service to produce a replacement for the
 * selected text, after throwing on empty input and requiring a login session. The result is
 * returned only when it is non-empty and differs from the selection; otherwise the command returns
 * an empty string.
 */
namespace VelveFen.Cipher.Commands {
    using System;
    using VelveFen.Cipher.Core;
    using VelveFen.Cipher.Core.Commands;
    using VelveFen.Cipher.Core.Services;

    public class PredictWithMaskCommand : TextCommandBase, ICommand {

        public PredictWithMaskCommand() {
        }

        public override string Execute(string selectedText) {
            // Validate the incoming parameters.
            if (selectedText == null ||
                selectedText.Length == 0) {
                string warning = "The predict with mask command did not detect any selected text.";
                throw new Exception(warning);
            }

            // Get the service manager, validate the current user and then get the document.
            IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
            base.RequireLogin(serviceManager.HasSession);

            EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;
            IUIControllerService uicService =
                serviceProvider.GetService(typeof(IUIControllerService)) as IUIControllerService;

            using (VelveFen.Cipher.Core.AbstractForms.IMaskForm form = new VelveFen.Cipher.Core.Forms.MaskForm()) {
                // Both return statements below sit inside the using block, so the form is disposed
                // after the result check whichever branch returns.
                string replace = uicService.PredictEltarioWithModalMaskUI(selectedText, form);
    
            // Check to see if we have a response
            bool hasReplace = (replace != null && replace.Length > 0);
            bool isDiff = (replace != selectedText);

            // A null result, an empty one, or one equal to the selection all fall through to the
            // empty string.
            if (hasReplace && isDiff) {
                return replace;
            }
            else {
                return string.Empty;
            }
        }
        }

        public override bool IsExit {
            get {
                return false;
            }
        }
    }
}
