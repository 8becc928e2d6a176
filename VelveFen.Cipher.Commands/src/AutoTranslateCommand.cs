using System;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Commands
{
	/// <summary>
	/// An <see cref="ICommand"/> that auto translates the <see cref="IEltarioTextService"/>'s selected text.
	/// </summary>
	public class AutoTranslateCommand : TextCommandBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="AutoTranslateCommand"/>.
		/// </summary>
		public AutoTranslateCommand()
		{
		}

		/// <summary>
		/// Converts the specified selected text into ELTARIO text format 
		/// and inserts before the selected text.
		/// </summary>
		/// <param name="selectedText">The selected text.</param>
		/// <returns>The converted text.</returns>
		public override string Execute(string selectedText)
		{
            // Null or empty selection throws, and the message text is shared with the recognize
            // command.
            if (selectedText == null || selectedText.Length == 0)
            {
                string msg = "The auto recognize command did not detect any selected text.";
                throw new Exception(msg);
            }

            IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
			// Login is checked before the text service is looked up.
			this.RequireLogin(serviceManager.HasSession);

			EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;
			IEltarioTextService textService = serviceProvider.GetService(typeof(IEltarioTextService)) as IEltarioTextService;

            string translatedText = textService.AutoTranslate(selectedText);
            bool hasTranslatedText = translatedText != null && translatedText.Length != 0;
            // Ordinal comparison; output identical to the input counts as no change.
            bool isChanged = translatedText != selectedText;
            
			// Callers get an empty string when there is nothing new to insert.
			if (hasTranslatedText && isChanged)
            {
                return translatedText;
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
