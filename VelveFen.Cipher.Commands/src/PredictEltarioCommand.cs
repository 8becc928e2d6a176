/*
 * Asks the text service for a prediction of the selected text without showing any form, after
 * throwing on empty input and requiring a login session. The prediction is returned only when it
 * is non-empty and not equal to the selection, and an empty string otherwise.
 */
namespace VelveFen.Cipher.Commands {
    using System;
    using VelveFen.Cipher.Core;
    using VelveFen.Cipher.Core.Commands;
    using VelveFen.Cipher.Core.Services;

    public class PredictEltarioCommand : TextCommandBase , ICommand {
        public PredictEltarioCommand() {
        }

        public override string Execute(string selectedText) {
            // Validate the incoming parameters.
            if(selectedText == null ||
                selectedText.Length == 0) {
                string warning = "The predict command did not detect any selected text.";
                throw new Exception(warning);
            }

            // Get the service manager, validate the current user and then get the document.
            IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
            base.RequireLogin(serviceManager.HasSession);

            EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;
            IEltarioTextService textService = serviceProvider.GetService(typeof(IEltarioTextService)) as IEltarioTextService;
            // A null result, an empty one, or one equal to the input, such as "abc" for "abc", all
            // lead to the empty-string return below.
            string replace = textService.PredictEltarioText(selectedText);

            // Check to see if we have a response
            bool hasReplace = (replace != null && replace.Length > 0);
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
