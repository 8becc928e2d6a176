/*
 * Replaces selected text with a phrase chosen in a modal leveraged-phrases form. It throws on
 * empty input, requires a login session, and then lets the UI controller service run the form. The
 * caller gets the new text only when it is non-empty and differs from the selection, and an empty
 * string otherwise.
 */
namespace VelveFen.Cipher.Commands {
    using System;
    using VelveFen.Cipher.Core;
    using VelveFen.Cipher.Core.Commands;
    using VelveFen.Cipher.Core.Services;

    internal class LeveragePhraseCommand : TextCommandBase, ICommand {

        public LeveragePhraseCommand() {
        }

        public override string Execute(string selectedText) {
            // Validate the incoming parameters.
            if (selectedText == null ||
                selectedText.Length == 0) {
                string warning = "The leverage phrase command did not detect any selected text.";
                throw new Exception(warning);
            }

            // Get the service manager, validate the current user and then get the document.
            IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
            base.RequireLogin(serviceManager.HasSession);

            EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;
            IUIControllerService uicService =
                serviceProvider.GetService(typeof(IUIControllerService)) as IUIControllerService;

            string replace;
            // The using block disposes the form as soon as the UI call returns, so the form cannot
            // be used after this point.
            using (VelveFen.Cipher.Core.AbstractForms.ILeveragedPhrasesForm form = new VelveFen.Cipher.Core.Forms.LeveragedPhrasesForm()) {
                replace = uicService.PredictEltarioWithModalLeveragePhraseUI(selectedText, form);
                
            }
            // Check to see if we have a response
            bool hasReplace = (replace != null && replace.Length > 0);
            // String != compares contents, so a result equal to the selection, such as "cat" for
            // "cat", leads to the empty-string return.
            bool isDiff = (replace != selectedText);

            if (hasReplace && isDiff) {
                return replace;
            }
            else {
                return string.Empty;
            }
        }

        public override bool IsExit {
            get {
                return false;
            }
        }
    }
}
