using System;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Commands
{
    /// <summary>
    /// An <see cref="ICommand"/> that marks every meaning of the selected text 
    /// as a normal confidence sense.
    /// </summary>
    public class NormalConfidenceSenseCommand : TextCommandBase
    {
        /// <summary>
        /// Creates a new instance of <see cref="NormalConfidenceSenseCommand"/>.
        /// </summary>
        public NormalConfidenceSenseCommand()
        {
        }

        /// <summary>
        /// Marks every meaning of the specified selected text as a normal confidence sense.
        /// </summary>
        /// <param name="selectedText">The selected text.</param>
        /// <returns>An empty string.</returns>
        public override string Execute(string selectedText)
        {
            // Empty selection returns before any login check.
            if (selectedText == null || selectedText.Length == 0)
            {
                return string.Empty;
            }

            IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
            // Login is required before the meaning service is looked up.
            this.RequireLogin(serviceManager.HasSession);

            EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;

            IWordMeaningService meaningService = serviceProvider.GetService(typeof(IWordMeaningService)) as IWordMeaningService;

            // Errors from lookup or marking are passed on to the caller, which reports them.
            try
            {
                // The second argument is passed as an empty string.
                MeaningInfo[] meanings = meaningService.GetAllMeanings(selectedText, "");
                // Every returned meaning is marked, not only one.
                foreach (MeaningInfo meaning in meanings)
                {
                    meaningService.NormalConfidenceSense(meaning);
                }
            }
            catch (Exception )
            {
                throw;
            }

            return string.Empty;
        }

        /// <summary>
        /// Does not exit current process.
        /// </summary>
        public override bool IsExit
        {
            get
            {
                return false;
            }
        }
    }
}
