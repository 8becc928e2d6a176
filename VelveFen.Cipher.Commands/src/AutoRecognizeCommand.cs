using System;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Commands
{
	/// <summary>
	/// An <see cref="ICommand"/> that auto recognizes the <see cref="IEltarioTextService"/>'s selected text.
	/// </summary>
	public class AutoRecognizeCommand : TextCommandBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="AutoRecognizeCommand"/>.
		/// </summary>
		public AutoRecognizeCommand()
		{
		}

		/// <summary>
		/// Converts the specified selected text into original text format 
		/// and inserts before the selected text.
		/// </summary>
		/// <param name="selectedText">The selected text.</param>
		/// <returns>The converted text.</returns>
		public override string Execute(string selectedText)
		{
            // Null or empty selection is rejected before any session or service is touched.
            if (selectedText == null || selectedText.Length == 0)
            {
                string msg = "The auto recognize command did not detect any selected text.";
                throw new Exception(msg);
            }

            IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
			// Login is checked before the text service is looked up.
			this.RequireLogin(serviceManager.HasSession);

			EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;
			// The as cast yields null if the provider returns some other type.
			IEltarioTextService textService = serviceProvider.GetService(typeof(IEltarioTextService)) as IEltarioTextService;

            string recognizedText = textService.AutoRecognize(selectedText);
            bool hasRecognizedText = recognizedText != null && recognizedText.Length != 0;
            // Ordinal string comparison, so a result differing only in case counts as changed.
            bool isChanged = recognizedText != selectedText;
            
			// An empty string tells the caller there is nothing to insert: null, empty or
			// unchanged output all map to it.
			if (hasRecognizedText && isChanged)
            {
                return recognizedText;
            }
            else
            {
                return string.Empty;
            }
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
